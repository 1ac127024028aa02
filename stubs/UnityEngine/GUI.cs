// Stand-in for the Unity engine: immediate-mode GUI. Draws are recorded for the host; buttons and text fields answer its mouse.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum ScaleMode {
		StretchToFill = 0,
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;

		internal GUIStyle Copy(){
			GUIStyle copy = new GUIStyle();
			copy.normal.background = normal.background;
			copy.fontSize = fontSize;
			return copy;
		}
	}

	/// <summary>Read from a skin file: one custom style a line, named by the line.</summary>
	public class GUISkin : Object {
		public GUIStyle textField = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];

		internal static GUISkin Read(string file){
			GUISkin skin = new GUISkin();
			skin.name = Path.GetFileNameWithoutExtension(file);
			List<GUIStyle> styles = new List<GUIStyle>();
			foreach (string line in File.ReadAllLines(file)) {
				if (line.Trim().Length > 0) {
					styles.Add(new GUIStyle());
				}
			}
			skin.customStyles = styles.ToArray();
			return skin;
		}
	}

	public class GUIText : Behaviour {
		public Color color = Color.white;
		public string text = string.Empty;
	}

	public class GUITexture : Behaviour {
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public static class GUIUtility {
		/// <summary>
		/// The pivot point is ignored here, and angle is only added to a running total that
		/// recorded draws print; Unity rotates GUI.matrix around pivotPoint.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint){
			GUI.Check();
			GUI.rotation += angle;
		}
	}

	public static class GUI {
		public delegate void WindowFunction(int id);

		internal static List<string> draws = new List<string>();
		internal static List<string> last_draws = new List<string>();
		internal static string typed = string.Empty;
		internal static float rotation;
		static bool in_gui;
		static Color current_color = Color.white;
		static int current_depth;
		static Rect? focus;
		// The pressed control, known as Unity knows it by its control ID: the behaviour whose OnGUI draws it and its
		// place among that call's controls, so a button that moves while pressed (a sliding panel) still clicks.
		static (object, int)? hot;
		static object owner;
		static int controls;

		internal static void Check(){
			if (!in_gui) {
				throw new ArgumentException("You can only call GUI functions from inside OnGUI.");
			}
		}

		/// <summary>Global state, readable and settable outside OnGUI too, as in Unity.</summary>
		public static Color color {
			get { return current_color; }
			set { current_color = value; }
		}

		public static int depth {
			get { Check(); return current_depth; }
			set { Check(); current_depth = value; }
		}

		internal static void Reset(){
			hot = null;
			focus = null;
			typed = string.Empty;
			draws = new List<string>();
			last_draws = new List<string>();
		}

		internal static void BeginFrame(){
			draws = new List<string>();
		}

		internal static void BeginCall(object caller){
			owner = caller;
			controls = 0;
			in_gui = true;
			current_color = Color.white;
			current_depth = 0;
			rotation = 0;
		}

		internal static void EndCall(){
			in_gui = false;
		}

		internal static void EndFrame(){
			last_draws = draws;
			typed = string.Empty;
			if (!Input.GetMouseButton(0)) {
				hot = null;
			}
		}

		static void Record(string kind, Rect position, string what){
			Check();
			string line = kind + " " + position + " " + what;
			if (current_color.r != 1 || current_color.g != 1 || current_color.b != 1 || current_color.a != 1) {
				line += " " + current_color;
			}
			if (rotation != 0) {
				line += " rotated " + rotation.ToString("F0");
			}
			if (current_depth != 0) {
				line += " depth " + current_depth;
			}
			draws.Add(line);
		}

		static string Name(Texture image){
			return (object)image == null ? "(none)" : image.name;
		}

		static string Describe(string text, GUIStyle style){
			string what = style == null ? string.Empty : Name(style.normal.background);
			return string.IsNullOrEmpty(text) ? what : what + " \"" + text + "\"";
		}

		static Vector3 GuiMouse(Vector3 mouse){
			return new Vector3(mouse.x, Screen.height - mouse.y, 0);
		}

		static bool Same(Rect a, Rect b){
			return Math.Abs(a.x - b.x) < 0.5f && Math.Abs(a.y - b.y) < 0.5f && Math.Abs(a.width - b.width) < 0.5f && Math.Abs(a.height - b.height) < 0.5f;
		}

		/// <summary>The first control under a press takes it; true while that press is held over it.</summary>
		static bool Held(Rect position){
			(object, int) id = (owner, controls++);
			Vector3 pressed = GuiMouse(Input.press_position);
			if (Input.GetMouseButtonDown(0) && hot == null && position.Contains(pressed.x, pressed.y)) {
				hot = id;
			}
			Vector3 m = GuiMouse(Input.mousePosition);
			return hot == id && position.Contains(m.x, m.y);
		}

		static bool Clicked(Rect position){
			Held(position);
			Vector3 m = GuiMouse(Input.mousePosition);
			if (Input.GetMouseButtonUp(0) && hot == (owner, controls - 1)) {
				hot = null;
				return position.Contains(m.x, m.y);
			}
			return false;
		}

		public static bool Button(Rect position, Texture image){
			Record("Button", position, Name(image));
			return Clicked(position);
		}

		public static bool Button(Rect position, string text){
			Record("Button", position, "\"" + text + "\"");
			return Clicked(position);
		}

		public static bool Button(Rect position, string text, GUIStyle style){
			Record("Button", position, Describe(text, style));
			return Clicked(position);
		}

		public static bool RepeatButton(Rect position, string text, GUIStyle style){
			Record("RepeatButton", position, Describe(text, style));
			return Held(position) && Input.GetMouseButton(0);
		}

		public static string TextField(Rect position, string text, GUIStyle style){
			Vector3 pressed = GuiMouse(Input.press_position);
			if (Input.GetMouseButtonDown(0) && position.Contains(pressed.x, pressed.y)) {
				focus = position;
			}
			if (focus != null && Same(focus.Value, position) && typed.Length > 0) {
				foreach (char ch in typed) {
					if (ch == '\b') {
						text = text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
					} else {
						text += ch;
					}
				}
				typed = string.Empty;
			}
			Record("TextField", position, "\"" + text + "\"" + (focus != null && Same(focus.Value, position) ? " (focused)" : string.Empty));
			return text;
		}

		public static void Box(Rect position, string text){
			Record("Box", position, "\"" + text + "\"");
		}

		public static void Box(Rect position, string text, GUIStyle style){
			Record("Box", position, Describe(text, style));
		}

		public static void Label(Rect position, string text, GUIStyle style){
			Record("Label", position, Describe(text, style));
		}

		public static void DrawTexture(Rect position, Texture image){
			Record("DrawTexture", position, Name(image));
		}

		/// <summary>
		/// scaleMode is ignored here and only the texture's name is recorded; Unity fits the image
		/// to the rect according to the mode.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode){
			Record("DrawTexture", position, Name(image));
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords){
			// Texture coordinates are fractions (a cell of a strip of digits, say), so they print as such.
			Record("DrawTexture", position, Name(image) + string.Format(System.Globalization.CultureInfo.InvariantCulture, " uv ({0:0.##}, {1:0.##}, {2:0.##}x{3:0.##})", texCoords.x, texCoords.y, texCoords.width, texCoords.height));
		}

		/// <summary>
		/// alphaBlend is ignored here; Unity uses it to choose whether the texture is drawn with
		/// alpha blending.
		/// </summary>
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend){
			DrawTextureWithTexCoords(position, image, texCoords);
		}

		/// <summary>Draws the window and runs its function at once.</summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style){
			Record("Window", clientRect, Describe(text, style));
			func(id);
			return clientRect;
		}
	}
}
