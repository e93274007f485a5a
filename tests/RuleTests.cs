/*
 * Unit tests that check notice loading, picture sizing, the notice picture grid, the help tab,
 * doors, and mouse look. Helpers write notice XML under the output folder's Resources/tests and
 * load it back by the resource path without the extension. The GUI tests start a visit through
 * JobTests, drive it with mouse positions, keys and wait steps, and then inspect what GUI recorded
 * as drawn. Each Write overwrites the same file name, so a load always sees the XML written just
 * before it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches the jobs rest on.
public class RuleTests {

	static string Image ( string name ) {
		// Builds an image element with every attribute filled and the French caption set to the
		// name, so a test can tell which images had their captions read.
		return "<image nom_image=\"" + name + "\" credits_fr=\"c\" credits_de=\"c\" credits_en=\"c\" lieu=\"l\" legende_fr=\"" + name + "\" legende_de=\"g\" legende_en=\"g\" />";
	}

	// Writes a notice file among the resources, as tests/NAME.
	static void Write ( string name, string xml ) {
		string folder = Path.Combine( AppContext.BaseDirectory, "Resources", "tests" );
		Directory.CreateDirectory( folder );
		File.WriteAllText( Path.Combine( folder, name + ".xml" ), xml );
	}

	static Notice Load ( string xml, Notice notice ) {
		Write( "notice", xml );
		NoticeXML.loadFile( "tests/notice", notice );
		return notice;
	}

	static Notice NewNotice () {
		// Notice is a component, so it needs a GameObject to live on.
		return new GameObject( "notice" ).AddComponent<Notice>();
	}

	[Fact]
	public void LoadFile_TitleSetBeforeIsKeptMissingTagClearsEmptyTagKeeps () {
		Notice notice = NewNotice();
		notice.m_title_fr = "avant";
		notice.m_title_de = "vorher";
		notice.m_title_en = "before";
		notice.m_texte_fr = "avant";
		Load( "<fiche><titre_fr>nouveau</titre_fr><titre_de/><texte_fr/></fiche>", notice );
		// The French and German titles keep their earlier values, while the missing English tag
		// clears that title to "".
		Assert.Equal( new[] { "avant", "vorher", "" }, new[] { notice.m_title_fr, notice.m_title_de, notice.m_title_en } );
		Assert.Equal( "", notice.m_texte_fr );
	}

	[Fact]
	public void LoadFile_ImageMissingAnAttributeKeepsThoseReadBeforeIt () {
		// Image c lacks its other attributes: its name is stored but its caption is not, and d
		// after it is never read.
		Notice notice = Load( "<fiche><images>" + Image( "a" ) + Image( "b" ) + "<image nom_image=\"c\" />" + Image( "d" ) + "</images></fiche>", NewNotice() );
		Assert.Equal( new[] { "a", "b", "c" }, notice.m_imagesNames );
		Assert.Equal( new[] { "a", "b" }, notice.m_legende_fr );
	}

	[Fact]
	public void LoadFile_RootOtherThanFicheChangesNothing () {
		Notice notice = NewNotice();
		notice.m_texte_fr = "texte";
		Load( "<sheet><titre_fr>titre</titre_fr><texte_fr>autre</texte_fr></sheet>", notice );
		Assert.Equal( "", notice.m_title_fr );
		Assert.Equal( "texte", notice.m_texte_fr );
	}

	[Fact]
	public void AssignNoticeData_KeepsACellForAnUnmatchedPictureAndADepictionSet () {
		MelmefenManager manager = new GameObject( "manager" ).AddComponent<MelmefenManager>();
		manager.XMLPath = "tests";
		// The file name matches the notice name and the manager's XMLPath, so assignNoticeData
		// reads this file.
		Write( "wagonnet", "<fiche><images>" + Image( "wagonnet_01" ) + Image( "missing" ) + "</images></fiche>" );
		Notice notice = NewNotice();
		notice.m_noticeName = "wagonnet";
		Texture2D own = new Texture2D();
		notice.m_depictImg = own;
		manager.assignNoticeData( notice.transform, notice );
		Assert.Equal( new[] { "wagonnet_01", "" }, notice.m_images.Select( i => i.name ) );
		// The found picture keeps its 800 by 400 size, while the unmatched one becomes a 1 by 1
		// cell with an empty name.
		Assert.Equal( new[] { 800, 400, 1, 1 }, new[] { notice.m_images[0].width, notice.m_images[0].height, notice.m_images[1].width, notice.m_images[1].height } );
		Assert.Same( own, notice.m_depictImg );
		Assert.Equal( "wagonnet_hover", notice.m_depictImgHover.name );
	}

	[Theory]
	[InlineData( 800, 400, 1f, 0.5f )]
	[InlineData( 300, 600, 0.5f, 1f )]
	[InlineData( 500, 500, 1f, 1f )]
	public void ImageProportions_LongerSideIsOne ( float width, float height, float x, float y ) {
		BraredorGUI gui = new GameObject( "gui" ).AddComponent<BraredorGUI>();
		// The longer side scales to 1, so 800 by 400 gives 1 and 400/800 = 0.5.
		Assert.Equal( new[] { x, y }, gui.imageProportions( width, height ) );
	}

	[Fact]
	public void DepictOnTop_LeavesTheListWhenFirstOrNotListed () {
		BraredorGUI gui = new GameObject( "gui" ).AddComponent<BraredorGUI>();
		Transform first = NewNotice().transform, second = NewNotice().transform;
		gui.m_onceSelected.AddRange( new[] { first, second } );
		gui.depictOnTop( first );
		Assert.Equal( new[] { first, second }, gui.m_onceSelected );
		// A notice that was never selected also leaves the list unchanged.
		gui.depictOnTop( NewNotice().transform );
		Assert.Equal( new[] { first, second }, gui.m_onceSelected );
	}

	// Only filled cells of each row enlarge their picture: row and column hovered, and the picture expected.
	[Theory]
	[InlineData( 3, 1, 0, null )]
	[InlineData( 5, 1, 2, null )]
	[InlineData( 7, 2, 0, "p6" )]
	public void PictureGrid_RowsFollowTheNumberOfPictures ( int count, int row, int column, string enlarged ) {
		Visit visit = JobTests.Started();
		Notice notice = NewNotice();
		string[] names = Enumerable.Range( 0, count ).Select( i => "p" + i ).ToArray();
		notice.m_images = names.Select( n => new Texture2D { name = n, width = 100, height = 100 } ).ToArray();
		notice.m_credits_fr = notice.m_lieu = notice.m_legende_fr = names;
		JobTests.Gui.m_currentNotice = notice;
		JobTests.Gui.m_noticeOpen = true;
		// Aims at a point inside the given cell: for column 0 and row 2 this is (142, 720).
		JobTests.Mouse( visit, 82 + 136 * column + 60, 504 + 88 * row + 40 );
		visit.Run( "wait 0" );
		// The cases fit three pictures per row: row 2, column 0 is index 6, p6, while index 3 of
		// three pictures and index 5 of five do not exist.
		Assert.Equal( enlarged, GUI.drawn.SingleOrDefault( d => d.style == "11" ).image );
		// Element 9 is expected to be shown exactly when no picture is enlarged.
		Assert.Equal( enlarged == null, JobTests.Shown( "9" ) );
	}

	[Fact]
	public void HelpTab_ClosesAfterHelpDurationWhenNotHovered () {
		Visit visit = JobTests.Started();
		visit.Run( "wait 6" );
		Assert.False( JobTests.Shown( "28" ) );
		Assert.Equal( -10f, GUI.drawn.First( d => d.style == "25" ).rect.y );
	}

	[Fact]
	public void ThroughTheMapPanel_ADoorNeitherOpensNorStaysHighlighted () {
		Visit visit = JobTests.Started();
		Transform door = GameObject.Find( "Door" ).transform;
		visit.Run( "over Door" );
		JobTests.Click( visit, 1000, 700 );
		visit.Run( "wait 1.1" );
		// The door keeps its 90 degree angle and its red channel of 0.4 after the click through
		// the panel.
		Assert.Equal( 90f, door.localEulerAngles.y );
		Assert.Equal( 0.4f, door.renderer.material.color.r );
	}

	[Fact]
	public void MouseLook_LeftButtonTurnsOnlyWithTheAppleKey () {
		Visit visit = JobTests.Started();
		Input.axes["Mouse X"] = 1;
		visit.Run( "click" );
		// Without the key held, the same mouse movement leaves the camera at 0 degrees.
		Assert.Equal( 0f, Camera.main.transform.localEulerAngles.y );
		Input.keys.Add( KeyCode.LeftApple );
		Input.axes["Mouse X"] = 1;
		visit.Run( "click" );
		Assert.Equal( 15f, Camera.main.transform.localEulerAngles.y );
	}

}
