// Stands in for the Unity engine's player loop: messages found by name as Unity finds them,
// Awake/OnEnable/Start/Update/LateUpdate/OnDestroy, coroutines, Instantiate, Destroy and scene
// loading. The public members form the small host API that example/ and tests/ drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double until = -1;
			public int frame;
		}

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static bool loading;
		static string levelToLoad;
		static double clock;
		static int frame;

		/// <summary>Every line written by Debug, the played clips included.</summary>
		public static readonly List<string> Log = new List<string>();

		/// <summary>Registers the code that builds a scene, as a scene file would hold it.</summary>
		public static void AddScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>Marks a GameObject and its children as a prefab: no messages, no physics.</summary>
		public static void MakePrefab(GameObject go)
		{
			go.prefab = true;
			foreach (Transform child in go.transform) {
				MakePrefab(child.gameObject);
			}
		}

		/// <summary>The touches of the next frame.</summary>
		public static void SetTouches(params Touch[] touches)
		{
			Input.next = touches;
		}

		/// <summary>Types text on the open on-screen keyboard and closes it.</summary>
		public static void Type(string text)
		{
			TouchScreenKeyboard keyboard = TouchScreenKeyboard.current;
			if (keyboard == null) {
				Debug.LogWarning("no on-screen keyboard is open");
				return;
			}
			keyboard.text = text;
			keyboard.done = true;
			TouchScreenKeyboard.current = null;
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		/// <summary>Destroys every object and sets time and input back, as a new start would.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) {
				DestroyNow(go);
			}
			doomed.Clear();
			routines.Clear();
			nextFrame.Clear();
			scenes.Clear();
			Log.Clear();
			clock = 0;
			frame = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			levelToLoad = null;
			Application.loadedLevelName = "";
			Input.touches = Input.next = new Touch[0];
			TouchScreenKeyboard.current = null;
			Social.active = null;
			Random.Seed(0);
			SetScreen(1024, 768);
		}

		public static void Load(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			FlushDestroyed();
			foreach (GameObject go in objects.ToArray()) {
				if (!Root(go).kept) {
					DestroyNow(go);
				}
			}
			FlushDestroyed();
			Debug.Log("[scene] " + name);
			Application.loadedLevelName = name;
			loading = true;
			try {
				build();
			} finally {
				loading = false;
			}
			foreach (GameObject go in objects.ToArray()) {
				Wake(go);
			}
		}

		/// <summary>One frame: time, Starts, physics, Update, coroutines, LateUpdate, destroys, a scene load.</summary>
		public static void Step(float deltaTime)
		{
			frame++;
			clock += deltaTime;
			Time.time = (float)clock;
			Time.deltaTime = deltaTime;
			Input.touches = Input.next;
			Input.next = new Touch[0];
			foreach (Action answer in nextFrame.ToArray()) {
				nextFrame.Remove(answer);
				answer();
			}

			foreach (MonoBehaviour b in Running()) {
				if (!b.started && b.awoken && Runs(b)) {
					b.started = true;
					Send(b, "Start");
				}
			}
			// Physics advances once per frame by that frame's deltaTime, whereas Unity steps it on
			// a fixed timestep that may run zero or several times in one frame.
			Physics.Step(deltaTime);
			foreach (MonoBehaviour b in Running()) {
				if (b.started && Runs(b)) {
					Send(b, "Update");
				}
			}
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner.gameObject.activeInHierarchy || r.owner.destroyed) {
					routines.Remove(r);
				} else if (r.until >= 0 ? clock + 1e-6 >= r.until : frame > r.frame) {
					Advance(r);
				}
			}
			foreach (MonoBehaviour b in Running()) {
				if (b.started && Runs(b)) {
					Send(b, "LateUpdate");
				}
			}
			FlushDestroyed();
			if (levelToLoad != null) {
				string name = levelToLoad;
				levelToLoad = null;
				Load(name);
			}
		}

		/// <summary>Runs an answer at the start of the next frame, as a platform answers.</summary>
		internal static void Later(Action answer)
		{
			nextFrame.Add(answer);
		}

		internal static void RequestLoad(string name)
		{
			levelToLoad = name;
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static IEnumerable<GameObject> Live()
		{
			foreach (GameObject go in objects.ToArray()) {
				if (!go.destroyed && !go.prefab) {
					yield return go;
				}
			}
		}

		internal static Object[] FindAll(Type type, bool first)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Live()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components) {
					if (type.IsInstanceOfType(c) && !c.destroyed) {
						found.Add(c);
						if (first) {
							return found.ToArray();
						}
					}
				}
			}
			return found.ToArray();
		}

		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Live()) {
				if (go.activeInHierarchy) {
					foreach (Component c in go.components) {
						if (c is MonoBehaviour b) {
							list.Add(b);
						}
					}
				}
			}
			return list;
		}

		static bool Runs(MonoBehaviour b)
		{
			return b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy;
		}

		static GameObject Root(GameObject go)
		{
			Transform t = go.transform;
			while (t.parentTransform != null) {
				t = t.parentTransform;
			}
			return t.gameObject;
		}

		/// <summary>Sends a message to a behaviour as Unity does; an exception is logged, not thrown.</summary>
		internal static void Send(Component c, string message, object argument = null)
		{
			if (!(c is MonoBehaviour) || c.destroyed) {
				return;
			}
			MethodInfo method = Message(c.GetType(), message);
			if (method == null) {
				return;
			}
			try {
				// A message declared as IEnumerator, such as a coroutine Start, only has its
				// iterator created and dropped here, so its body never runs; Unity would start it
				// as a coroutine.
				method.Invoke(c, method.GetParameters().Length == 0 ? null : new object[] { argument });
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.ToString());
			}
		}

		static MethodInfo Message(Type type, string name)
		{
			MethodInfo found;
			if (messages.TryGetValue((type, name), out found)) {
				return found;
			}
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (m.Name == name && m.GetParameters().Length <= 1) {
						found = m;
						break;
					}
				}
			}
			messages[(type, name)] = found;
			return found;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			if (!loading) {
				Wake(c);
			}
			return c;
		}

		static void Wake(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) {
				Wake(c);
			}
		}

		static void Wake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken || b.destroyed || b.gameObject.prefab || !b.gameObject.activeInHierarchy) {
				return;
			}
			b.awoken = true;
			Send(b, "Awake");
			if (Runs(b)) {
				Send(b, "OnEnable");
			}
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.active == value) {
				return;
			}
			bool was = go.activeInHierarchy;
			go.active = value;
			if (!loading && !go.prefab && was != go.activeInHierarchy) {
				Activated(go, value);
			}
		}

		static void Activated(GameObject go, bool value)
		{
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) {
					continue;
				}
				if (!b.awoken) {
					Wake(b);
				} else if (b.isEnabled) {
					Send(b, value ? "OnEnable" : "OnDisable");
				}
			}
			foreach (Transform child in go.transform) {
				if (child.gameObject.active) {
					Activated(child.gameObject, value);
				}
			}
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.isEnabled == value) {
				return;
			}
			b.isEnabled = value;
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null && mb.awoken && !loading && mb.gameObject.activeInHierarchy) {
				Send(mb, value ? "OnEnable" : "OnDisable");
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Advance(r);
			return new Coroutine();
		}

		static void Advance(Routine r)
		{
			bool more;
			try {
				more = r.steps.MoveNext();
			} catch (Exception e) {
				Debug.LogError(e.ToString());
				more = false;
			}
			if (!more) {
				routines.Remove(r);
				return;
			}
			// Only WaitForSeconds waits by time here; any other yielded value, including a
			// Coroutine from a nested StartCoroutine, resumes on the next frame, whereas Unity
			// would wait until that coroutine ends.
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.until = wait != null ? clock + wait.seconds : -1;
			r.frame = frame;
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null && !doomed.Contains(obj)) {
				doomed.Add(obj);
			}
		}

		static void FlushDestroyed()
		{
			while (doomed.Count > 0) {
				Object obj = doomed[0];
				doomed.RemoveAt(0);
				if (obj is GameObject go) {
					DestroyNow(go);
				} else if (obj is Component c && !(c is Transform) && !c.destroyed) {
					if (c is MonoBehaviour b && b.awoken) {
						Send(b, "OnDestroy");
					}
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				} else {
					obj.destroyed = true;
				}
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) {
				return;
			}
			foreach (Transform child in go.transform) {
				DestroyNow(child.gameObject);
			}
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour b && b.awoken) {
					Send(b, "OnDestroy");
				}
			}
			foreach (Component c in go.components) {
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
			routines.RemoveAll(r => r.owner.gameObject == go);
			Transform parent = go.transform.parentTransform;
			if (parent != null) {
				parent.children.Remove(go.transform);
			}
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (original == null) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Clone(source, null, copies);
			foreach (KeyValuePair<object, object> pair in copies) {
				if (pair.Key is Component) {
					CopyFields(pair.Key, pair.Value, copies);
				}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!loading) {
				WakeTree(copy);
			}
			return (Object)copies[original];
		}

		static void WakeTree(GameObject go)
		{
			Wake(go);
			foreach (Transform child in go.transform) {
				WakeTree(child.gameObject);
			}
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> copies)
		{
			GameObject copy = new GameObject(source);
			copies[source] = copy;
			foreach (Component c in source.components) {
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.owner = copy;
				copy.components.Add(n);
				copies[c] = n;
			}
			if (parent != null) {
				copy.transform.parentTransform = parent;
				parent.children.Add(copy.transform);
			}
			foreach (Transform child in source.transform) {
				Clone(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> copies)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(f.FieldType)) {
						continue;
					}
					if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) {
						f.SetValue(to, CopyOf(f.GetValue(from), copies));
					}
				}
			}
		}

		static object CopyOf(object value, Dictionary<object, object> copies)
		{
			object copy;
			if (value == null) {
				return null;
			}
			if (copies.TryGetValue(value, out copy)) {
				return copy;
			}
			if (value is Material m) {
				return new Material(m);
			}
			if (value is Array a) {
				Array array = (Array)a.Clone();
				for (int i = 0; i < array.Length; i++) {
					array.SetValue(CopyOf(array.GetValue(i), copies), i);
				}
				return array;
			}
			// Any other reference, including a List or an instance of a [Serializable] class, is
			// shared with the original here, whereas Unity's Instantiate gives the copy its own
			// copy.
			return value;
		}
	}
}
