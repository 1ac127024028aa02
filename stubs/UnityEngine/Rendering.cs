// Stand-in for the Unity engine: renderers, particles, the animator with its controller and the webcam, kept plain
// (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		bool is_enabled = true;
		Material own_material;

		public bool enabled {
			get { return is_enabled; }
			set { is_enabled = value; }
		}

		public Material material {
			get {
				if (own_material == null) {
					own_material = new Material();
				}
				return own_material;
			}
		}
	}

	public class TrailRenderer : Renderer {
	}

	/// <summary>Plays from its creation for duration seconds (set by the host); Stop ends it.</summary>
	public class ParticleSystem : Component {
		public float duration = 1;
		[NonSerialized] float started_at = Time.time;
		[NonSerialized] bool playing = true;

		public bool enableEmission { get; set; } = true;
		public float startRotation { get; set; }

		public bool IsAlive(){
			return playing && Time.time < started_at + duration;
		}

		public void Play(){
			Play(true);
		}

		public void Play(bool withChildren){
			started_at = Time.time;
			playing = true;
		}

		public void Stop(bool withChildren){
			playing = false;
		}
	}

	/// <summary>Stands in for a controller asset, built by the host: states with a clip length and clip events (the
	/// first added is the default), and transitions on a parameter's value or at the end of a clip.</summary>
	public class RuntimeAnimatorController : Object {
		internal class State {
			internal string name;
			internal float length;
			internal bool loop;
			internal readonly List<Event> events = new List<Event>();
		}

		internal class Event {
			internal float time;
			internal string method;
			internal object argument;
		}

		internal class Transition {
			internal State from, to;
			internal string parameter;
			internal object value;
		}

		internal readonly List<State> states = new List<State>();
		internal readonly List<Transition> transitions = new List<Transition>();
		int any_count;

		/// <summary>Adds a state; the first one added is the default.</summary>
		public RuntimeAnimatorController AddState(string name, float length, bool loop){
			states.Add(new State { name = name, length = length, loop = loop });
			return this;
		}

		/// <summary>A clip event of the state added last: at this time of its clip, the method (with the argument, if any).</summary>
		public RuntimeAnimatorController AddEvent(float time, string method, object argument = null){
			states[states.Count - 1].events.Add(new Event { time = time, method = method, argument = argument });
			return this;
		}

		/// <summary>From a state (null: from any state, checked first) to another when the parameter holds the value
		/// (a bool or an int), or, with no parameter, at the end of the state's clip.</summary>
		public RuntimeAnimatorController AddTransition(string from, string to, string parameter = null, object value = null){
			Transition transition = new Transition { from = states.Find(s => s.name == from), to = states.Find(s => s.name == to), parameter = parameter, value = value };
			transitions.Insert(from == null ? any_count++ : transitions.Count, transition);
			return this;
		}
	}

	/// <summary>Keeps its parameters and runs the controller it is given; with none it has no state and fires nothing.</summary>
	public class Animator : Behaviour {
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		RuntimeAnimatorController controller;
		RuntimeAnimatorController.State state;
		float clock;

		/// <summary>Setting a controller enters its default state.</summary>
		public RuntimeAnimatorController runtimeAnimatorController {
			get { return controller; }
			set {
				controller = value;
				state = null;
				if (value != null && value.states.Count > 0) {
					Enter(value.states[0]);
				}
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex){
			return new AnimatorStateInfo(state == null ? null : "Base Layer." + state.name);
		}

		/// <summary>One frame, after the scripts' Update: the clip runs on (sending the events it passes; a looping
		/// clip starts over), then the first transition that holds, never into the current state, is taken.</summary>
		internal void Animate(){
			if (state == null) {
				return;
			}
			float from = clock;
			clock += Time.deltaTime;
			Fire(from, clock);
			if (state.loop && clock >= state.length) {
				clock -= state.length;
				Fire(-1, clock);
			}
			foreach (RuntimeAnimatorController.Transition transition in controller.transitions) {
				if (transition.to != state && (transition.from == null || transition.from == state) && Holds(transition)) {
					Enter(transition.to);
					return;
				}
			}
		}

		bool Holds(RuntimeAnimatorController.Transition transition){
			if (transition.parameter == null) {
				return !state.loop && clock >= state.length;
			}
			object value;
			parameters.TryGetValue(transition.parameter, out value);
			return Equals(value ?? (transition.value is bool ? (object)false : 0), transition.value);
		}

		void Enter(RuntimeAnimatorController.State next){
			state = next;
			clock = 0;
			Fire(-1, 0);
		}

		/// <summary>Sends the events of the current clip with a time after from, up to until, to this object.</summary>
		void Fire(float from, float until){
			foreach (RuntimeAnimatorController.Event e in state.events) {
				if (e.time > from && e.time <= until) {
					Engine.SendMessage(gameObject, e.method, e.argument, e.argument != null);
				}
			}
		}

		public bool GetBool(string name){
			object value;
			return parameters.TryGetValue(name, out value) && value is bool && (bool)value;
		}

		public int GetInteger(string name){
			object value;
			return parameters.TryGetValue(name, out value) && value is int ? (int)value : 0;
		}

		public void SetBool(string name, bool value){
			parameters[name] = value;
		}

		public void SetFloat(string name, float value){
			parameters[name] = value;
		}

		public void SetInteger(string name, int value){
			parameters[name] = value;
		}
	}

	public struct AnimatorStateInfo {
		readonly string full_name;

		internal AnimatorStateInfo(string full_name){
			this.full_name = full_name;
		}

		public bool IsName(string name){
			return name == full_name;
		}
	}

	public struct WebCamDevice {
	}

	/// <summary>One plain device; the texture shows nothing.</summary>
	public class WebCamTexture : Texture {
		public WebCamTexture(int requestedWidth, int requestedHeight, int requestedFPS){
			name = "webcam";
		}

		public static WebCamDevice[] devices { get { return new WebCamDevice[1]; } }

		internal bool isPlaying { get; private set; }

		/// <summary>Prints when the camera turns on or off; a repeated Play or Stop changes nothing.</summary>
		public void Play(){
			if (!isPlaying) {
				Engine.Output("[webcam] on");
			}
			isPlaying = true;
		}

		public void Stop(){
			if (isPlaying) {
				Engine.Output("[webcam] off");
			}
			isPlaying = false;
		}
	}
}
