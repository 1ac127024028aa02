// Stand-in for the Unity engine: renderers, particles, the animator and the webcam, kept plain (nothing is drawn).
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

	/// <summary>Keeps its parameters; no controller runs, so it has no state and fires no clip events.</summary>
	public class Animator : Behaviour {
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex){
			return new AnimatorStateInfo();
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
		public bool IsName(string name){
			return false;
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
