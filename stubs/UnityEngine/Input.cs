// Stand-in for the Unity engine: Input (mouse, keys, touches, gyro, compass), fed by the host through Engine.
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		A = 97,
		D = 100,
		S = 115,
		W = 119,
		Z = 122,
	}

	public struct Touch {
		internal Vector2 touch_position;

		public Vector2 position { get { return touch_position; } }
	}

	public class Gyroscope {
		internal Vector3 acceleration, down = new Vector3(0, 0, 0);

		public bool enabled { get; set; }
		public Vector3 userAcceleration { get { return acceleration; } }
		public Vector3 gravity { get { return down; } }
	}

	public class Compass {
		internal float heading;

		public bool enabled { get; set; }
		public float magneticHeading { get { return heading; } }
	}

	public static class Input {
		// Host events: 0 move, 1 press, 2 release, 3 typed text (the next of texts). At most one press, release or text
		// a frame, so a click spans two frames and text typed after it reaches the field it focused.
		static readonly Queue<float[]> events = new Queue<float[]>();
		internal static readonly Queue<string> texts = new Queue<string>();
		static Vector3 mouse;
		static bool held, down, up;
		internal static Vector3 press_position;
		internal static readonly HashSet<KeyCode> keys_down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> frame_keys = new HashSet<KeyCode>();
		internal static Touch[] touch_list = new Touch[0];
		// Host readings queued one a frame: the fingers on the screen and the device's user acceleration.
		static readonly Queue<Touch[]> touch_frames = new Queue<Touch[]>();
		static readonly Queue<Vector3> acceleration_frames = new Queue<Vector3>();
		static Gyroscope gyro_device = new Gyroscope();
		static Compass compass_device = new Compass();

		public static Vector3 mousePosition { get { return mouse; } }

		public static bool GetMouseButton(int button){
			return button == 0 && held;
		}

		public static bool GetMouseButtonDown(int button){
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button){
			return button == 0 && up;
		}

		public static bool GetKey(KeyCode key){
			return frame_keys.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key){
			return frame_keys.Contains(key);
		}

		public static Touch[] touches { get { return (Touch[])touch_list.Clone(); } }
		public static int touchCount { get { return touch_list.Length; } }
		public static Gyroscope gyro { get { return gyro_device; } }
		public static Compass compass { get { return compass_device; } }

		internal static void Queue(int kind, float x, float y){
			events.Enqueue(new float[] { kind, x, y });
		}

		/// <summary>Each frame takes the next queued fingers (the last ones stay) and acceleration (zero at rest).</summary>
		internal static void NextFrame(){
			if (touch_frames.Count > 0) {
				touch_list = touch_frames.Dequeue();
			}
			gyro_device.acceleration = acceleration_frames.Count > 0 ? acceleration_frames.Dequeue() : Vector3.zero;
			down = up = false;
			frame_keys.Clear();
			frame_keys.UnionWith(keys_down);
			keys_down.Clear();
			while (events.Count > 0 && !down && !up && GUI.typed.Length == 0) {
				float[] e = events.Dequeue();
				if (e[0] == 3) {
					GUI.typed = texts.Dequeue();
					continue;
				}
				if (e[0] == 2) {
					up = held;
					held = false;
					continue;
				}
				mouse = new Vector3(e[1], e[2], 0);
				if (e[0] == 1 && !held) {
					held = down = true;
					press_position = mouse;
				}
			}
		}

		internal static void QueueTouches(Vector2[] fingers){
			Touch[] frame = new Touch[fingers.Length];
			for (int i = 0; i < fingers.Length; i++) {
				frame[i].touch_position = fingers[i];
			}
			touch_frames.Enqueue(frame);
		}

		internal static void QueueAcceleration(Vector3 reading){
			acceleration_frames.Enqueue(reading);
		}

		internal static void Reset(){
			events.Clear();
			texts.Clear();
			mouse = press_position = Vector3.zero;
			held = down = up = false;
			keys_down.Clear();
			frame_keys.Clear();
			touch_list = new Touch[0];
			touch_frames.Clear();
			acceleration_frames.Clear();
			gyro_device = new Gyroscope();
			compass_device = new Compass();
		}
	}
}
