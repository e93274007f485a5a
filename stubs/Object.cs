// Stand-in for Unity (UnityEngine): not the engine, only the scene objects and components that the
// scripts in src/ call, written from those calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name = "";

		public static implicit operator bool ( Object o ) {
			return o != null;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		readonly List<Component> m_components = new List<Component>();

		public GameObject ( string name ) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add( this );
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Component[] components { get { return m_components.ToArray(); } }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			// Comme le sérialiseur de Unity : aucun tableau ni List public d'un script ne reste null.
			if ( component is MonoBehaviour ) {
				foreach ( FieldInfo field in typeof( T ).GetFields() ) {
					Type type = field.FieldType;
					if ( field.GetValue( component ) != null ) {
						continue;
					}
					if ( type.IsArray ) {
						field.SetValue( component, Array.CreateInstance( type.GetElementType(), 0 ) );
					} else if ( type.IsGenericType && type.GetGenericTypeDefinition() == typeof( List<> ) ) {
						field.SetValue( component, Activator.CreateInstance( type ) );
					}
				}
			}
			m_components.Add( component );
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach ( Component component in m_components ) {
				if ( component is T ) {
					return (T)component;
				}
			}
			return null;
		}

		public Component GetComponent ( string type ) {
			return m_components.Find( c => c.GetType().Name == type );
		}

		// Appelle la méthode de ce nom, même privée, sur chaque script actif de l'objet : l'hôte s'en sert
		// pour les messages de chaque image (Update, OnGUI, OnPreRender…), qu'un script désactivé ne reçoit pas.
		public void SendMessage ( string methodName ) {
			foreach ( Component component in m_components.ToArray() ) {
				MethodInfo method = component.GetType().GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null );
				if ( component is MonoBehaviour && ( (MonoBehaviour)component ).enabled && method != null ) {
					method.Invoke( component, BindingFlags.DoNotWrapExceptions, null, null, null );
				}
			}
		}

		public static GameObject Find ( string name ) {
			return Engine.objects.Find( o => o.name == name );
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent ( string type ) {
			return gameObject.GetComponent( type );
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		// La coroutine va tout de suite jusqu'à son premier yield, puis avance d'un pas par image.
		public void StartCoroutine ( IEnumerator routine ) {
			if ( routine.MoveNext() ) {
				Engine.coroutines.Add( routine );
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;

		public Vector3 localEulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler( value ); }
		}
	}

	public class Camera : Behaviour {
		public Rect rect = new Rect( 0, 0, 1, 1 );

		public static Camera main {
			get {
				GameObject tagged = Engine.objects.Find( o => o.tag == "MainCamera" && o.GetComponent<Camera>() != null );
				return tagged == null ? null : tagged.GetComponent<Camera>();
			}
		}
	}

	public class Material : Object {
		public Color color = new Color( 1, 1, 1 );
	}

	public class Renderer : Component {
		public Material[] materials = { new Material() };

		public Material material {
			get { return materials[0]; }
			set { materials[0] = value; }
		}
	}

	public class Collider : Component {
	}

	public class Rigidbody : Component {
		public bool freezeRotation;
	}

	public class Texture2D : Object {
		public int width;
		public int height;

		public Texture2D () {
		}

		// Une texture neuve, vide, de cette taille.
		public Texture2D ( int width, int height ) {
			this.width = width;
			this.height = height;
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		// Lit le dossier Resources copié à côté du programme : .xml et .txt en TextAsset, .png en Texture2D.
		public static Object Load ( string path ) {
			string file = Path.Combine( AppContext.BaseDirectory, "Resources", path );
			string name = Path.GetFileName( path );
			foreach ( string extension in new[] { ".xml", ".txt" } ) {
				if ( File.Exists( file + extension ) ) {
					return new TextAsset { name = name, text = File.ReadAllText( file + extension ) };
				}
			}
			if ( File.Exists( file + ".png" ) ) {
				// En-tête IHDR du PNG : largeur puis hauteur, en gros-boutiste, aux octets 16 et 20.
				byte[] png = File.ReadAllBytes( file + ".png" );
				return new Texture2D { name = name, width = BigEndian( png, 16 ), height = BigEndian( png, 20 ) };
			}
			return null;
		}

		static int BigEndian ( byte[] bytes, int offset ) {
			return bytes[offset] << 24 | bytes[offset + 1] << 16 | bytes[offset + 2] << 8 | bytes[offset + 3];
		}
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu ( string menuName ) {
		}
	}

}
