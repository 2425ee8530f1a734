// Stand-in for the engine's value types: Vector2, Vector3, Vector4, Quaternion, Color, Rect, Bounds, Ray.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x=x; this.y=y; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }

		public float sqrMagnitude { get { return x*x+y*y; } }
		public float magnitude { get { return (float)Math.Sqrt(x*x+y*y); } }
		public Vector2 normalized {
			get {
				float m=magnitude;
				return m>1E-05f ? this/m : zero;
			}
		}
		public void Normalize() { this=normalized; }


		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x+b.x, a.y+b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x-b.x, a.y-b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x*d, a.y*d); }
		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x*d, a.y*d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x/d, a.y/d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a-b).sqrMagnitude<9.99999944E-11f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a==b); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

		public override bool Equals(object o) { return o is Vector2 && this==(Vector2)o; }
		public override int GetHashCode() { return x.GetHashCode()^(y.GetHashCode()<<2); }
		public override string ToString() { return "("+F(x)+", "+F(y)+")"; }
		internal static string F(float f) { return f.ToString("F1", CultureInfo.InvariantCulture); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x=x; this.y=y; this.z=z; }
		public Vector3(float x, float y) { this.x=x; this.y=y; z=0; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float sqrMagnitude { get { return x*x+y*y+z*z; } }
		public float magnitude { get { return (float)Math.Sqrt(x*x+y*y+z*z); } }
		public Vector3 normalized {
			get {
				float m=magnitude;
				return m>1E-05f ? this/m : zero;
			}
		}
		public void Normalize() { this=normalized; }

		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y*b.z-a.z*b.y, a.z*b.x-a.x*b.z, a.x*b.y-a.y*b.x); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x*b.x, a.y*b.y, a.z*b.z); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x+b.x, a.y+b.y, a.z+b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x-b.x, a.y-b.y, a.z-b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x*d, a.y*d, a.z*d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x*d, a.y*d, a.z*d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x/d, a.y/d, a.z/d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a-b).sqrMagnitude<9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a==b); }

		public override bool Equals(object o) { return o is Vector3 && this==(Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode()^(y.GetHashCode()<<2)^(z.GetHashCode()>>2); }
		public override string ToString() { return "("+Vector2.F(x)+", "+Vector2.F(y)+", "+Vector2.F(z)+")"; }
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w) { this.x=x; this.y=y; this.z=z; this.w=w; }
		public Vector4(float x, float y, float z) { this.x=x; this.y=y; this.z=z; w=0; }
		public Vector4(float x, float y) { this.x=x; this.y=y; z=0; w=0; }

		public override string ToString() { return "("+Vector2.F(x)+", "+Vector2.F(y)+", "+Vector2.F(z)+", "+Vector2.F(w)+")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x=x; this.y=y; this.z=z; this.w=w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			axis.Normalize();
			double half=angle*Math.PI/360.0;
			float s=(float)Math.Sin(half);
			return new Quaternion(axis.x*s, axis.y*s, axis.z*s, (float)Math.Cos(half));
		}

		// Rotation about z, then x, then y, angles in degrees.
		public static Quaternion Euler(float x, float y, float z) {
			return AngleAxis(y, Vector3.up)*AngleAxis(x, Vector3.right)*AngleAxis(z, Vector3.forward);
		}
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w*b.x+a.x*b.w+a.y*b.z-a.z*b.y,
				a.w*b.y+a.y*b.w+a.z*b.x-a.x*b.z,
				a.w*b.z+a.z*b.w+a.x*b.y-a.y*b.x,
				a.w*b.w-a.x*b.x-a.y*b.y-a.z*b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u=new Vector3(q.x, q.y, q.z);
			Vector3 t=2f*Vector3.Cross(u, v);
			return v+q.w*t+Vector3.Cross(u, t);
		}

		public static bool operator ==(Quaternion a, Quaternion b) { return Math.Abs(a.x*b.x+a.y*b.y+a.z*b.z+a.w*b.w)>0.999999f; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a==b); }
		public override bool Equals(object o) { return o is Quaternion && this==(Quaternion)o; }
		public override int GetHashCode() { return x.GetHashCode()^y.GetHashCode()^z.GetHashCode()^w.GetHashCode(); }
		public override string ToString() { return "("+Vector2.F(x)+", "+Vector2.F(y)+", "+Vector2.F(z)+", "+Vector2.F(w)+")"; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r=r; this.g=g; this.b=b; this.a=a; }
		public Color(float r, float g, float b) { this.r=r; this.g=g; this.b=b; a=1; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }

		public static bool operator ==(Color p, Color q) {
			float dr=p.r-q.r, dg=p.g-q.g, db=p.b-q.b, da=p.a-q.a;
			return dr*dr+dg*dg+db*db+da*da<9.99999944E-11f;
		}
		public static bool operator !=(Color p, Color q) { return !(p==q); }
		public override bool Equals(object o) { return o is Color && this==(Color)o; }
		public override int GetHashCode() { return r.GetHashCode()^g.GetHashCode()^b.GetHashCode()^a.GetHashCode(); }
		public override string ToString() {
			CultureInfo c=CultureInfo.InvariantCulture;
			return "RGBA("+r.ToString("F3", c)+", "+g.ToString("F3", c)+", "+b.ToString("F3", c)+", "+a.ToString("F3", c)+")";
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x=x; this.y=y; this.width=width; this.height=height; }
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) { this.center=center; this.size=size; }

		public Vector3 extents { get { return size*0.5f; } }
		public Vector3 min { get { return center-extents; } }
		public Vector3 max { get { return center+extents; } }

	}

	public struct Ray
	{
		Vector3 o, d;

		public Ray(Vector3 origin, Vector3 direction) { o=origin; d=direction.normalized; }

		public Vector3 origin { get { return o; } set { o=value; } }
		public Vector3 direction { get { return d; } set { d=value.normalized; } }
		public Vector3 GetPoint(float distance) { return o+d*distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Vector2 textureCoord;
		public Collider collider;

		/// <summary>
		/// Always gives the collider's transform in this stub, while Unity gives the transform of
		/// the collider's attached rigidbody when it has one.
		/// </summary>
		public Transform transform { get { return collider==null ? null : collider.transform; } }
	}
}
