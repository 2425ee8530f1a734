// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal int serial;
		internal string objName="";

		public string name {
			get {
				Component c=this as Component;
				return c!=null && c.go!=null ? c.go.objName : objName;
			}
			set {
				Component c=this as Component;
				if(c!=null && c.go!=null)
					c.go.objName=value;
				else
					objName=value;
			}
		}

		// A destroyed object equals null and converts to false.
		public static bool operator ==(Object a, Object b) {
			bool aNull=(object)a==null || a.destroyed;
			bool bNull=(object)b==null || b.destroyed;
			if(aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a==b); }
		public static implicit operator bool(Object o) { return o!=null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name+" ("+GetType().FullName+")"; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Instantiate(original, true, position, rotation);
		}
		public static Object Instantiate(Object original) {
			return Engine.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DestroyObject(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target) {
			GameObject go=target as GameObject;
			if((object)go==null && target is Component)
				go=((Component)target).go;
			if((object)go!=null)
				go.keep=true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> listComp=new List<Component>();
		internal Transform tr;
		internal bool activeSelf=true;
		internal bool isAsset;
		internal bool keep;
		internal int activeSince;

		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when a tag that
		/// is not defined is assigned.
		/// </summary>
		public string tag="Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			objName=name;
			tr=new Transform();
			tr.go=this;
			listComp.Add(tr);
			Engine.Register(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		// Unity 3 semantics: the flag of this object alone; SetActiveRecursively sets the whole hierarchy.
		public bool active {
			get { return activeSelf; }
			set { Engine.SetActive(new List<GameObject> { this }, value); }
		}
		public void SetActiveRecursively(bool state) { Engine.SetActive(Hierarchy(), state); }


		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) {
			Component c=(Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Engine.Added(c);
			return c;
		}
		internal void Attach(Component c) {
			c.go=this;
			listComp.Add(c);
		}

		public T GetComponent<T>() {
			foreach(Component c in listComp)
				if(c is T && !c.destroyed)
					return (T)(object)c;
			return default(T);
		}
		public Component GetComponent(Type type) {
			foreach(Component c in listComp)
				if(type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}
		public T GetComponentInChildren<T>() {
			T[] list=GetComponentsInChildren<T>();
			return list.Length>0 ? list[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> list=new List<T>();
			foreach(GameObject g in Hierarchy())
				if(includeInactive || g.activeSelf)
					foreach(Component c in g.listComp)
						if(c is T && !c.destroyed)
							list.Add((T)(object)c);
			return list.ToArray();
		}

		// This object, then its children depth first.
		internal List<GameObject> Hierarchy() {
			List<GameObject> list=new List<GameObject>();
			AddHierarchy(list);
			return list;
		}
		void AddHierarchy(List<GameObject> list) {
			list.Add(this);
			foreach(Transform t in tr.listChild)
				t.go.AddHierarchy(list);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options=SendMessageOptions.RequireReceiver) {
			Engine.Send(new List<GameObject> { this }, methodName, value, options);
		}

		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options=SendMessageOptions.RequireReceiver) {
			List<GameObject> list=new List<GameObject>();
			for(Transform t=tr; t!=null; t=t.par)
				list.Add(t.go);
			Engine.Send(list, methodName, value, options);
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options=SendMessageOptions.RequireReceiver) {
			Engine.Send(Hierarchy(), methodName, value, options);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] list=FindGameObjectsWithTag(tag);
			return list.Length>0 ? list[0] : null;
		}
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> list=new List<GameObject>();
			foreach(GameObject g in Engine.listObject)
				if(g.activeSelf && !g.destroyed && g.tag==tag)
					list.Add(g);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.tr; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public Camera camera { get { return go.camera; } }
		public string tag { get { return go.tag; } set { go.tag=value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options=SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName) { go.SendMessageUpwards(methodName); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { go.SendMessageUpwards(methodName, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options=SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(methodName, value, options); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options=SendMessageOptions.RequireReceiver) { go.BroadcastMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled=true;
		/// <summary>
		/// Setting enabled only stores the flag in this stub, while Unity also calls OnEnable or
		/// OnDisable on the script when the value changes.
		/// </summary>
		public bool enabled { get { return isEnabled; } set { isEnabled=value; } }
	}

	// Awake, Start, FixedUpdate, Update, OnDestroy, OnTriggerEnter and OnApplicationPause are found by name
	// at any access level and called by Engine.
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal int addedFrame;
	}
}
