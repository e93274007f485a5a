// Stand-in for Unity (UnityEngine): the engine's own state, which the host sets and the scripts read
// (time, screen, input, quality, fog, collisions), its console, and the scene and coroutines it runs.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	// Côté hôte : la scène chargée et les coroutines en cours.
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

		public static void Clear () {
			objects.Clear();
			coroutines.Clear();
			Time.time = 0;
			Input.mousePosition = new Vector3();
			Input.keys.Clear();
		}

		// Chaque coroutine avance d'un pas ; celle qui finit est retirée.
		public static void StepCoroutines () {
			foreach ( IEnumerator routine in coroutines.ToArray() ) {
				if ( !routine.MoveNext() ) {
					coroutines.Remove( routine );
				}
			}
		}
	}

	// La console de Unity : ici la sortie d'erreur du programme.
	public static class Debug {
		public static void LogError ( object message ) {
			System.Console.Error.WriteLine( message );
		}
	}

	public static class Time {
		public static float time;
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
	}

	public enum KeyCode {
		LeftApple = 310
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static readonly bool[] mouseButtons = new bool[3];
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetMouseButton ( int button ) {
			return mouseButtons[button];
		}

		public static bool GetKey ( KeyCode key ) {
			return keys.Contains( key );
		}

		public static float GetAxis ( string axisName ) {
			float value;
			return axes.TryGetValue( axisName, out value ) ? value : 0f;
		}
	}

	public static class QualitySettings {
		static int s_level;

		public static int GetQualityLevel () {
			return s_level;
		}

		public static void SetQualityLevel ( int index ) {
			s_level = index;
		}
	}

	public static class RenderSettings {
		public static bool fog;
	}

	public static class Physics {
		static readonly HashSet<(Collider, Collider)> s_ignored = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision ( Collider collider1, Collider collider2 ) {
			s_ignored.Add( ( collider1, collider2 ) );
			s_ignored.Add( ( collider2, collider1 ) );
		}

		public static bool GetIgnoreCollision ( Collider collider1, Collider collider2 ) {
			return s_ignored.Contains( ( collider1, collider2 ) );
		}
	}

}
