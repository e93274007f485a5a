/*
 * Drives the example's scene through xunit tests, one fact or theory per behaviour: each test
 * builds a new Visit, issues the same text commands a user would type, and then checks what the
 * last frame drew in GUI.drawn, the state of the scripts, or the objects' transforms and colours.
 * The scene, the GUI record, input and physics all live in static state shared by every Visit, so
 * test parallelization is turned off for the assembly. GUI points are given with a top-left origin
 * and turned into mouse positions by Mouse.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

// One test a job of shared/JOBS.md, through the scene the example builds and its commands.
public class JobTests {

	/// <summary>
	/// Looked up through Camera.main on every use, so it always reaches the BraredorGUI of the most
	/// recently built Visit, since each constructor clears the previous scene.
	/// </summary>
	internal static BraredorGUI Gui { get { return Camera.main.GetComponent<BraredorGUI>(); } }

	// The menu closed in French, as a visitor starts.
	internal static Visit Started () {
		Visit visit = new Visit( 5 );
		Click( visit, 330, 630 );
		return visit;
	}

	// The cursor to a point of the GUI (top-left origin), for one frame.
	internal static void Mouse ( Visit visit, float x, float y ) {
		// Flips the y axis: the mouse has its origin at the bottom left, so the GUI point (330,
		// 630) becomes "mouse 330 138" on the 768-pixel-high screen. GUI.Button flips it back with
		// Screen.height. Like every command, this runs one frame.
		visit.Run( string.Format( CultureInfo.InvariantCulture, "mouse {0} {1}", x, Screen.height - y ) );
	}

	/// <summary>
	/// Two frames: the first only moves the cursor, and the second has button 0 down. Frame
	/// releases the button after OnGUI, so a click lasts exactly one frame.
	/// </summary>
	internal static void Click ( Visit visit, float x, float y ) {
		Mouse( visit, x, y );
		visit.Run( "click" );
	}

	/// <summary>
	/// The click at (300, 300) reaches the object because it is hovered during the click frame,
	/// which sends it OnMouseDown. "over" with no name then clears the hover, so the next frame
	/// sends it OnMouseExit.
	/// </summary>
	internal static void Open ( Visit visit, string name ) {
		visit.Run( "over " + name );
		Click( visit, 300, 300 );
		visit.Run( "over" );
	}

	/// <summary>
	/// GUI.drawn holds only what the most recent frame drew, so call this after the Run whose frame
	/// is being checked.
	/// </summary>
	internal static bool Shown ( string style, string text = null ) {
		return GUI.drawn.Any( d => d.style == style && ( text == null || d.text == text ) );
	}

	static Color[] Colours ( string name ) {
		return GameObject.Find( name ).renderer.materials.Select( m => m.color ).ToArray();
	}

	[Fact]
	public void StartMenu_DeutschSetsGermanAndCloses () {
		Visit visit = new Visit( 5 );
		// "wait 0" runs a single frame. The constructor runs none, so nothing has been drawn
		// before this line.
		visit.Run( "wait 0" );
		Assert.True( Shown( "35", "KILIANSTOLLEN" ) );
		Click( visit, 680, 630 );
		visit.Run( "wait 0" );
		Assert.Equal( BraredorGUI.Languages.german, Gui.language );
		Assert.False( Shown( "35" ) );
	}

	[Fact]
	public void LanguageButtons_SwitchTheSheetAndTheHighlight () {
		Visit visit = Started();
		Open( visit, "Cart" );
		Click( visit, 1020, 5 );
		visit.Run( "wait 0" );
		Assert.True( Shown( "32", "DE" ) && Shown( "31", "FR" ) );
		Assert.True( Shown( "7", "Der Förderwagen" ) && Shown( "8", "Stahlblech und Holz, Spurweite 60 cm" ) );
		Click( visit, 1000, 5 );
		visit.Run( "wait 0" );
		Assert.True( Shown( "32", "FR" ) && Shown( "7", "Le wagonnet" ) );
	}

	[Fact]
	public void HelpTab_ShownAtStartThenWhileHovered () {
		Visit visit = Started();
		Assert.True( Shown( "28" ) );
		// Runs about 120 frames of 0.05 s and then one more, so Time.time moves past 6 s before
		// the hover is checked.
		visit.Run( "wait 6" );
		Mouse( visit, 850, 5 );
		Assert.True( Shown( "28" ) );
	}

	[Fact]
	public void MentionsTab_OpensWhileHovered () {
		Visit visit = Started();
		Assert.False( Shown( "22" ) );
		Mouse( visit, 930, 5 );
		Assert.True( Shown( "22" ) );
		Assert.Equal( 0f, GUI.drawn.Single( d => d.style == "19" ).rect.y );
	}

	[Fact]
	public void Minimap_TabTogglesThePanelAndTheCameraRect () {
		Visit visit = Started();
		Rect rect() { return GameObject.Find( "MapCamera" ).GetComponent<Camera>().rect; }
		Click( visit, 1000, 700 );
		visit.Run( "wait 0.1" );
		Assert.True( Shown( "15" ) );
		// Expected rectangle in pixels divided by the 1024×768 screen, giving viewport fractions:
		// 430×120 pixels placed at x = 594.
		Assert.Equal( new Rect( 594f / 1024, 0, 430f / 1024, 120f / 768 ), rect() );
		Click( visit, 600, 700 );
		visit.Run( "wait 0.1" );
		Assert.Equal( 974f / 1024, rect().x );
	}

	[Fact]
	public void Fog_FollowsEachCameraAndIsRestored () {
		Visit visit = Started();
		// RenderSettings.fog is static and is not reset by the Visit constructor, so it is set
		// here before the frame in which the cameras render.
		RenderSettings.fog = true;
		visit.Run( "wait 0" );
		Assert.Contains( "fog on", visit.Run( "show MainCamera" ) );
		Assert.Contains( "fog off", visit.Run( "show MapCamera" ) );
		Assert.True( RenderSettings.fog );
	}

	[Fact]
	public void ObjectHighlight_BrightensEachMaterialAndRestores () {
		Visit visit = Started();
		Color[] before = Colours( "Cart" );
		visit.Run( "over Cart" );
		// Only r, g and b are scaled by 1.5 while hovered; alpha is compared unchanged.
		Assert.Equal( before.Select( c => new Color( c.r * 1.5f, c.g * 1.5f, c.b * 1.5f ) ), Colours( "Cart" ) );
		visit.Run( "over" );
		Assert.Equal( before, Colours( "Cart" ) );
		// With the cursor at the point the minimap test clicks to open the panel, hovering the
		// cart leaves its colours as they were.
		Mouse( visit, 1000, 700 );
		visit.Run( "over Cart" );
		Assert.Equal( before, Colours( "Cart" ) );
	}

	[Fact]
	public void OpenNotice_LoadsTheXmlInTheCurrentLanguage () {
		// Skips Started and picks German at (680, 630), as in the first test, so the notice loads
		// in German.
		Visit visit = new Visit( 5 );
		Click( visit, 680, 630 );
		Open( visit, "Lamp" );
		Notice lamp = GameObject.Find( "Lamp" ).GetComponent<Notice>();
		Assert.True( Gui.m_noticeOpen );
		Assert.Same( lamp, Gui.m_currentNotice );
		Assert.True( Shown( "7", "Die Grubenlampe" ) && Shown( "8", "Messing, Ölflamme" ) );
		Assert.Contains( "beleuchtete", GUI.drawn.Single( d => d.style == "9" ).text );
		Assert.Equal( new[] { "lampe_01", "lampe_02" }, lamp.m_images.Select( i => i.name ) );
		Assert.Equal( "lampe_hover", lamp.m_depictImgHover.name );
	}

	[Fact]
	public void OpenNotice_ThroughTheMapPanelOpensNothing () {
		Visit visit = Started();
		visit.Run( "over Lamp" );
		Click( visit, 1000, 700 );
		Assert.Null( Gui.m_currentNotice );
	}

	[Fact]
	public void PictureGrid_ThreeColumnsAndTheHoveredPictureEnlarged () {
		Visit visit = Started();
		Open( visit, "Cart" );
		Drawn[] cells = GUI.drawn.Where( d => d.style == "swatches" ).ToArray();
		// Maps each picture cell's top edge to a row index as (y − 504) / 88: five pictures fill
		// rows of three, giving 0, 0, 0, 1, 1.
		Assert.Equal( new[] { 0, 0, 0, 1, 1 }, cells.Select( d => (int)( ( d.rect.y - 504 ) / 88 ) ) );
		Assert.Equal( 2 * cells[0].rect.height, cells[0].rect.width, 3 );
		Mouse( visit, 150, 620 );
		visit.Run( "wait 0" );
		Assert.False( Shown( "9" ) );
		Assert.Equal( "wagonnet_04", GUI.drawn.Single( d => d.style == "11" ).image );
		Assert.True( Shown( "12", "Archives du site" ) && Shown( "13", "Les rails de la galerie" ) && Shown( "16", "Galerie principale" ) );
	}

	[Fact]
	public void IconColumn_ClickSwitchesTheNoticeAndBringsItOnTop () {
		Visit visit = Started();
		Open( visit, "Lamp" );
		Open( visit, "Cart" );
		Assert.Equal( new[] { "wagonnet", "lampe" }, GUI.drawn.Where( d => d.style == "icons" ).Select( d => d.image ) );
		// Scrolls the text to 50 so the check below can show that switching notices resets the
		// scroll to 0.
		Gui.m_textScrollPosition.y = 50;
		Click( visit, 30, 100 );
		visit.Run( "wait 0" );
		Assert.Equal( 0, Gui.m_textScrollPosition.y );
		Assert.True( Shown( "7", "La lampe de mineur" ) );
		Assert.Equal( new[] { "lampe", "wagonnet" }, GUI.drawn.Where( d => d.style == "icons" ).Select( d => d.image ) );
	}

	[Fact]
	public void CloseAndReopen_ByTheButtonTheTabAndLooking () {
		Visit visit = Started();
		Open( visit, "Lamp" );
		Click( visit, 490, 15 );
		visit.Run( "wait 0" );
		Assert.False( Gui.m_noticeOpen );
		Assert.True( Shown( "3" ) );
		Click( visit, 20, 50 );
		Assert.True( Gui.m_noticeOpen );
		// One frame with the right button down and the mouse moving; it closes the sheet but
		// leaves its tab on.
		visit.Run( "drag 1 0" );
		Assert.False( Gui.m_noticeOpen );
		Assert.True( Gui.m_noticeOngletOn );
	}

	[Fact]
	public void MouseLook_RightDragTurnsByTheSensitivity () {
		Visit visit = Started();
		// Expects 15° per unit of drag: a Mouse X of 2 gives a yaw of 30, and a Mouse Y of 1 gives
		// a pitch of −15, which localEulerAngles reports as 345 once brought into [0, 360).
		visit.Run( "drag 2 1" );
		Assert.Equal( new Vector3( 345, 30, 0 ), Camera.main.transform.localEulerAngles );
	}

	[Fact]
	public void Doors_HighlightThenSwingOpenAndClosed () {
		Visit visit = Started();
		Transform door = GameObject.Find( "Door" ).transform;
		// The door starts at a yaw of 90. After about half a second it is partway, after 1.1 s it
		// is at 0, and a second click swings it back to 90.
		Assert.Equal( 90f, door.localEulerAngles.y );
		visit.Run( "over Door" );
		Assert.Equal( 0.4f * 1.5f, door.renderer.material.color.r );
		visit.Run( "click" );
		visit.Run( "wait 0.5" );
		Assert.InRange( door.localEulerAngles.y, 1f, 89f );
		visit.Run( "wait 0.6" );
		Assert.Equal( 0f, door.localEulerAngles.y );
		visit.Run( "click" );
		visit.Run( "wait 1.1" );
		Assert.Equal( 90f, door.localEulerAngles.y );
	}

	[Theory]
	[InlineData( "StairsUp", 340f, 90f )]
	[InlineData( "StairsDown", 40f, 90f )]
	[InlineData( "Crossing", 0f, 90f )]
	[InlineData( "Section", 0f, 180f )]
	public void RoadSections_ClickMovesTheControllerTurnedByTag ( string name, float pitch, float yaw ) {
		Visit visit = Started();
		GameObject section = GameObject.Find( name );
		Transform controller = GameObject.Find( "Controller" ).transform;
		// The collision between each section and the controller is already ignored before any
		// input, straight after Awake and Start.
		Assert.True( Physics.GetIgnoreCollision( section.GetComponent<Collider>(), controller.GetComponent<Collider>() ) );
		visit.Run( "over " + name );
		Assert.Equal( 0.3f * 1.5f, section.renderer.material.color.r );
		visit.Run( "click" );
		Vector3 at = section.transform.position;
		// The controller lands 0.25 off the section in x and in z, keeping the section's y. Its
		// rotation comes from the tag given in Visit: stairsUp, stairsDown, orient90, or Untagged.
		Assert.Equal( new Vector3( at.x + 0.25f, at.y, at.z + 0.25f ), controller.position );
		Assert.Equal( new Vector3( pitch, yaw, 0 ), controller.localEulerAngles );
	}

	[Fact]
	public void MapArrow_FollowsItsMasterWithTheYawOnly () {
		Visit visit = Started();
		visit.Run( "over StairsUp" );
		visit.Run( "click" );
		visit.Run( "wait 0" );
		Transform arrow = GameObject.Find( "Arrow" ).transform;
		// The arrow takes the controller's x and z with y from arrowY (10), and only its yaw: the
		// StairsUp pitch of 340 is not copied.
		Assert.Equal( new Vector3( 3.25f, 10, 4.25f ), arrow.position );
		Assert.Equal( new Vector3( 0, 90, 0 ), arrow.localEulerAngles );
	}

	[Theory]
	[InlineData( 6f, 0.3f )]
	[InlineData( 1f, 0f )]
	[InlineData( 20f, 0.6f )]
	public void Ghost_FadesWithItsDistanceToTheMainCamera ( float distance, float alpha ) {
		Visit visit = Started();
		// The ghost stands at (0, 1.6, 6), so moving the camera to z = 6 − distance at the same
		// height puts them exactly that far apart.
		Camera.main.transform.position = new Vector3( 0, 1.6f, 6 - distance );
		visit.Run( "wait 0" );
		Assert.Equal( alpha, GameObject.Find( "Ghost" ).renderer.material.color.a, 4 );
	}

	[Theory]
	[InlineData( 2, false )]
	[InlineData( 3, true )]
	public void Quality_BelowThreeTurnsTheCameraEffectsOff ( int level, bool on ) {
		// No frame is needed, because the constructor has already sent Awake and Start to every
		// object.
		new Visit( level );
		Assert.Equal( on, Camera.main.GetComponent<AntialiasingAsPostEffect>().enabled );
		Assert.Equal( on, Camera.main.GetComponent<AmbientObscurance>().enabled );
	}

	[Fact]
	public void ClearNotice_KeepsTitlesAndIcons () {
		Visit visit = Started();
		Open( visit, "Cart" );
		GameObject cart = GameObject.Find( "Cart" );
		Notice notice = cart.GetComponent<Notice>();
		// Called directly on the manager rather than through a command, so no frame runs between
		// the call and the checks on the fields.
		Camera.main.GetComponent<MelmefenManager>().removeNoticeData( cart.transform, notice );
		Assert.All( new[] { notice.m_texte_fr, notice.m_texte_de, notice.m_texte_en }, Assert.Empty );
		Assert.All( new object[] { notice.m_imagesNames, notice.m_images, notice.m_credits_fr, notice.m_credits_de, notice.m_credits_en,
			notice.m_lieu, notice.m_legende_fr, notice.m_legende_de, notice.m_legende_en }, Assert.Null );
		Assert.Equal( "Le wagonnet", notice.m_title_fr );
		Assert.Equal( "wagonnet", notice.m_depictImg.name );
		// A frame after the clearing still draws the kept title and the icon, which shows the
		// display does not need the cleared fields.
		visit.Run( "wait 0" );
		Assert.True( Shown( "7", "Le wagonnet" ) && Shown( "icons" ) );
	}

}
