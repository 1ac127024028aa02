// Stand-in for the Unity engine: Resources and the asset types (textures, clips, skins) with the audio components.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum TextureFormat {
		RGB24 = 3,
	}

	public class Texture : Object {
	}

	/// <summary>A placeholder image: it keeps its name, its pixels are not kept.</summary>
	public class Texture2D : Texture {
		public Texture2D(int width, int height, TextureFormat format, bool mipmap){
		}

		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps){
		}

		public void SetPixel(int x, int y, Color color){
		}

		public void Apply(){
		}
	}

	public class AudioClip : Object {
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class AsyncOperation {
	}

	public class AudioListener : Behaviour {
	}

	/// <summary>Plays nothing: each Play prints the clip's name.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play(){
			Engine.Output("[audio] " + ((object)clip == null ? "(no clip)" : clip.name) + " on " + gameObject.name);
		}
	}

	public static class Resources {
		static Dictionary<string, string> files;

		/// <summary>A prefab the host registered for the path, else the placeholder file under Resources/, else null.</summary>
		public static Object Load(string path){
			return Engine.LoadAsset(path);
		}

		public static AsyncOperation UnloadUnusedAssets(){
			return new AsyncOperation();
		}

		internal static Object LoadFile(string key){
			if (files == null) {
				files = new Dictionary<string, string>();
				string root = Engine.FindResources();
				if (root != null) {
					foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories)) {
						string relative = Path.GetRelativePath(root, file).Replace('\\', '/');
						files[relative.Substring(0, relative.Length - Path.GetExtension(relative).Length).ToLowerInvariant()] = file;
					}
				}
			}
			string found;
			if (!files.TryGetValue(key, out found)) {
				return null;
			}
			Object asset;
			switch (Path.GetExtension(found).ToLowerInvariant()) {
			case ".png":
				asset = new Texture2D(1, 1, TextureFormat.RGB24, false);
				break;
			case ".wav":
				asset = new AudioClip();
				break;
			case ".guiskin":
				asset = GUISkin.Read(found);
				break;
			default:
				return null;
			}
			asset.name = Path.GetFileNameWithoutExtension(found);
			return asset;
		}
	}
}
