// The host's part, played here because Unity is missing: builds the scene that a scene file would
// hold, then runs one frame a command read from standard input and prints what that frame drew.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the scene and replays input one frame at a time. It keeps the cameras in creation order,
/// the fog state each camera rendered with, and two hover slots.
/// </summary>
public class Visit {

	/// <summary>
	/// Each Frame advances Time.time by this step, and "wait" counts its frames in steps of the
	/// same length.
	/// </summary>
	public const float FrameTime = 0.05f;
	public const string Usage = "commands: mouse X Y | over NAME | over | click | drag DX DY | wait S | show NAME\n";

	/// <summary>
	/// The main camera is added first and the map camera second, and Frame renders them in this
	/// order.
	/// </summary>
	readonly List<Camera> m_cameras = new List<Camera>();
	/// <summary>
	/// Holds RenderSettings.fog as it stood between a camera's OnPreRender and OnPostRender, which
	/// is what "show" reports. A camera not yet rendered reads as off.
	/// </summary>
	readonly Dictionary<Camera, bool> m_fogRendered = new Dictionary<Camera, bool>();
	/// <summary>
	/// m_over is the object that received mouse messages in the last frame. m_nextOver is what
	/// "over" sets, and it takes effect only at the next Frame.
	/// </summary>
	GameObject m_over;
	GameObject m_nextOver;

	public Visit ( int quality ) {
		// Empties the scene list and the coroutines and resets time, the mouse position and keys,
		// so each Visit starts from nothing even when many are built in one process.
		Engine.Clear();
		// Set before any component exists and before Awake and Start are sent, so a script reading
		// the level there sees this value.
		QualitySettings.SetQualityLevel( quality );
		Screen.width = 1024;
		Screen.height = 768;

		GameObject mainCam = CameraObject( "MainCamera", true );
		mainCam.tag = "MainCamera";
		mainCam.transform.position = new Vector3( 0, 1.6f, 0 );
		GameObject mapCam = CameraObject( "MapCamera", false );
		mapCam.AddComponent<mapCamManager>();
		GameObject controller = Add( "Controller", 0, 1, 0, new Color( 0.5f, 0.5f, 0.5f ) );
		controller.AddComponent<Rigidbody>();
		GameObject objectsGroup = new GameObject( "Objects" );

		// Every field of the manager is filled before Awake and Start go out below.
		MelmefenManager manager = mainCam.AddComponent<MelmefenManager>();
		manager.m_mainCam = mainCam.transform;
		manager.m_mapCam = mapCam.transform;
		manager.m_controller = controller.transform;
		manager.m_objectsGroup = objectsGroup.transform;
		mainCam.AddComponent<BraredorGUI>().m_myskin = Skin();
		mainCam.AddComponent<MouseLook>();
		mainCam.AddComponent<AntialiasingAsPostEffect>();
		mainCam.AddComponent<AmbientObscurance>();

		arrowPos arrow = Add( "Arrow", 0, 0, 0, new Color( 1, 0, 0 ) ).AddComponent<arrowPos>();
		arrow.arrowMaster = controller.transform;
		arrow.arrowY = 10;

		NoticeObject( "Lamp", "lampe", 2, 1, 4, new Color( 0.6f, 0.5f, 0.2f ), new Color( 0.2f, 0.2f, 0.2f ) );
		NoticeObject( "Cart", "wagonnet", -2, 0.5f, 5, new Color( 0.4f, 0.3f, 0.2f ), new Color( 0.3f, 0.3f, 0.3f ), new Color( 0.5f, 0.4f, 0.1f ) );
		Add( "Door", 0, 1, 8, new Color( 0.4f, 0.3f, 0.2f ) ).AddComponent<doorScript>();
		Section( "Section", "Untagged", 0, 0, 2 );
		Section( "Crossing", "orient90", 0, 0, 4 );
		Section( "StairsUp", "stairsUp", 3, 0, 4 );
		Section( "StairsDown", "stairsDown", 6, 1, 4 );
		Add( "Ghost", 0, 1.6f, 6, new Color( 0.8f, 0.8f, 1 ) ).AddComponent<ghost>();

		// Every object gets Awake before any gets Start, so Start can rely on what another
		// script's Awake set up.
		Send( "Awake" );
		Send( "Start" );
	}

	GameObject CameraObject ( string name, bool fog ) {
		GameObject camera = new GameObject( name );
		m_cameras.Add( camera.AddComponent<Camera>() );
		// Only the main camera is created with fog on.
		camera.AddComponent<toggleFog>().fog = fog;
		return camera;
	}

	static GameObject Add ( string name, float x, float y, float z, params Color[] colours ) {
		GameObject o = new GameObject( name );
		o.transform.position = new Vector3( x, y, z );
		// One material per colour, in order, so the cart gets three materials; with no colours the
		// array is empty. The collider is what Show and the collision checks look up.
		o.AddComponent<Renderer>().materials = colours.Select( c => new Material { color = c } ).ToArray();
		o.AddComponent<Collider>();
		return o;
	}

	static void NoticeObject ( string name, string noticeName, float x, float y, float z, params Color[] colours ) {
		GameObject o = Add( name, x, y, z, colours );
		o.AddComponent<Notice>().m_noticeName = noticeName;
		o.AddComponent<noticeActivate>();
	}

	static void Section ( string name, string tag, float x, float y, float z ) {
		GameObject o = Add( name, x, y, z, new Color( 0.3f, 0.3f, 0.3f ) );
		o.tag = tag;
		o.AddComponent<tronconScript>();
	}

	// The project's GUI skin is missing art: a blank placeholder with the 36 custom styles the scripts
	// index, each named by its index, and the "icons" and "swatches" styles they ask for by name.
	static GUISkin Skin () {
		// Range(0, 36) yields "0" to "35", then the two named styles follow, 38 styles in all.
		IEnumerable<string> names = Enumerable.Range( 0, 36 ).Select( i => i.ToString() ).Concat( new[] { "icons", "swatches" } );
		return new GUISkin { name = "placeholder", customStyles = names.Select( n => new GUIStyle { name = n } ).ToArray() };
	}

	static void Send ( string message ) {
		// The list is copied first, so objects created by a script during this message do not
		// break the loop; they do not receive this message.
		foreach ( GameObject o in Engine.objects.ToArray() ) {
			o.SendMessage( message );
		}
	}

	// One frame in Unity's order: mouse messages, Update, coroutines, each camera's render, OnGUI.
	public void Frame () {
		// Time moves first, so the first frame reports t = 0.05 s.
		Time.time += FrameTime;
		// Clears the drawing record at the start, so the output shows only what this frame drew.
		GUI.Clear();
		// OnMouseExit goes only to an object that is no longer hovered. An object that stays
		// hovered gets OnMouseOver again every frame.
		if ( m_over != null && m_over != m_nextOver ) {
			m_over.SendMessage( "OnMouseExit" );
		}
		m_over = m_nextOver;
		if ( m_over != null ) {
			m_over.SendMessage( "OnMouseOver" );
			if ( Input.GetMouseButton( 0 ) ) {
				m_over.SendMessage( "OnMouseDown" );
			}
		}
		Send( "Update" );
		Engine.StepCoroutines();
		foreach ( Camera camera in m_cameras ) {
			camera.gameObject.SendMessage( "OnPreRender" );
			// Read between pre- and post-render, this is the fog value the camera's own
			// OnPreRender left set for its render.
			m_fogRendered[camera] = RenderSettings.fog;
			camera.gameObject.SendMessage( "OnPostRender" );
		}
		Send( "OnGUI" );
		// Clicks and drags last exactly one frame: buttons 0 and 1 and the axes are reset after
		// OnGUI, so a "wait" after "click" does not click again.
		Input.mouseButtons[0] = Input.mouseButtons[1] = false;
		Input.axes.Clear();
	}

	/// <summary>
	/// Input commands only set state; one Frame then runs, and its drawing is returned. "wait 0.1"
	/// runs a frame while 0.1 &gt; 0.05, stops at 0.05, then runs the final frame: two frames in
	/// all. "show", unknown commands and an empty line return without running a frame.
	/// </summary>
	public string Run ( string line ) {
		string[] words = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
		string command = words.Length > 0 ? words[0] : "";
		try {
			if ( command == "mouse" ) {
				Input.mousePosition = new Vector3( Number( words[1] ), Number( words[2] ), 0 );
			} else if ( command == "over" ) {
				m_nextOver = words.Length > 1 ? GameObject.Find( words[1] ) : null;
			} else if ( command == "click" ) {
				Input.mouseButtons[0] = true;
			} else if ( command == "drag" ) {
				Input.mouseButtons[1] = true;
				Input.axes["Mouse X"] = Number( words[1] );
				Input.axes["Mouse Y"] = Number( words[2] );
			} else if ( command == "wait" ) {
				for ( float t = Number( words[1] ); t > FrameTime; t -= FrameTime ) {
					Frame();
				}
			} else if ( command == "show" ) {
				GameObject shown = GameObject.Find( words[1] );
				return shown == null ? Usage : Show( shown );
			} else {
				return Usage;
			}
		} catch ( Exception e ) when ( e is FormatException || e is IndexOutOfRangeException ) {
			return Usage;
		}
		Frame();
		// Prints the time to two decimals, then one indented line per recorded Box, Label or
		// Button.
		return string.Format( CultureInfo.InvariantCulture, "t = {0:0.00} s\n", Time.time ) + string.Concat( GUI.drawn.Select( d => "  " + d + "\n" ) );
	}

	static float Number ( string word ) {
		// The invariant culture makes "0.5" parse the same way under any system locale.
		return float.Parse( word, CultureInfo.InvariantCulture );
	}

	/// <summary>
	/// Lists the position, rotation, material colours, the camera rect with the fog it last
	/// rendered with, and the components, with disabled behaviours marked "(off)".
	/// </summary>
	string Show ( GameObject o ) {
		string text = o.name + ": position " + o.transform.position + " rotation " + o.transform.localEulerAngles + "\n";
		if ( o.renderer != null ) {
			text += "  colours " + string.Join( " ", o.renderer.materials.Select( m => m.color ) ) + "\n";
		}
		Camera camera = o.GetComponent<Camera>();
		if ( camera != null ) {
			text += "  camera rect " + camera.rect + ", fog " + ( m_fogRendered.ContainsKey( camera ) && m_fogRendered[camera] ? "on" : "off" ) + "\n";
		}
		text += "  components " + string.Join( ", ", o.components.Select( c => c.GetType().Name + ( c is Behaviour && !( (Behaviour)c ).enabled ? " (off)" : "" ) ) ) + "\n";
		Collider collider = o.GetComponent<Collider>();
		// An object without a collider lists nothing here.
		List<GameObject> ignored = Engine.objects.Where( other => collider != null && Physics.GetIgnoreCollision( collider, other.GetComponent<Collider>() ) ).ToList();
		return text + ( ignored.Any() ? "  ignores collisions with " + string.Join( ", ", ignored.Select( other => other.name ) ) + "\n" : "" );
	}

	static void Main ( string[] args ) {
		// Quality level 5 is used when no argument is given; a non-integer argument throws before
		// the scene is built.
		Visit visit = new Visit( args.Length > 0 ? int.Parse( args[0] ) : 5 );
		// "wait 0" runs exactly one frame, so the first drawing is printed straight after the
		// usage text.
		Console.Write( Usage + visit.Run( "wait 0" ) );
		string line;
		while ( ( line = Console.ReadLine() ) != null ) {
			Console.WriteLine( "> " + line );
			try {
				Console.Write( visit.Run( line ) );
			} catch ( Exception e ) {
				Console.WriteLine( "error in a script: " + e );
			}
		}
	}

}
