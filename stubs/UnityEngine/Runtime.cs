// Stand-in for Unity's player loop: the scene's objects, their messages (Awake, OnEnable, Start,
// FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), Invoke, coroutines, Destroy,
// Instantiate's copy, and scene loading by the builders that the host registers. Frames run in
// real time; each fixed step moves every Rigidbody by its velocity, with no collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Runtime
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(MonoBehaviour mb, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(MonoBehaviour mb, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool building;
		static float fixedTime;
		static string pendingScene;
		static int pendingFrames;
		static AsyncOperation pendingOp;

		/// <summary>Raised after a scene is built, with its name.</summary>
		public static event Action<string> SceneLoaded;

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static List<GameObject> Objects() { return new List<GameObject>(objects); }
		/// <summary>Every object of the running scene, active or not, for the host's eyes.</summary>
		public static GameObject[] SceneObjects() { return objects.ToArray(); }

		// ---------- the messages ----------

		static MethodInfo Find(Type type, string name, int args)
		{
			var key = (type, name, args);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
			return methods[key] = found;
		}

		/// <summary>Calls a method by name; an exception is logged and the frame goes on, as in Unity.</summary>
		internal static void Call(MonoBehaviour mb, string name, object value = null, bool withValue = false)
		{
			MethodInfo m = withValue ? Find(mb.GetType(), name, 1) : null;
			object[] args = null;
			if (m != null)
			{
				Type p = m.GetParameters()[0].ParameterType;
				object v = value;
				if (v == null) v = p.IsValueType ? Activator.CreateInstance(p) : null;
				else if (!p.IsInstanceOfType(v)) v = Convert.ChangeType(v, p, CultureInfo.InvariantCulture);
				args = new[] { v };
			}
			else m = Find(mb.GetType(), name, 0);
			if (m == null) return;
			try { m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		static void Wake(GameObject go)
		{
			if (building || go.prefab || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) WakeOne(mb);
			foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
		}

		static void WakeOne(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && !mb.live && mb.gameObject.activeInHierarchy && !mb.destroyed) { mb.live = true; Call(mb, "OnEnable"); }
		}

		static void Sleep(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Sleep(child.gameObject);
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (building || go.prefab) return;
			if (active) Wake(go); else Sleep(go);
		}

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb && !building && !c.gameObject.prefab && c.gameObject.activeInHierarchy) WakeOne(mb);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !mb.awoken || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) WakeOne(mb);
			else if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
		}

		static void Broadcast(string message)
		{
			foreach (GameObject go in Objects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.live && mb.started && !mb.destroyed) Call(mb, message);
			}
		}

		static void RunStarts()
		{
			for (bool found = true; found;)
			{
				found = false;
				foreach (GameObject go in Objects())
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb && mb.live && !mb.started && !mb.destroyed)
						{
							mb.started = found = true;
							Call(mb, "Start");
						}
			}
		}

		// ---------- Invoke, coroutines, Destroy ----------

		internal static void AddInvoke(MonoBehaviour mb, string method, float time) { invokes.Add((mb, method, Time.time + time)); }

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			// The first step runs at once even when the object is inactive. Unity refuses to start
			// a coroutine on an inactive object and logs an error.
			if (routine.MoveNext()) coroutines.Add((mb, routine));
			return new Coroutine();
		}

		static void ProcessInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (i.due > Time.time + 1e-4f) continue;
				invokes.Remove(i);
				if (i.mb) Call(i.mb, i.method);
			}
		}

		static void ProcessCoroutines()
		{
			foreach (var co in coroutines.ToArray())
			{
				if (!co.mb || !co.mb.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				// Only an unfinished WWW holds a coroutine back. Any other yielded value,
				// WaitForSeconds included, resumes the coroutine on the next frame, whereas Unity
				// waits out the seconds.
				if (co.routine.Current is WWW www && !www.isDone) continue;
				bool more;
				try { more = co.routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; }
				if (!more) coroutines.Remove(co);
			}
		}

		internal static void QueueDestroy(Object obj, float t) { destroys.Add((obj, Time.time + t)); }

		static void ProcessDestroys()
		{
			foreach (var d in destroys.ToArray())
				if (d.due <= Time.time + 1e-4f) { destroys.Remove(d); if (d.obj) DestroyNow(d.obj); }
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Sleep(go);
				Transform p = go.transform.parent;
				if (p != null) p.children.Remove(go.transform);
				Forget(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
				if (c is MonoBehaviour awake && awake.awoken) Call(awake, "OnDestroy");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		static void Forget(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
				c.destroyed = true;
			}
			foreach (Transform child in go.transform.children) Forget(child.gameObject);
		}

		// ---------- Instantiate ----------

		/// <summary>Keeps an object the host made as a prefab out of the running scene.</summary>
		public static void MakePrefab(GameObject go)
		{
			go.prefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool was = building;
			building = true;
			GameObject copy = CopyTree(source, null, map);
			foreach (var pair in map)
				if (pair.Key is Component from)
					CopyFields(from, pair.Value, map);
			building = was;
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			Wake(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.activeSelfValue = source.activeSelfValue;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component dst = (Component)Activator.CreateInstance(c.GetType());
				go.Attach(dst);
				map[c] = dst;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					bool stub = t.Assembly == typeof(Object).Assembly;
					if (!stub && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object || v is Delegate) return map.TryGetValue(v, out object mapped) ? mapped : v;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			// An object of a type not marked serializable is shared by reference between the
			// original and the copy. Unity does not serialize such a field, so its clone keeps the
			// value its own field initializer gives.
			if (!v.GetType().IsSerializable) return v;
			object obj = Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, obj, map);
			return obj;
		}

		// ---------- scenes ----------

		public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }

		internal static void RequestLoad(string name, AsyncOperation op, int frames)
		{
			pendingScene = name;
			pendingOp = op;
			pendingFrames = frames;
		}
		internal static string SceneName(int index) { return scenes[index].name; }

		/// <summary>Turns off and removes every object but those kept by DontDestroyOnLoad, then builds the scene.</summary>
		public static void LoadNow(string name)
		{
			pendingScene = null;
			foreach (GameObject go in Objects())
				if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
			int index = scenes.FindIndex(s => s.name == name);
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			building = true;
			try { if (index >= 0) scenes[index].build(); }
			finally { building = false; }
			foreach (GameObject go in Objects())
				if (go.transform.parent == null && !go.destroyed) Wake(go);
			SceneLoaded?.Invoke(name);
		}

		static void ProcessLoad()
		{
			if (pendingScene == null || --pendingFrames > 0) return;
			string name = pendingScene;
			AsyncOperation op = pendingOp;
			pendingScene = null;
			LoadNow(name);
			if (op != null) op.progress = 1;
		}

		// ---------- frames ----------

		/// <summary>One frame: Start, FixedUpdate per fixed step, Update, Invoke, coroutines, LateUpdate.</summary>
		public static void Step(float dt)
		{
			RunStarts();
			float scaled = dt * Time.timeScale;
			fixedTime += scaled;
			// Runs at most ten fixed steps per frame and keeps any leftover in fixedTime for later
			// frames, while Unity caps a frame's time at Time.maximumDeltaTime and drops the rest.
			// Bodies move by velocity alone, with no gravity, though a Unity Rigidbody uses
			// gravity by default.
			for (int n = 0; fixedTime >= Time.fixedDeltaTime && n < 10; n++)
			{
				// Time.time is not advanced inside this loop, so FixedUpdate sees the previous
				// frame's time. Unity returns Time.fixedTime there.
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				// The physics step: each body moves by its velocity, with no collisions.
				foreach (GameObject go in Objects())
					if (go.activeInHierarchy && go.GetComponent<Rigidbody>() is Rigidbody body) go.transform.position += body.velocity * Time.fixedDeltaTime;
				fixedTime -= Time.fixedDeltaTime;
			}
			Time.deltaTime = scaled;
			Time.time += scaled;
			Broadcast("Update");
			ProcessInvokes();
			ProcessCoroutines();
			Broadcast("LateUpdate");
			ProcessDestroys();
			Input.EndFrame();
			ProcessLoad();
		}

		/// <summary>Runs frames in real time, at Application.targetFrameRate (60 when unset), for that much game time.</summary>
		public static void Run(float seconds)
		{
			Stopwatch clock = Stopwatch.StartNew();
			double real = 0, game = 0;
			do
			{
				float dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
				Step(dt);
				real += dt;
				game += dt * (Time.timeScale > 0 ? Time.timeScale : 1);
				double wait = real - clock.Elapsed.TotalSeconds;
				if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
			} while (game < seconds - 1e-4);
		}

		/// <summary>Removes every object and pending call, for a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Objects())
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			pendingScene = null;
			fixedTime = 0;
			Time.time = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Application.targetFrameRate = -1;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Input.Reset();
			PlayerPrefs.Reload();
		}
	}
}
