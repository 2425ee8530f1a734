// Stand-in for the engine's runtime: the frame loop, script lifecycle, copies, destroys, triggers, scenes,
// assets and printing. Tests and the player drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<string> Lines=new List<string>();
		public static int Errors;
		public static bool QuitAsked;
		public static int ScreenWidth=640, ScreenHeight=960;
		public static bool MouseDown;
		public static Vector3 MousePosition;

		internal const float Dt=0.02f;
		internal static int Frame;
		internal static bool escapeDown, escapeNext;
		internal static List<GameObject> listObject=new List<GameObject>();	// scene objects, in creation order
		internal static List<string> listSceneName=new List<string>();
		internal static int loadedLevel=-1;

		static List<Action> listSceneBuild=new List<Action>();
		static Dictionary<string, Func<GameObject>> listPrefabBuild=new Dictionary<string, Func<GameObject>>();
		static Dictionary<string, Object> listAsset=new Dictionary<string, Object>();
		static int pendingLoad=-1;
		static List<KeyValuePair<AsyncOperation, int>> listAsync=new List<KeyValuePair<AsyncOperation, int>>();
		static List<int> listAsyncScene=new List<int>();
		static int assetDepth, deferDepth;
		static List<GameObject> listDeferred=new List<GameObject>();
		static List<Object> listDestroy=new List<Object>();
		static HashSet<long> listContact=new HashSet<long>();
		static int serialNext;
		static Dictionary<KeyValuePair<Type, string>, MethodInfo> listMethod=new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		public static void Print(string line) {
			Console.WriteLine(line);
			Lines.Add(line);
		}

		public static void RegisterScene(string name, Action build) {
			listSceneName.Add(name);
			listSceneBuild.Add(build);
		}

		public static void RegisterPrefab(string path, Func<GameObject> build) { listPrefabBuild[path]=build; }

		public static void Reset() {
			foreach(GameObject g in listObject) {
				g.destroyed=true;
				foreach(Component c in g.listComp)
					c.destroyed=true;
			}
			listObject.Clear();
			listSceneName.Clear();
			listSceneBuild.Clear();
			listPrefabBuild.Clear();
			listAsset.Clear();
			Lines.Clear();
			Errors=0;
			QuitAsked=false;
			Frame=0;
			MouseDown=false;
			MousePosition=Vector3.zero;
			escapeDown=escapeNext=false;
			loadedLevel=-1;
			pendingLoad=-1;
			listAsync.Clear();
			assetDepth=deferDepth=0;
			listDeferred.Clear();
			listDestroy.Clear();
			listContact.Clear();
			PlayerPrefs.Forget();
			Random.rnd=new System.Random(0);
		}

		// One frame: Start where due, FixedUpdate, trigger check, Update, destroys, then a scene load asked for.
		public static void Step() {
			Frame++;
			escapeDown=escapeNext;
			escapeNext=false;
			GameObject[] snap=listObject.ToArray();
			foreach(MonoBehaviour m in Scripts(snap))
				if(Live(m) && !m.started) {
					m.started=true;
					Call(m, "Start", null);
				}
			// FixedUpdate runs exactly once per Step, unlike Unity, where the number of fixed
			// steps in a frame varies with the time elapsed.
			foreach(MonoBehaviour m in Scripts(snap))
				if(Live(m) && m.started)
					Call(m, "FixedUpdate", null);
			Triggers();
			// No LateUpdate follows Update here, though Unity calls it every frame after Update.
			foreach(MonoBehaviour m in Scripts(snap))
				if(Live(m) && m.started)
					Call(m, "Update", null);
			FlushDestroy();
			for(int i=listAsync.Count-1;i>=0;--i)
				if(Frame>=listAsync[i].Value) {
					listAsync[i].Key.done=true;
					pendingLoad=listAsyncScene[i];
					listAsync.RemoveAt(i);
					listAsyncScene.RemoveAt(i);
				}
			LoadPending();
			escapeDown=false;
		}

		public static void Run(float seconds) {
			int n=(int)Math.Round(seconds/Dt);
			for(int i=0;i<n && !QuitAsked;++i)
				Step();
		}

		public static void PressEscape() { escapeNext=true; }

		public static void ApplicationPause(bool paused) {
			foreach(MonoBehaviour m in Scripts(listObject.ToArray()))
				if(m.go.activeSelf && !m.destroyed && !m.go.destroyed)
					Call(m, "OnApplicationPause", new object[] { paused });
		}

		public static GameObject FindActive(string name) {
			for(int i=listObject.Count-1;i>=0;--i) {
				GameObject g=listObject[i];
				if(g.activeSelf && !g.destroyed && g.objName==name)
					return g;
			}
			return null;
		}

		// ---- lifecycle

		static IEnumerable<MonoBehaviour> Scripts(GameObject[] list) {
			foreach(GameObject g in list)
				foreach(Component c in g.listComp.ToArray())
					if(c is MonoBehaviour)
						yield return (MonoBehaviour)c;
		}

		// Made or activated in an earlier frame, active, enabled, awake.
		static bool Live(MonoBehaviour m) {
			GameObject g=m.go;
			return !m.destroyed && !g.destroyed && g.activeSelf && m.isEnabled && m.awoken && g.activeSince<Frame && m.addedFrame<Frame;
		}

		internal static void Register(GameObject g) {
			g.serial=++serialNext;
			if(assetDepth>0) {
				g.isAsset=true;
				return;
			}
			g.activeSince=Frame;
			listObject.Add(g);
			if(deferDepth>0)
				listDeferred.Add(g);
		}

		internal static void Added(Component c) {
			c.serial=++serialNext;
			MonoBehaviour m=c as MonoBehaviour;
			if(m==null)
				return;
			m.addedFrame=Frame;
			if(!c.go.isAsset && deferDepth==0 && c.go.activeSelf)
				Awake(m);
		}

		static void Awake(MonoBehaviour m) {
			if(m.awoken || m.destroyed)
				return;
			m.awoken=true;
			Call(m, "Awake", null);
		}

		static void AwakeObject(GameObject g) {
			if(!g.activeSelf || g.destroyed || g.isAsset)
				return;
			foreach(Component c in g.listComp.ToArray())
				if(c is MonoBehaviour)
					Awake((MonoBehaviour)c);
		}

		// Objects made while build runs get their Awake once it returns, in creation order.
		static void Deferred(Action build) {
			deferDepth++;
			try {
				build();
			} finally {
				deferDepth--;
			}
			if(deferDepth==0) {
				List<GameObject> list=listDeferred;
				listDeferred=new List<GameObject>();
				foreach(GameObject g in list)
					AwakeObject(g);
			}
		}

		internal static void SetActive(List<GameObject> list, bool state) {
			List<GameObject> listOn=new List<GameObject>();
			foreach(GameObject g in list)
				if(g.activeSelf!=state) {
					g.activeSelf=state;
					if(state) {
						g.activeSince=Frame;
						listOn.Add(g);
					}
				}
			if(deferDepth==0)
				foreach(GameObject g in listOn)
					AwakeObject(g);
		}

		// Calls the named method of any access on the script, with args when it takes one; false when none.
		static bool Call(MonoBehaviour m, string method, object[] args) {
			MethodInfo mi=FindMethod(m.GetType(), method);
			if(mi==null)
				return false;
			try {
				int n=mi.GetParameters().Length;
				mi.Invoke(m, n==0 ? null : (args ?? new object[n]));
			} catch(TargetInvocationException e) {
				ReportError(e, m.GetType().Name+"."+method);
			} catch(ArgumentException e) {
				ReportError(e, m.GetType().Name+"."+method);
			}
			return true;
		}

		static MethodInfo FindMethod(Type type, string name) {
			KeyValuePair<Type, string> key=new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if(listMethod.TryGetValue(key, out found))
				return found;
			for(Type t=type; found==null && t!=null && t!=typeof(MonoBehaviour); t=t.BaseType)
				foreach(MethodInfo mi in t.GetMethods(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly))
					if(mi.Name==name && mi.GetParameters().Length<=1 && (found==null || mi.GetParameters().Length>found.GetParameters().Length))
						found=mi;
			listMethod[key]=found;
			return found;
		}

		public static void ReportError(Exception e, string where) {
			while(e is TargetInvocationException && e.InnerException!=null)
				e=e.InnerException;
			Errors++;
			string at=e.StackTrace==null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Print("[error] "+where+": "+e.GetType().Name+": "+e.Message+" "+at);
		}

		internal static void Send(List<GameObject> list, string method, object value, SendMessageOptions options) {
			bool received=false;
			foreach(GameObject g in list) {
				if(!g.activeSelf || g.destroyed)
					continue;
				foreach(Component c in g.listComp.ToArray())
					if(c is MonoBehaviour && !c.destroyed && Call((MonoBehaviour)c, method, new object[] { value }))
						received=true;
			}
			if(!received && options==SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage "+method+" has no receiver!");
		}

		// ---- copies

		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation) {
			if(original==null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src=original as GameObject;
			if((object)src==null)
				src=((Component)original).go;
			Dictionary<object, object> map=new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> listSrc=src.Hierarchy();
			Deferred(() => {
				foreach(GameObject g in listSrc) {
					GameObject copy=new GameObject(g.objName);
					copy.tag=g.tag;
					copy.layer=g.layer;
					copy.activeSelf=g.activeSelf;
					map[g]=copy;
					map[g.tr]=copy.tr;
					copy.tr.lp=g.tr.lp;
					copy.tr.lr=g.tr.lr;
					copy.tr.ls=g.tr.ls;
					if(g!=src) {
						copy.tr.par=(Transform)map[g.tr.par];
						copy.tr.par.listChild.Add(copy.tr);
					}
					foreach(Component c in g.listComp)
						if(!(c is Transform) && !c.destroyed) {
							Component cc=(Component)Activator.CreateInstance(c.GetType(), true);
							copy.Attach(cc);
							Added(cc);
							map[c]=cc;
						}
				}
				GameObject root=(GameObject)map[src];
				root.objName=src.objName+"(Clone)";
				root.tr.lp=place ? position : src.tr.position;
				root.tr.lr=place ? rotation : src.tr.rotation;
				foreach(GameObject g in listSrc)
					foreach(Component c in g.listComp)
						if(!(c is Transform) && !c.destroyed) {
							Component cc=(Component)map[c];
							if(c is Behaviour)
								((Behaviour)cc).isEnabled=((Behaviour)c).isEnabled;
							// Unlike Unity, which copies only serialized fields, private and
							// non-serialized fields are copied too, so a clone's private state
							// starts as the original's.
							CopyFields(c, cc, map);
						}
			});
			return (Object)map[original];
		}

		static bool IsEngineBase(Type t) {
			return t==typeof(object) || t==typeof(Object) || t==typeof(Component) || t==typeof(Behaviour) || t==typeof(MonoBehaviour);
		}

		// Every field but events; references into the copied hierarchy point at the copies.
		static void CopyFields(object src, object dst, Dictionary<object, object> map) {
			for(Type t=src.GetType(); !IsEngineBase(t); t=t.BaseType)
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly))
					if(!typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map) {
			if(v==null)
				return null;
			object done;
			if(map.TryGetValue(v, out done))
				return done;
			if(v is Object || v is string || v is Delegate)
				return v;
			Type t=v.GetType();
			if(t.IsValueType)
				return v;
			if(t.IsArray) {
				Array a=(Array)v;
				Array na=Array.CreateInstance(t.GetElementType(), a.Length);
				for(int i=0;i<a.Length;++i)
					na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			if(t.IsGenericType && t.GetGenericTypeDefinition()==typeof(List<>)) {
				IList nl=(IList)Activator.CreateInstance(t);
				foreach(object o in (IList)v)
					nl.Add(CopyValue(o, map));
				return nl;
			}
			if(t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly==typeof(Engine).Assembly) {
				object n=t.GetConstructor(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic, null, Type.EmptyTypes, null)!=null
					? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				map[v]=n;
				for(Type b=t; b!=typeof(object); b=b.BaseType)
					foreach(FieldInfo f in b.GetFields(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly))
						if(!typeof(Delegate).IsAssignableFrom(f.FieldType))
							f.SetValue(n, CopyValue(f.GetValue(v), map));
				return n;
			}
			// Any other reference, such as a Dictionary or a class not marked Serializable, is
			// shared by the clone and the original, unlike Unity, which carries no such value into
			// a clone.
			return v;
		}

		// ---- destroys

		internal static void Destroy(Object o) {
			if(o!=null && !listDestroy.Contains(o))
				listDestroy.Add(o);
		}

		static void FlushDestroy() {
			while(listDestroy.Count>0) {
				Object[] list=listDestroy.ToArray();
				listDestroy.Clear();
				foreach(Object o in list) {
					if(o is GameObject)
						DestroyNow((GameObject)o);
					else if(o is Component && !(o is Transform) && !o.destroyed) {
						Component c=(Component)o;
						if(c is MonoBehaviour && ((MonoBehaviour)c).awoken)
							Call((MonoBehaviour)c, "OnDestroy", null);
						c.destroyed=true;
						c.go.listComp.Remove(c);
					}
				}
			}
			listObject.RemoveAll(g => g.destroyed);
		}

		// The object with its children: OnDestroy to their awake scripts, then gone.
		static void DestroyNow(GameObject root) {
			if(root.destroyed)
				return;
			List<GameObject> list=root.Hierarchy();
			foreach(MonoBehaviour m in Scripts(list.ToArray()))
				if(m.awoken && !m.destroyed)
					Call(m, "OnDestroy", null);
			foreach(GameObject g in list) {
				g.destroyed=true;
				foreach(Component c in g.listComp)
					c.destroyed=true;
			}
			if(root.tr.par!=null)
				root.tr.par.listChild.Remove(root.tr);
		}

		// ---- triggers and colliders

		internal static List<Collider> ActiveColliders() {
			List<Collider> list=new List<Collider>();
			foreach(GameObject g in listObject)
				if(g.activeSelf && !g.destroyed)
					foreach(Component c in g.listComp)
						if(c is Collider && ((Collider)c).enabled && !c.destroyed)
							list.Add((Collider)c);
			return list;
		}

		static Transform Root(Transform t) {
			while(t.par!=null)
				t=t.par;
			return t;
		}

		// Boxes meet on x and y (the game is flat); OnTriggerEnter goes both ways when they start to meet.
		static void Triggers() {
			// Unlike Unity, no collider needs isTrigger or a Rigidbody. Any two enabled colliders
			// under different roots that overlap on x and y get OnTriggerEnter, and there is no
			// OnTriggerStay or OnTriggerExit.
			List<Collider> list=ActiveColliders();
			Bounds[] listBounds=new Bounds[list.Count];
			for(int i=0;i<list.Count;++i)
				listBounds[i]=list[i].bounds;
			HashSet<long> now=new HashSet<long>();
			List<Collider> listEnter=new List<Collider>();
			for(int i=0;i<list.Count;++i)
				for(int j=i+1;j<list.Count;++j) {
					Bounds a=listBounds[i], b=listBounds[j];
					if(a.min.x<b.max.x && b.min.x<a.max.x && a.min.y<b.max.y && b.min.y<a.max.y
						&& Root(list[i].transform)!=Root(list[j].transform)) {
						long key=((long)list[i].serial<<32)|(uint)list[j].serial;
						now.Add(key);
						if(!listContact.Contains(key)) {
							listEnter.Add(list[i]);
							listEnter.Add(list[j]);
						}
					}
				}
			listContact=now;
			for(int i=0;i<listEnter.Count;i+=2) {
				SendTrigger(listEnter[i], listEnter[i+1]);
				SendTrigger(listEnter[i+1], listEnter[i]);
			}
		}

		static void SendTrigger(Collider self, Collider other) {
			GameObject g=self.go;
			if(!g.activeSelf || g.destroyed)
				return;
			foreach(Component c in g.listComp.ToArray())
				if(c is MonoBehaviour && !c.destroyed)
					Call((MonoBehaviour)c, "OnTriggerEnter", new object[] { other });
		}

		// ---- scenes

		internal static int SceneIndex(string name) { return listSceneName.IndexOf(name); }

		internal static void AskLoad(int index) {
			if(index<0 || index>=listSceneBuild.Count) {
				Debug.LogError("Level "+index+" couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLoad=index;
		}

		internal static AsyncOperation AskLoadAsync(int index) {
			AsyncOperation op=new AsyncOperation();
			if(index<0 || index>=listSceneBuild.Count)
				Debug.LogError("Level "+index+" couldn't be loaded because it has not been added to the build settings.");
			else {
				// The operation finishes 2/Dt = 100 frames after the call, whatever the scene,
				// which is two seconds of Run. Unity finishes as soon as the load is done.
				listAsync.Add(new KeyValuePair<AsyncOperation, int>(op, Frame+(int)Math.Round(2/Dt)));
				listAsyncScene.Add(index);
			}
			return op;
		}

		// Every object not kept goes, then the scene's objects are made and awoken.
		internal static void LoadPending() {
			if(pendingLoad<0)
				return;
			int index=pendingLoad;
			pendingLoad=-1;
			foreach(GameObject g in listObject.ToArray())
				if(!Kept(g.tr))
					DestroyNow(g);
			listObject.RemoveAll(g => g.destroyed);
			loadedLevel=index;
			Print("[scene] "+listSceneName[index]);
			try {
				Deferred(listSceneBuild[index]);
			} catch(Exception e) {
				ReportError(e, "scene "+listSceneName[index]);
			}
			FlushDestroy();
		}

		static bool Kept(Transform t) {
			for(; t!=null; t=t.par)
				if(t.go.keep)
					return true;
			return false;
		}

		// ---- assets

		static string ResourcesDir { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		internal static Object LoadAsset(string path) {
			Object found;
			if(listAsset.TryGetValue(path, out found))
				return found;
			string dir=Path.Combine(ResourcesDir, Path.GetDirectoryName(path) ?? "");
			if(Directory.Exists(dir))
				foreach(string file in Directory.GetFiles(dir))
					if(Path.GetFileNameWithoutExtension(file)==Path.GetFileName(path)) {
						// Any file in Resources whose name without its extension matches becomes a
						// TextAsset of its text, whatever its type, unlike Unity, which loads
						// images, sounds and prefabs as their own asset types.
						found=new TextAsset(File.ReadAllText(file));
						found.name=Path.GetFileName(path);
					}
			Func<GameObject> build;
			if(found==null && listPrefabBuild.TryGetValue(path, out build)) {
				assetDepth++;
				try {
					found=build();
				} catch(Exception e) {
					ReportError(e, "prefab "+path);
				} finally {
					assetDepth--;
				}
			}
			if(found!=null)
				listAsset[path]=found;
			return found;
		}
	}
}
