// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour, MonoBehaviour).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string object_name = string.Empty;

		public string name {
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName(){
			return object_name;
		}

		internal virtual void SetName(string value){
			object_name = value;
		}

		public override string ToString(){
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static bool operator ==(Object x, Object y){
			bool x_null = (object)x == null || x.destroyed;
			bool y_null = (object)y == null || y.destroyed;
			if (x_null || y_null) {
				return x_null && y_null;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y){
			return !(x == y);
		}

		public static implicit operator bool(Object exists){
			return exists != null;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj){
			Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t){
			Engine.ScheduleDestroy(obj, t);
		}

		/// <summary>Clones the object with its children and components, names it X(Clone) and runs Awake.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			return Engine.Clone(original, position, rotation);
		}

		public static void DontDestroyOnLoad(Object target){
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.transform.Root().gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active_self = true;
		internal bool asset;
		internal bool keep;
		internal int order;
		string object_tag = "Untagged";

		/// <summary>A new object in the scene being built or played (a prefab's, while the host registers it).</summary>
		public GameObject(string name){
			this.name = name;
			AddComponent<Transform>();
			Engine.Created(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public string tag {
			get { return object_tag; }
			// Any string is accepted here, unlike Unity, which throws when the tag is not defined
			// in the project's tag list.
			set { object_tag = value; }
		}

		internal bool activeInHierarchy {
			get { return active_self && !destroyed && (transform.parent_transform == null || transform.parent_transform.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Deactivating only clears the flag here, and nothing is passed to the engine on that
		/// path, while Unity sends OnDisable to the object's enabled scripts.
		/// </summary>
		public void SetActive(bool value){
			bool was = activeInHierarchy;
			active_self = value;
			if (!was && activeInHierarchy) {
				Engine.Activated(this);
			}
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type){
			Component c = (Component)Activator.CreateInstance(type);
			c.game_object = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T && !c.destroyed) {
					return (T)c;
				}
			}
			return null;
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SendMessage(string methodName){
			Engine.SendMessage(this, methodName, null, false);
		}

		public void SendMessage(string methodName, object value){
			Engine.SendMessage(this, methodName, value, true);
		}

		public static GameObject Find(string name){
			foreach (GameObject go in Engine.Live()) {
				// Only the object's own name is compared, so a hierarchy path such as
				// "Parent/Child" finds nothing here, while Unity resolves such paths.
				if (go.name == name) {
					return go;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag){
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject FindGameObjectWithTag(string tag){
			return FindWithTag(tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag){
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.Live()) {
				if (go.tag == tag) {
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}

	public class Component : Object {
		internal GameObject game_object;
		internal bool awoken, started;

		internal override string GetName(){
			return game_object.name;
		}

		internal override void SetName(string value){
			game_object.name = value;
		}

		public GameObject gameObject { get { return game_object; } }
		public Transform transform { get { return game_object.transform; } }

		public string tag {
			get { return game_object.tag; }
			set { game_object.tag = value; }
		}

		public NetworkView networkView { get { return game_object.GetComponent<NetworkView>(); } }
		public Renderer renderer { get { return game_object.renderer; } }
		public Collider collider { get { return game_object.collider; } }
		public Camera camera { get { return game_object.camera; } }
		public ParticleSystem particleSystem { get { return game_object.particleSystem; } }

		public void SendMessage(string methodName, object value){
			game_object.SendMessage(methodName, value);
		}

		/// <summary>Whether the player loop calls its messages (a disabled Behaviour is skipped).</summary>
		internal virtual bool Runs {
			get { return !destroyed && game_object.activeInHierarchy; }
		}
	}

	public class Behaviour : Component {
		bool is_enabled = true;

		public bool enabled {
			get { return is_enabled; }
			// Toggling only stores the flag, unlike Unity, which calls OnEnable or OnDisable on
			// the script when enabled changes on an active object.
			set { is_enabled = value; }
		}

		internal override bool Runs {
			get { return is_enabled && base.Runs; }
		}
	}

	public class MonoBehaviour : Behaviour {
		public static void print(object message){
			Debug.Log(message);
		}
	}
}
