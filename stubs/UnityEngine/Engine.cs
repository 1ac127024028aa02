// Stand-in for the Unity engine: the player loop, messages, scenes, prefabs and the host's controls.
// Not part of Unity's API: the host example (Host/) and the tests drive the engine through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine {
	public static class Engine {
		/// <summary>The fixed time step: 60 frames a second.</summary>
		public const float FrameTime = 1f / 60f;

		/// <summary>Where Debug.Log lines, errors and scene changes go.</summary>
		public static Action<string> Output = Console.WriteLine;

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> scene_order = new List<string>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Component> pending_awake = new List<Component>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int deferring, building_asset, object_count;
		static string pending_level;

		/// <summary>Registers a scene: its builder creates the scene's objects, components and inspector values.</summary>
		public static void RegisterScene(string name, Action build){
			if (!scenes.ContainsKey(name)) {
				scene_order.Add(name);
			}
			scenes[name] = build;
		}

		/// <summary>Registers a prefab for Resources.Load(path): built once, as an asset, on the first load.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> build){
			prefabs[path.ToLowerInvariant()] = build;
		}

		/// <summary>Clears the running game (objects, time, input, GUI, prefs in memory, network), keeping the registrations.</summary>
		public static void Reset(){
			Network.Shutdown();
			Physics.Reset();
			objects.Clear();
			assets.Clear();
			destroys.Clear();
			pending_awake.Clear();
			deferring = building_asset = 0;
			pending_level = null;
			QuitRequested = false;
			Time.time = 0;
			Time.frameCount = 0;
			Application.loadedLevelName = string.Empty;
			Input.Reset();
			GUI.Reset();
			PlayerPrefs.Reset();
		}

		/// <summary>Loads the first scene at once.</summary>
		public static void Start(string scene){
			pending_level = null;
			Application.LoadLevel(scene);
			LoadPending();
		}

		/// <summary>One frame: Start, Update, animators, collisions, network, OnGUI, then deferred destroys and level loads.</summary>
		public static void Step(){
			Time.time += FrameTime;
			Time.deltaTime = FrameTime;
			Time.frameCount++;
			Input.NextFrame();
			StartPass();
			Broadcast("Update", null);
			Animate();
			Physics.Step();
			Network.Poll();
			StartPass();
			GUI.BeginFrame();
			foreach (MonoBehaviour b in Running()) {
				if (b.started && b.Runs && Find(b.GetType(), "OnGUI") != null) {
					GUI.BeginCall(b);
					Call(b, "OnGUI", null);
					GUI.EndCall();
				}
			}
			GUI.EndFrame();
			EndOfFrame();
		}

		/// <summary>Steps frames for the given seconds of game time.</summary>
		public static void Run(float seconds){
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) {
				Step();
			}
		}

		// ---- input from the host (screen pixels, origin bottom left, as Input.mousePosition) ----

		public static void SetScreen(int width, int height){
			Screen.width = width;
			Screen.height = height;
		}

		public static void Press(float x, float y){
			Input.Queue(1, x, y);
		}

		public static void Move(float x, float y){
			Input.Queue(0, x, y);
		}

		public static void Release(){
			Input.Queue(2, 0, 0);
		}

		/// <summary>Text typed into the focused TextField ('\b' deletes a character), after the presses queued before it.</summary>
		public static void Type(string text){
			Input.texts.Enqueue(text);
			Input.Queue(3, 0, 0);
		}

		public static void Key(KeyCode key){
			Input.keys_down.Add(key);
		}

		/// <summary>The fingers on the screen for the coming frames (screen pixels), one array a frame; the last stays.</summary>
		public static void Touches(IEnumerable<Vector2[]> frames){
			foreach (Vector2[] fingers in frames) {
				Input.QueueTouches(fingers);
			}
		}

		/// <summary>The device's user acceleration for the coming frames, one reading a frame; zero once they run out.</summary>
		public static void Accelerate(IEnumerable<Vector3> frames){
			foreach (Vector3 reading in frames) {
				Input.QueueAcceleration(reading);
			}
		}

		/// <summary>Gravity in the device's axes, as Input.gyro.gravity reads it.</summary>
		public static void Gravity(Vector3 gravity){
			Input.gyro.down = gravity;
		}

		/// <summary>The compass heading in degrees, as Input.compass.magneticHeading reads it.</summary>
		public static void Heading(float degrees){
			Input.compass.heading = degrees;
		}

		/// <summary>The GUI draws of the last frame, one line each, then each enabled GUIText with its colour.</summary>
		public static List<string> Draws(){
			List<string> draws = new List<string>(GUI.last_draws);
			foreach (GameObject go in Live()) {
				foreach (Component c in go.components) {
					GUIText text = c as GUIText;
					if (text != null && text.Runs) {
						draws.Add("GUIText \"" + text.text + "\" " + text.color);
					}
				}
			}
			return draws;
		}

		// ---- objects ----

		internal static void Created(GameObject go){
			go.order = ++object_count;
			if (building_asset > 0) {
				go.asset = true;
			} else {
				objects.Add(go);
			}
		}

		internal static void Added(Component c){
			if (c.gameObject.asset) {
				return;
			}
			if (deferring > 0) {
				pending_awake.Add(c);
			} else if (c.gameObject.activeInHierarchy) {
				Awake(c);
			}
		}

		internal static void Activated(GameObject go){
			if (deferring > 0 || go.asset) {
				return;
			}
			foreach (Component c in go.components.ToArray()) {
				Awake(c);
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.activeInHierarchy) {
					Activated(child.gameObject);
				}
			}
		}

		static void Awake(Component c){
			if (!c.awoken && !c.destroyed) {
				c.awoken = true;
				if (c is MonoBehaviour) {
					Call(c, "Awake", null);
				}
			}
		}

		static void FlushAwake(){
			if (deferring == 0) {
				Component[] list = pending_awake.ToArray();
				pending_awake.Clear();
				foreach (Component c in list) {
					if (c.gameObject.activeInHierarchy) {
						Awake(c);
					}
				}
			}
		}

		/// <summary>Scene objects that are active, in creation order.</summary>
		internal static List<GameObject> Live(){
			List<GameObject> live = new List<GameObject>();
			foreach (GameObject go in objects) {
				if (go.activeInHierarchy) {
					live.Add(go);
				}
			}
			return live;
		}

		static List<MonoBehaviour> Running(){
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Live()) {
				foreach (Component c in go.components) {
					if (c is MonoBehaviour) {
						list.Add((MonoBehaviour)c);
					}
				}
			}
			return list;
		}

		/// <summary>Runs every enabled Animator of the active objects one frame.</summary>
		static void Animate(){
			foreach (GameObject go in Live()) {
				foreach (Component c in go.components.ToArray()) {
					if (c is Animator && c.Runs) {
						((Animator)c).Animate();
					}
				}
			}
		}

		static void StartPass(){
			bool again = true;
			while (again) {
				again = false;
				foreach (MonoBehaviour b in Running()) {
					if (!b.started && b.awoken && b.Runs) {
						b.started = true;
						again = true;
						Call(b, "Start", null);
					}
				}
			}
		}

		/// <summary>Sends a player-loop message to every started, enabled behaviour of the active objects.</summary>
		internal static void Broadcast(string message, object arg){
			foreach (MonoBehaviour b in Running()) {
				if (b.started && b.Runs) {
					Call(b, message, arg);
				}
			}
		}

		/// <summary>The most derived declaration of a message, of any access, inherited private ones too.</summary>
		internal static MethodInfo Find(Type type, string name){
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) {
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 0)) {
						found = m;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message if the script has it; an exception is printed and the frame goes on, as in Unity.</summary>
		internal static bool Call(Component c, string name, object arg){
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) {
				return false;
			}
			Invoke(c, m, arg);
			return true;
		}

		internal static void Invoke(Component c, MethodInfo m, object arg){
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				Error(e.InnerException, c.GetType().Name + "." + m.Name);
			} catch (ArgumentException e) {
				Error(e, c.GetType().Name + "." + m.Name);
			}
		}

		internal static void Error(Exception e, string where){
			string frame = string.Empty;
			if (e.StackTrace != null) {
				frame = e.StackTrace.Split('\n')[0].Trim();
			}
			Output("[error] " + e.GetType().Name + ": " + e.Message + " (" + where + ") " + frame);
		}

		/// <summary>Reaches every MonoBehaviour on the object, disabled ones too; no receiver prints an error.</summary>
		internal static void SendMessage(GameObject go, string name, object value, bool has_value){
			if (go.destroyed || go.asset) {
				return;
			}
			bool received = false;
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour && !c.destroyed) {
					MethodInfo m = Find(c.GetType(), name);
					if (m != null) {
						received = true;
						if (m.GetParameters().Length == 1 && !has_value) {
							Output("[error] Failed to call function " + name + " of class " + c.GetType().Name + ": calling it with no parameters but the function requires 1.");
						} else {
							Invoke(c, m, value);
						}
					}
				}
			}
			if (!received) {
				Output("[error] SendMessage " + name + " has no receiver! (" + go.name + ")");
			}
		}

		// ---- destroy, instantiate, assets ----

		internal static void ScheduleDestroy(Object obj, float t){
			if ((object)obj != null) {
				destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			}
		}

		internal static void DestroyNow(Object obj){
			GameObject go = obj as GameObject;
			if (go != null) {
				if (go.asset) {
					return;
				}
				foreach (Transform child in go.transform.children.ToArray()) {
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
				go.destroyed = true;
				objects.Remove(go);
				if (go.transform.parent_transform != null) {
					go.transform.parent_transform.children.Remove(go.transform);
				}
				Network.Forget(go);
			} else if (obj is Component && !(obj is Transform)) {
				obj.destroyed = true;
				((Component)obj).gameObject.components.Remove((Component)obj);
			} else if (!(obj is Transform)) {
				obj.destroyed = true;
			}
		}

		static void EndOfFrame(){
			List<Object> due = new List<Object>();
			for (int i = destroys.Count - 1; i >= 0; i--) {
				if (destroys[i].Value <= Time.time) {
					due.Insert(0, destroys[i].Key);
					destroys.RemoveAt(i);
				}
			}
			foreach (Object obj in due) {
				DestroyNow(obj);
			}
			LoadPending();
		}

		internal static void RequestLevel(string name){
			if (!scenes.ContainsKey(name ?? string.Empty)) {
				Output("[error] Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pending_level = name;
		}

		static void LoadPending(){
			if (pending_level == null) {
				return;
			}
			string name = pending_level;
			pending_level = null;
			foreach (GameObject go in objects.ToArray()) {
				if (!go.transform.Root().gameObject.keep && !go.destroyed) {
					DestroyNow(go);
				}
			}
			List<GameObject> survivors = new List<GameObject>(objects);
			Application.loadedLevelName = name;
			Output("[scene] " + name);
			GUI.Reset();
			deferring++;
			try {
				scenes[name]();
			} finally {
				deferring--;
			}
			Network.SceneLoaded();
			FlushAwake();
			foreach (GameObject go in survivors) {
				foreach (Component c in go.components.ToArray()) {
					if (c is MonoBehaviour && c.Runs) {
						Call(c, "OnLevelWasLoaded", scene_order.IndexOf(name));
					}
				}
			}
		}

		internal static Object LoadAsset(string path){
			string key = path.ToLowerInvariant();
			Object asset;
			if (assets.TryGetValue(key, out asset)) {
				return asset;
			}
			Func<GameObject> build;
			if (prefabs.TryGetValue(key, out build)) {
				building_asset++;
				try {
					asset = build();
				} finally {
					building_asset--;
				}
			} else {
				asset = Resources.LoadFile(key);
			}
			if ((object)asset != null) {
				assets[key] = asset;
			}
			return asset;
		}

		/// <summary>Clones a GameObject (or a component's object) with its children, copying the fields the inspector would.</summary>
		internal static Object Clone(Object original, Vector3 position, Quaternion rotation){
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			deferring++;
			GameObject copy;
			try {
				copy = CloneTree(source, null, map);
				foreach (KeyValuePair<object, object> pair in map) {
					if (pair.Key is Component && !(pair.Key is Transform)) {
						CopyFields((Component)pair.Key, (Component)pair.Value, map);
					}
				}
			} finally {
				deferring--;
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Network.Instantiated(copy);
			FlushAwake();
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map){
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.active_self = source.active_self;
			map[source] = copy;
			map[source.transform] = copy.transform;
			Transform t = copy.transform;
			t.local_position = source.transform.local_position;
			t.local_rotation = source.transform.local_rotation;
			t.local_scale = source.transform.local_scale;
			if (parent != null) {
				t.parent_transform = parent;
				parent.children.Add(t);
			}
			foreach (Component c in source.components) {
				if (!(c is Transform) && !c.destroyed) {
					map[c] = copy.AddComponent(c.GetType());
				}
			}
			foreach (Transform child in source.transform.children) {
				CloneTree(child.gameObject, t, map);
			}
			return copy;
		}

		/// <summary>Scripts keep their public fields (what Unity serialises); engine components keep all their state.</summary>
		static void CopyFields(Component from, Component to, Dictionary<object, object> map){
			bool engine = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if ((engine || f.IsPublic) && !f.IsInitOnly && !f.IsNotSerialized) {
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
			if (from is Behaviour) {
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
			}
		}

		static object Remap(object value, Dictionary<object, object> map){
			object mapped;
			if (value == null) {
				return null;
			} else if (map.TryGetValue(value, out mapped)) {
				return mapped;
			} else if (value is Array) {
				Array array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++) {
					array.SetValue(Remap(array.GetValue(i), map), i);
				}
				return array;
			} else if (value is GUIStyle) {
				return ((GUIStyle)value).Copy();
			} else if (value is IDictionary) {
				return Activator.CreateInstance(value.GetType(), value);
			}
			return value;
		}

		internal static string FindResources(){
			foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory }) {
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent) {
					if (Directory.Exists(Path.Combine(d.FullName, "Resources", "Texture"))) {
						return Path.Combine(d.FullName, "Resources");
					}
				}
			}
			return null;
		}
	}
}
