// Stand-in for the engine's built-in components and assets: Renderer, Material, Collider, BoxCollider, Physics,
// Camera, GUITexture, AudioSource, AudioClip, Texture, TextAsset and Resources.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		internal Dictionary<string, float> listFloat=new Dictionary<string, float>();
		internal Dictionary<string, Vector4> listVector=new Dictionary<string, Vector4>();
		internal Dictionary<string, Vector2> listOffset=new Dictionary<string, Vector2>();

		public Material() { }
		public Material(Material source) {
			name=source.name;
			listFloat=new Dictionary<string, float>(source.listFloat);
			listVector=new Dictionary<string, Vector4>(source.listVector);
			listOffset=new Dictionary<string, Vector2>(source.listOffset);
		}

		public void SetFloat(string propertyName, float value) { listFloat[propertyName]=value; }
		public void SetVector(string propertyName, Vector4 value) { listVector[propertyName]=value; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { listOffset[propertyName]=offset; }
	}

	public class Renderer : Component
	{
		public bool enabled=true;
		Material shared=new Material();
		Material own;

		public Material sharedMaterial { get { return shared; } set { shared=value; own=null; } }

		// The first read makes this renderer its own copy of the shared material.
		public Material material {
			get {
				if(own==null) {
					own=new Material(shared);
					shared=own;
				}
				return own;
			}
			set { shared=value; own=value; }
		}
	}

	public class Collider : Component
	{
		public bool enabled=true;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo=new RaycastHit();
			float t;
			if(!Physics.Hit(this, ray, distance, out t))
				return false;
			Bounds b=bounds;
			hitInfo.point=ray.GetPoint(t);
			hitInfo.distance=t;
			hitInfo.collider=this;
			// Unity fills textureCoord only for a MeshCollider and gives zero for a box. Here
			// every hit gets the hit point's fraction of the way across the bounds on x and y. For
			// example, a hit at x 30 in bounds from 0 to 120 gives u 0.25.
			hitInfo.textureCoord=new Vector2(b.size.x==0 ? 0 : (hitInfo.point.x-b.min.x)/b.size.x, b.size.y==0 ? 0 : (hitInfo.point.y-b.min.y)/b.size.y);
			return true;
		}
	}

	// A box centred on its object (plus center), turned and scaled with it.
	public class BoxCollider : Collider
	{
		public Vector3 size=Vector3.one;
		public Vector3 center=Vector3.zero;

		public override Bounds bounds {
			get {
				Vector3 min=new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max=-min;
				for(int i=0;i<8;++i) {
					Vector3 corner=center+new Vector3((i&1)==0 ? -size.x/2 : size.x/2, (i&2)==0 ? -size.y/2 : size.y/2, (i&4)==0 ? -size.z/2 : size.z/2);
					Vector3 p=transform.TransformPoint(corner);
					min=new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
					max=new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
				}
				return new Bounds((min+max)*0.5f, max-min);
			}
		}
	}

	// The game is flat: a ray in the screen plane meets the boxes' x,y extents; a ray into the screen meets
	// the box at the depth of its centre.
	public static class Physics
	{
		internal static bool Hit(Collider c, Ray ray, float distance, out float t) {
			Bounds b=c.bounds;
			Vector3 o=ray.origin, d=ray.direction;
			t=0;
			if(Math.Abs(d.z)>1E-06f) {
				t=(b.center.z-o.z)/d.z;
				Vector3 p=ray.GetPoint(t);
				return t>=0 && t<=distance && p.x>=b.min.x && p.x<=b.max.x && p.y>=b.min.y && p.y<=b.max.y;
			}
			float tMin=float.MinValue, tMax=float.MaxValue;
			if(!Slab(o.x, d.x, b.min.x, b.max.x, ref tMin, ref tMax) || !Slab(o.y, d.y, b.min.y, b.max.y, ref tMin, ref tMax))
				return false;
			// A ray that starts inside the box does not hit it.
			if(tMin<0 || tMin>tMax || tMin>distance)
				return false;
			t=tMin;
			return true;
		}

		static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax) {
			if(Math.Abs(d)<1E-06f)
				return o>=min && o<=max;
			float t1=(min-o)/d, t2=(max-o)/d;
			if(t1>t2) {
				float s=t1; t1=t2; t2=s;
			}
			tMin=Math.Max(tMin, t1);
			tMax=Math.Min(tMax, t2);
			return true;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo=new RaycastHit();
			bool found=false;
			foreach(Collider c in Engine.ActiveColliders()) {
				RaycastHit hit;
				if((layerMask & (1<<c.go.layer))!=0 && c.Raycast(ray, out hit, distance) && (!found || hit.distance<hitInfo.distance)) {
					hitInfo=hit;
					found=true;
				}
			}
			return found;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, -5); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, -5); }
	}

	// The tk2d camera maps a screen pixel to a world unit.
	public class Camera : Behaviour
	{
		public Color backgroundColor=Color.black;

		public static Camera main {
			get {
				foreach(GameObject g in Engine.listObject)
					if(g.activeSelf && !g.destroyed && g.tag=="MainCamera") {
						Camera c=g.GetComponent<Camera>();
						if(c!=null && c.enabled)
							return c;
					}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3(position.x, position.y, transform.position.z+position.z); }
		/// <summary>
		/// The ray always starts at z -10 and points along +z, whatever the camera's position,
		/// unlike Unity, where it starts at the camera's near plane.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -10), Vector3.forward); }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color=new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class AudioClip : Object
	{
		public AudioClip() { }
		public AudioClip(string name) { this.name=name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume=1;

		/// <summary>
		/// Plays nothing and only logs the clip's name; Stop and Pause below do nothing, unlike
		/// Unity.
		/// </summary>
		public void Play() {
			Engine.Print("[music] "+(clip==null ? "" : clip.name));
		}
		public void Stop() { }
		public void Pause() { }
		public void PlayOneShot(AudioClip clip) { Engine.Print("[sound] "+(clip==null ? "" : clip.name)); }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) {
			this.width=width;
			this.height=height;
		}
	}

	public class TextAsset : Object
	{
		string content;

		public TextAsset(string text) { content=text; }
		public string text { get { return content; } }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.LoadAsset(path); }
		public static Object Load(string path, Type systemTypeInstance) {
			Object o=Engine.LoadAsset(path);
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
		/// <summary>
		/// Frees nothing and returns an operation already marked done, unlike Unity, which unloads
		/// assets that nothing references.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() {
			AsyncOperation op=new AsyncOperation();
			op.done=true;
			return op;
		}
	}
}
