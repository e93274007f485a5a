// Stand-in for Unity's immediate-mode GUI (UnityEngine): nothing is drawn, the renderer is not
// rebuilt; each Box, Label and Button is noted with its rectangle on screen for the host to show.
using System.Collections.Generic;

namespace UnityEngine {

	public struct Drawn {
		public string kind, style, text, image;
		public Rect rect;

		public override string ToString () {
			return kind + " " + rect + " style " + style + " \"" + text + "\"" + ( image == null ? "" : " image " + image );
		}
	}

	public static class GUI {
		public static GUISkin skin;
		public static readonly List<Drawn> drawn = new List<Drawn>();
		static Vector2 s_offset;
		static readonly Stack<Vector2> s_offsets = new Stack<Vector2>();

		public static void Box ( Rect position, string text ) {
			Record( "Box", position, text, new GUIStyle { name = "box" } );
		}

		public static void Box ( Rect position, string text, GUIStyle style ) {
			Record( "Box", position, text, style );
		}

		public static void Label ( Rect position, string text, GUIStyle style ) {
			Record( "Label", position, text, style );
		}

		// Vrai quand le clic de l'image en cours tombe dans le bouton, à l'écran.
		public static bool Button ( Rect position, string text, GUIStyle style ) {
			Rect onScreen = Record( "Button", position, text, style );
			// True on every frame that button 0 is down over the rect, whereas Unity's GUI.Button
			// reports a click once, on release inside it.
			return Input.GetMouseButton( 0 ) && onScreen.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y ) );
		}

		public static void BeginGroup ( Rect position ) {
			Push( position, Vector2.zero );
		}

		/// <summary>
		/// The text is ignored here, whereas Unity draws it as the group's box.
		/// </summary>
		public static void BeginGroup ( Rect position, string text ) {
			Push( position, Vector2.zero );
		}

		public static void EndGroup () {
			s_offset = s_offsets.Pop();
		}

		/// <summary>
		/// Returns the scroll position unchanged and neither clips nor draws scrollbars, whereas
		/// Unity's returns the position after the user's scrolling.
		/// </summary>
		public static Vector2 BeginScrollView ( Rect position, Vector2 scrollPosition, Rect viewRect ) {
			Push( position, scrollPosition );
			return scrollPosition;
		}

		public static void EndScrollView () {
			EndGroup();
		}

		internal static void Push ( Rect position, Vector2 scroll ) {
			s_offsets.Push( s_offset );
			s_offset = new Vector2( s_offset.x + position.x - scroll.x, s_offset.y + position.y - scroll.y );
		}

		internal static Rect Record ( string kind, Rect position, string text, GUIStyle style ) {
			Rect onScreen = new Rect( position.x + s_offset.x, position.y + s_offset.y, position.width, position.height );
			Texture2D background = style == null ? null : style.normal.background;
			drawn.Add( new Drawn { kind = kind, rect = onScreen, text = text, style = style == null ? null : style.name, image = background == null ? null : background.name } );
			return onScreen;
		}

		// Nouvelle image : plus rien de noté, plus de groupe ouvert.
		public static void Clear () {
			drawn.Clear();
			s_offsets.Clear();
			s_offset = Vector2.zero;
		}
	}

	public static class GUILayout {
		const float LineHeight = 20f;
		static float s_width, s_y;

		public static void BeginArea ( Rect screenRect ) {
			GUI.Push( screenRect, Vector2.zero );
			s_width = screenRect.width;
			s_y = 0;
		}

		// Les libellés s'empilent dans la zone, une ligne chacun.
		public static void Label ( string text, GUIStyle style ) {
			GUI.Record( "Label", new Rect( 0, s_y, s_width, LineHeight ), text, style );
			s_y += LineHeight;
		}

		public static void EndArea () {
			GUI.EndGroup();
		}
	}

	public class GUISkin : Object {
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle GetStyle ( string styleName ) {
			return System.Array.Find( customStyles, s => s.name == styleName );
		}
	}

	public class GUIStyle {
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
	}

	public class GUIStyleState {
		public Texture2D background;
	}

}
