// Stand-in for Unity (UnityEngine): the value types and maths that the scripts in src/ call.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 ( float x, float y ) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2( 0, 0 ); } }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 ( float x, float y, float z ) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp ( Vector3 a, Vector3 b, float t ) {
			t = Mathf.Clamp( t, 0, 1 );
			return new Vector3( a.x + ( b.x - a.x ) * t, a.y + ( b.y - a.y ) * t, a.z + ( b.z - a.z ) * t );
		}

		public static float Distance ( Vector3 a, Vector3 b ) {
			return (float)Math.Sqrt( ( a.x - b.x ) * ( a.x - b.x ) + ( a.y - b.y ) * ( a.y - b.y ) + ( a.z - b.z ) * ( a.z - b.z ) );
		}

		public override string ToString () {
			return string.Format( System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z );
		}
	}

	// Garde les angles d'Euler dont elle est faite, chacun ramené dans [0, 360), et comme Unity x entre
	// -90 et 90 : (x, y, z) et (180 - x, y + 180, z + 180) sont la même rotation.
	public struct Quaternion {
		/// <summary>
		/// Unity stores a rotation as four quaternion components and computes eulerAngles from
		/// them. This stub stores only the normalized angles, so reading eulerAngles gives back
		/// exactly what Euler produced.
		/// </summary>
		public Vector3 eulerAngles;

		public static Quaternion Euler ( float x, float y, float z ) {
			if ( Degrees( x + 90 ) > 180 ) {
				x = 180 - x;
				y += 180;
				z += 180;
			}
			return new Quaternion { eulerAngles = new Vector3( Degrees( x ), Degrees( y ), Degrees( z ) ) };
		}

		public static Quaternion Euler ( Vector3 angles ) {
			return Euler( angles.x, angles.y, angles.z );
		}

		static float Degrees ( float angle ) {
			return ( angle % 360 + 360 ) % 360;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color ( float r, float g, float b, float a ) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color ( float r, float g, float b ) : this( r, g, b, 1f ) {
		}

		public override string ToString () {
			return string.Format( System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a );
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect ( float x, float y, float width, float height ) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains ( Vector2 point ) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString () {
			return string.Format( System.Globalization.CultureInfo.InvariantCulture, "[{0:0.##}, {1:0.##} {2:0.##}x{3:0.##}]", x, y, width, height );
		}
	}

	public static class Mathf {
		public static float Clamp ( float value, float min, float max ) {
			return value < min ? min : value > max ? max : value;
		}

		// L'écart le plus court de current à target, en degrés, dans (-180, 180].
		public static float DeltaAngle ( float current, float target ) {
			float delta = ( ( target - current ) % 360 + 360 ) % 360;
			return delta > 180 ? delta - 360 : delta;
		}

		public static int FloorToInt ( float f ) {
			return (int)Math.Floor( f );
		}
	}

}
