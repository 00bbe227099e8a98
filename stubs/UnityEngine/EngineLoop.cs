// Stand-in for the Unity engine: the player loop. Not a Unity API: the host loads a scene through it
// and runs its frames. Scene load wires all objects first, then calls Awake and OnEnable in creation
// order; each frame runs Start, FixedUpdate, triggers, Update, coroutines, Invoke timers, LateUpdate,
// OnGUI, end-of-frame coroutines and the destroys of that frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public static class EngineLoop {
		internal class TimedCall {
			public MonoBehaviour owner;
			public string methodName;
			public float at;
			public float repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<TimedCall> invokes = new List<TimedCall>();
		static readonly List<Behaviour> pendingStart = new List<Behaviour>();
		static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;
		static bool loading;

		/// <summary>Where log lines go; the host prints them, the tests read them.</summary>
		public static TextWriter Out = Console.Out;
		public static readonly List<string> Log = new List<string>();
		public static bool QuitRequested { get; internal set; }
		public static string[] Labels { get { return GUI.labels.ToArray(); } }
		public const float FrameTime = 1f / 60f;
		public static string PlayerPrefsPath = "playerprefs.txt";
		public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;

		/// <summary>The host's keyboard, mouse and touch screen: what is held down from the next frame on.</summary>
		public static void Key(string name, bool down) {
			if (down) Input.held.Add(name);
			else Input.held.Remove(name);
		}

		public static void Mouse(float x, float y, bool down) {
			Input.mousePosition = new Vector3(x, y, 0f);
			if (down) Input.mouseHeld.Add(0);
			else Input.mouseHeld.Remove(0);
		}

		/// <summary>As on a handheld, the first touch also moves the mouse position.</summary>
		public static void Touches(params Vector2[] positions) {
			Input.touchesHeld.Clear();
			Input.touchesHeld.AddRange(positions);
			if (positions.Length > 0) Input.mousePosition = positions[0];
		}

		internal static void Output(string line) {
			Log.Add(line);
			Out.WriteLine(line);
		}

		/// <summary>Registers a scene under its name and loads it at once.</summary>
		public static void LoadScene(string sceneName, Action build) {
			scenes[sceneName] = build;
			QuitRequested = false;
			Load(sceneName);
		}

		/// <summary>Takes an object built in code out of the scene: it is a prefab, woken only in its copies.</summary>
		public static void MakePrefab(GameObject prefab) {
			foreach (Transform t in prefab.GetComponentsInChildren<Transform>(true)) {
				t.gameObject.isPrefab = true;
				objects.Remove(t.gameObject);
				foreach (Component c in t.gameObject.components) components.Remove(c);
			}
		}

		internal static void LoadLevel(string sceneName) {
			// Unity logs an error and carries on for a scene it cannot load; this stub throws
			// instead.
			if (!scenes.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' is not registered");
			pendingScene = sceneName;
		}

		static void Load(string sceneName) {
			// Every root object still in the scene list is destroyed, including any that Unity
			// would keep through DontDestroyOnLoad.
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingStart.Clear();
			started.Clear();
			pendingDestroy.Clear();
			Physics.Clear();
			loading = true;
			try {
				scenes[sceneName]();
			} finally {
				loading = false;
			}
			foreach (Component c in components.ToArray()) if (!c.awoken && c.gameObject.activeInHierarchy) Wake(c);
		}

		/// <summary>Runs one frame of 1/60 s of real time.</summary>
		public static void Frame() {
			Time.Advance(FrameTime);
			Input.BeginFrame();
			RunStarts();
			// FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
			// times a frame to keep pace with its fixed timestep.
			if (Time.timeScale > 0f) Broadcast("FixedUpdate");
			Physics.CheckTriggers();
			Broadcast("Update");
			StepCoroutines(false);
			RunInvokes();
			Broadcast("LateUpdate");
			GUI.BeginFrame();
			// OnGUI runs once per frame here; Unity calls it once for each GUI event, often
			// several times a frame.
			Broadcast("OnGUI");
			StepCoroutines(true);
			foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
			pendingDestroy.Clear();
			if (pendingScene != null) {
				string sceneName = pendingScene;
				pendingScene = null;
				Load(sceneName);
			}
		}

		/// <summary>Quits as the player does: OnApplicationQuit reaches every script.</summary>
		public static void Quit() {
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour) Call(c, "OnApplicationQuit", null);
			PlayerPrefs.Save();
			QuitRequested = true;
		}

		static void Broadcast(string message) {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour b && b && b.enabled && b.gameObject.activeInHierarchy && started.Contains(b)) Call(c, message, null);
			}
		}

		static void RunStarts() {
			foreach (Behaviour b in pendingStart.ToArray()) {
				if (!b || !b.isActiveAndEnabled) continue;
				pendingStart.Remove(b);
				started.Add(b);
				Call(b, "Start", null);
			}
		}

		static void Wake(Component c) {
			c.awoken = true;
			Call(c, "Awake", null);
			if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Enable(b);
		}

		static void Enable(Behaviour b) {
			Call(b, "OnEnable", null);
			if (!started.Contains(b) && !pendingStart.Contains(b)) pendingStart.Add(b);
		}

		internal static void Register(GameObject go) {
			objects.Add(go);
		}

		internal static Component AddComponent(GameObject go, Type type) {
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (go.GetComponent(req.m_Type0) == null) AddComponent(go, req.m_Type0);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			go.Attach(c);
			if (!go.isPrefab) components.Add(c);
			Serializer.FillNulls(c);
			// Unity calls Reset only in the editor, never in a player; this stub calls it for
			// components added during scene load or to a prefab.
			if (loading || go.isPrefab) Call(c, "Reset", null);
			else if (go.activeInHierarchy) Wake(c);
			return c;
		}

		internal static void SetActive(GameObject go, bool value) {
			if (go.active == value) return;
			Component[] tree = go.GetComponentsInChildren<Component>(true);
			bool[] was = new bool[tree.Length];
			for (int i = 0; i < tree.Length; i++) was[i] = tree[i].gameObject.activeInHierarchy;
			go.active = value;
			if (loading || go.isPrefab) return;
			for (int i = 0; i < tree.Length; i++) {
				Component c = tree[i];
				if (c.gameObject.activeInHierarchy == was[i]) continue;
				if (was[i]) {
					if (c.awoken && c is Behaviour b && b.enabled) Call(c, "OnDisable", null);
					StopCoroutines(c as MonoBehaviour, co => true);
				} else if (!c.awoken) {
					Wake(c);
				} else if (c is Behaviour b && b.enabled) {
					Enable(b);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b) {
			if (loading || !b.awoken || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) Enable(b);
			else Call(b, "OnDisable", null);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasLoading = loading;
			loading = true;
			GameObject copy = CloneTree(source, map);
			loading = wasLoading;
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) Serializer.CopyFields(pair.Key, pair.Value, map);
			}
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (!loading) {
				foreach (Component c in copy.GetComponentsInChildren<Component>(true)) if (!c.awoken && c.gameObject.activeInHierarchy) Wake(c);
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(n);
				components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parent = copy.transform;
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localRotation = child.localRotation;
				childCopy.transform.localScale = child.localScale;
			}
			return copy;
		}

		internal static void Destroy(Object obj) {
			if (obj && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj) {
			if (!obj) return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				go.destroyed = true;
			} else if (obj is Component c) {
				if (c.awoken && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(c, "OnDisable", null);
				if (c.awoken) Call(c, "OnDestroy", null);
				StopCoroutines(c as MonoBehaviour, co => true);
				invokes.RemoveAll(call => call.owner == c);
				components.Remove(c);
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			} else {
				obj.destroyed = true;
			}
		}

		internal static Type FindType(string className) {
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				foreach (Type type in assembly.GetTypes()) {
					if (type.Name == className && typeof(Component).IsAssignableFrom(type)) return type;
				}
			}
			return null;
		}

		static MethodInfo FindMethod(Type type, string name, bool withArgument) {
			string key = type.FullName + "." + name + (withArgument ? "/1" : "/0");
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length == (withArgument ? 1 : 0)) {
						found = m;
						break;
					}
				}
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a script's message by name, as Unity does; an exception is logged and the frame goes on.</summary>
		internal static object Call(Component target, string name, object argument) {
			MethodInfo m = FindMethod(target.GetType(), name, argument != null) ?? FindMethod(target.GetType(), name, argument == null);
			if (m == null) return null;
			try {
				return m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { argument } : null);
			} catch (TargetInvocationException e) {
				Exception inner = e.InnerException ?? e;
				Output(inner.GetType().Name + ": " + inner.Message + " (in " + target.GetType().Name + "." + name + ")\n" + inner.StackTrace);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			if (routine == null) {
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which) {
			if (owner == null) return;
			foreach (Coroutine co in coroutines) if (co.owner == owner && which(co)) co.done = true;
		}

		static void Step(Coroutine co) {
			co.lastStep = Time.frameCount;
			try {
				if (!co.routine.MoveNext()) {
					co.done = true;
					return;
				}
			} catch (Exception e) {
				Output(e.GetType().Name + ": " + e.Message + " (in coroutine of " + co.owner.GetType().Name + ")\n" + e.StackTrace);
				co.done = true;
				return;
			}
			object y = co.routine.Current;
			if (y is WaitForSeconds w) co.waitFor = Time.time + w.seconds;
			else if (y is IEnumerator nested) co.waitFor = StartCoroutine(co.owner, nested, null);
			else co.waitFor = y;
		}

		static bool Ready(Coroutine co, bool endOfFrame) {
			if (co.waitFor is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (co.waitFor is float until) return Time.time >= until;
			if (co.waitFor is WWW www) return www.isDone;
			if (co.waitFor is Coroutine inner) return inner.done;
			// Anything else yielded, such as null, resumes on the next frame after Update; Unity's
			// WaitForFixedUpdate and custom yield instructions get no waiting of their own here.
			return co.lastStep < Time.frameCount;
		}

		static void StepCoroutines(bool endOfFrame) {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) continue;
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) {
					co.done = true;
					continue;
				}
				if (Ready(co, endOfFrame)) Step(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		static void RunInvokes() {
			foreach (TimedCall call in invokes.ToArray()) {
				if (!call.owner) {
					invokes.Remove(call);
					continue;
				}
				if (Time.time < call.at) continue;
				if (call.repeat < 0f) invokes.Remove(call);
				else call.at = Mathf.Max(call.at + call.repeat, Time.time);
				Call(call.owner, call.methodName, null);
			}
		}
	}

	/// <summary>What Unity's serializer does for a script: public and [SerializeField] fields of arrays,
	/// lists, strings, curves, gradients and [Serializable] classes are never null, and Instantiate
	/// copies them, pointing references inside the copied hierarchy at the copies.</summary>
	static class Serializer {
		static IEnumerable<FieldInfo> Fields(Type type) {
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (f.IsPublic || engine || f.IsDefined(typeof(SerializeField), false)) yield return f;
				}
			}
		}

		static bool IsSerializableClass(Type type) {
			return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type);
		}

		/// <summary>A new instance as the serializer makes one: through the parameterless constructor where there is one.</summary>
		static object Create(Type type) {
			return type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
		}

		static bool IsList(Type type) {
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
		}

		internal static void FillNulls(object target, int depth = 0) {
			if (depth > 7) return;
			foreach (FieldInfo f in Fields(target.GetType())) {
				Type type = f.FieldType;
				object value = f.GetValue(target);
				if (value == null) {
					if (type == typeof(string)) value = "";
					else if (type.IsArray) value = Array.CreateInstance(type.GetElementType(), 0);
					else if (IsList(type) || type == typeof(AnimationCurve) || type == typeof(Gradient) || IsSerializableClass(type)) value = Create(type);
					else continue;
					f.SetValue(target, value);
				}
				if (IsSerializableClass(type)) FillNulls(value, depth + 1);
			}
		}

		internal static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth = 0) {
			foreach (FieldInfo f in Fields(source.GetType())) f.SetValue(target, Copy(f.GetValue(source), map, depth + 1));
		}

		static object Copy(object value, Dictionary<Object, Object> map, int depth) {
			if (value == null || depth > 10) return value;
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type type = value.GetType();
			// A struct is returned as it stands, so Object references inside a [Serializable]
			// struct still point into the original hierarchy, whereas Unity's Instantiate remaps
			// them too.
			if (type.IsValueType || value is string) return value;
			if (value is Array array) {
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map, depth), i);
				return copy;
			}
			if (IsList(type)) {
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) list.Add(Copy(item, map, depth));
				return list;
			}
			if (value is AnimationCurve curve) return new AnimationCurve(curve.keys);
			// A Gradient is shared rather than copied, so the clone and the original hold the same
			// instance, whereas Unity's Instantiate gives the clone its own.
			if (value is Gradient) return value;
			if (IsSerializableClass(type)) {
				object copy = Create(type);
				CopyFields(value, copy, map, depth);
				return copy;
			}
			return value;
		}
	}
}
