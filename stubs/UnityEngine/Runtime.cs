// Stand-in for the Unity engine (not rebuilt here): the player loop behind the scripts — messages,
// coroutines, Invoke, Destroy, Instantiate's copy and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		/// <summary>
		/// Keeps the scene's objects, coroutines, pending Invokes, delayed Destroys and scenes in
		/// static lists and moves them on one frame at a time. RunFrame starts behaviours that have
		/// become live, repeating until none are new. It then sends FixedUpdate and Update, resumes
		/// due coroutines, fires due invokes, sends LateUpdate, destroys what is due and ends with
		/// any requested scene load. Clone copies objects first and fields second, so the map from
		/// originals to copies is complete before references are redirected into the copy.
		/// </summary>
		const double Epsilon = 1e-6;
		static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		static List<(Object obj, double due)> destroys = new List<(Object, double)>();
		static List<(string name, Action build)> scenes = new List<(string, Action)>();
		static string pendingLoad;
		static bool building, unloading;
		internal static int frame;
		internal static double now;
		internal static string levelName = "";
		internal static int levelIndex = -1;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> SceneObjects()
		{
			return objects.Where(o => !o.destroyed && !o.isPrefab).ToArray();
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			methods[(type, name)] = found;
			return found;
		}

		// Calls a message by name, private ones too; like Unity, an exception is logged and play goes on.
		internal static void Send(Component c, string message, object arg)
		{
			MethodInfo m = FindMethod(c.GetType(), message);
			if (m == null) return;
			try
			{
				object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		static IEnumerable<GameObject> Hierarchy(GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform)
				foreach (GameObject g in Hierarchy(t.gameObject)) yield return g;
		}

		// Awake and OnEnable for components that have not woken, once their object is active in the
		// scene; with enableAwoken, OnEnable also for those already awake (a reactivated object).
		internal static void Wake(GameObject root, bool enableAwoken)
		{
			if (building || root.isPrefab || root.destroyed) return;
			foreach (GameObject go in Hierarchy(root).ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c.destroyed) continue;
					bool enabledBehaviour = c is Behaviour b && b.enabledFlag;
					if (!c.awoken)
					{
						c.awoken = true;
						Send(c, "Awake", null);
						if (enabledBehaviour) Send(c, "OnEnable", null);
					}
					else if (enableAwoken && enabledBehaviour) Send(c, "OnEnable", null);
				}
			}
		}

		// OnDisable and no more coroutines for what was active below root, root included.
		internal static void Deactivated(GameObject root)
		{
			foreach (GameObject go in Hierarchy(root).ToArray())
			{
				bool wasActive = true;
				for (Transform t = go.transform; t != root.transform; t = t.parent) wasActive &= t.gameObject.active;
				if (!wasActive) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c is Behaviour b && b.awoken && b.enabledFlag) Send(c, "OnDisable", null);
					coroutines.RemoveAll(r => r.owner == c);
				}
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = name };
			if (Advance(co)) coroutines.Add(co);
			return co;
		}

		// Runs a coroutine to its next yield and notes when it resumes; false once it has ended.
		static bool Advance(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return false;
			}
			co.resumeFrame = frame + 1;
			// Only WaitForSeconds delays by time here; any other yielded value, a started
			// Coroutine included, resumes on the next frame, whereas Unity waits for a yielded
			// coroutine to finish.
			co.resumeTime = co.routine.Current is WaitForSeconds w ? now + w.seconds : now;
			return true;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			coroutines.RemoveAll(c => c.owner == owner && (name == null || c.methodName == name));
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time) { invokes.Add((owner, method, now + time)); }

		static List<Behaviour> Live()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Behaviour b && b.enabledFlag && b.awoken) list.Add(b);
			return list;
		}

		static void Phase(List<Behaviour> live, string message)
		{
			foreach (Behaviour b in live)
				if (b.started && !b.destroyed && b.enabledFlag && b.go.activeInHierarchy) Send(b, message, null);
		}

		static void RunFrame()
		{
			List<Behaviour> live = Live();
			for (List<Behaviour> fresh = live.FindAll(b => !b.started); fresh.Count > 0; fresh = live.FindAll(b => !b.started))
			{
				foreach (Behaviour b in fresh)
				{
					b.started = true;
					if (!b.destroyed) Send(b, "Start", null);
				}
				live = Live();
			}
			// FixedUpdate is sent exactly once per frame, just before Update, whereas Unity sends
			// it as many times as its fixed timestep fits into the elapsed time, possibly none.
			Phase(live, "FixedUpdate");
			Phase(live, "Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!coroutines.Contains(co)) continue;
				if (co.owner.destroyed) { coroutines.Remove(co); continue; }
				if (co.resumeFrame > frame || co.resumeTime > now + Epsilon) continue;
				if (!Advance(co)) coroutines.Remove(co);
			}
			foreach (var inv in invokes.Where(i => i.due <= now + Epsilon).ToArray())
			{
				invokes.Remove(inv);
				if (!inv.owner.destroyed) Send(inv.owner, inv.method, null);
			}
			Phase(live, "LateUpdate");
			for (var due = destroys.Where(d => d.due <= now + Epsilon).ToArray(); due.Length > 0; due = destroys.Where(d => d.due <= now + Epsilon).ToArray())
				foreach (var d in due)
				{
					destroys.Remove(d);
					DestroyNow(d.obj);
				}
			objects.RemoveAll(o => o.destroyed);
			if (pendingLoad != null) LoadNow();
		}

		internal static void DestroyLater(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null)) destroys.Add((obj, now + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			// Destroying a Transform is silently ignored here, whereas Unity logs an error and
			// keeps it.
			if (obj is Transform) return;
			if (obj is Component c)
			{
				if (c is Behaviour b && b.awoken)
				{
					if (b.enabledFlag && c.go.activeInHierarchy) Send(b, "OnDisable", null);
					Send(b, "OnDestroy", null);
				}
				Dispose(c);
				c.go.components.Remove(c);
				return;
			}
			if (!(obj is GameObject go))
			{
				obj.destroyed = true;
				return;
			}
			GameObject[] all = Hierarchy(go).ToArray();
			foreach (GameObject g in all)
				foreach (Component comp in g.components.ToArray())
					if (comp is Behaviour b && b.awoken && !b.destroyed)
					{
						if (b.enabledFlag && g.activeInHierarchy) Send(b, "OnDisable", null);
						Send(b, "OnDestroy", null);
					}
			foreach (GameObject g in all)
			{
				foreach (Component comp in g.components) Dispose(comp);
				g.destroyed = true;
			}
			if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
		}

		static void Dispose(Component c)
		{
			c.destroyed = true;
			coroutines.RemoveAll(r => r.owner == c);
			invokes.RemoveAll(i => i.owner == c);
		}

		internal static void RequestLoad(string name)
		{
			if (unloading) return;
			if (!scenes.Any(s => s.name == name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
			pendingLoad = name;
		}
		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= scenes.Count) { Debug.LogError("Scene " + index + " couldn't be loaded"); return; }
			RequestLoad(scenes[index].name);
		}
		internal static string SceneName(int index) { return scenes[index].name; }

		// Every scene object not kept by DontDestroyOnLoad goes, then the host builds the new scene
		// and its objects wake together, as Unity's scene load does.
		static void LoadNow()
		{
			string name = pendingLoad;
			pendingLoad = null;
			unloading = true;
			for (GameObject[] doomed = Roots(); doomed.Length > 0; doomed = Roots())
				foreach (GameObject go in doomed) DestroyNow(go);
			objects.RemoveAll(o => o.destroyed);
			unloading = false;
			levelIndex = scenes.FindIndex(s => s.name == name);
			levelName = name;
			building = true;
			try { scenes[levelIndex].build(); }
			finally { building = false; }
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null) Wake(go, false);
		}

		static GameObject[] Roots()
		{
			return objects.Where(o => !o.destroyed && !o.isPrefab && !o.persistent && o.transform.parent == null).ToArray();
		}

		// Instantiate: copies the whole hierarchy; fields that point into it point at the copy.
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation, bool placed)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			// Keys are engine objects, whose Equals is by reference.
			var map = new Dictionary<object, object>();
			var pairs = new List<(Component from, Component to)>();
			GameObject copy = CopyObject(source, null, map, pairs);
			foreach (var (from, to) in pairs)
			{
				CopyFields(from, to, map, 0);
				if (from is Behaviour fb) ((Behaviour)to).enabledFlag = fb.enabledFlag;
			}
			copy.name = source.name + "(Clone)";
			copy.transform.lp = placed ? position.Value : source.transform.position;
			copy.transform.lr = placed ? rotation : source.transform.rotation;
			Wake(copy, false);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.lp = src.transform.lp;
			g.transform.lr = src.transform.lr;
			g.transform.ls = src.transform.ls;
			if (parent != null)
			{
				g.transform.parentT = parent;
				parent.children.Add(g.transform);
			}
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in src.transform)
				CopyObject(child.gameObject, g.transform, map, pairs);
			return g;
		}

		static readonly object Skip = new object();
		static readonly Type[] EngineBases = { typeof(MonoBehaviour), typeof(Behaviour), typeof(Component), typeof(Object), typeof(object) };

		// Like Unity's serializer for the game's scripts: public or [SerializeField] fields only.
		// The stand-in's own types keep all their state.
		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (Type t = src.GetType(); !EngineBases.Contains(t); t = t.BaseType)
			{
				bool own = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!own && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					object v = CopyValue(f.GetValue(src), map, own, depth);
					if (v != Skip) f.SetValue(dst, v);
				}
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map, bool own, int depth)
		{
			// A null field stays null in the copy, whereas Unity's serializer gives a null field
			// of a serializable class or array type a new empty instance.
			if (v == null) return null;
			if (v is Object uo) return map.TryGetValue(uo, out object m) ? m : uo;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (depth > 10) return Skip;
			if (v is Array a && a.Rank == 1)
			{
				Array c = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = CopyValue(a.GetValue(i), map, own, depth + 1);
					c.SetValue(e == Skip ? null : e, i);
				}
				return c;
			}
			if (v is IList list && t.IsGenericType)
			{
				IList c = (IList)Activator.CreateInstance(t);
				foreach (object e in list)
				{
					object ce = CopyValue(e, map, own, depth + 1);
					c.Add(ce == Skip ? e : ce);
				}
				return c;
			}
			if (v is IDictionary dict && own)
			{
				IDictionary c = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in dict) c[e.Key] = e.Value;
				return c;
			}
			if (!(v is Delegate) && !(v is IEnumerable) && (t.Attributes & TypeAttributes.Serializable) != 0)
			{
				object c = Activator.CreateInstance(t, true);
				CopyFields(v, c, map, depth + 1);
				return c;
			}
			return own ? v : Skip;
		}
	}
}
