// The scenes and prefabs of the game as the host registers them: which objects, which components, which
// inspector values. The values come from what the scripts imply; the host holds no game logic.
using UnityEngine;

public static partial class Scenes {
	static bool registered;

	public static void Register(){
		if (registered) {
			return;
		}
		registered = true;
		Engine.RegisterScene("TitleScene", Title);
		RegisterMenus();
		RegisterLobby();
		RegisterPrefabs();
		Engine.RegisterScene("NimdaStage", NimdaStage);
		Engine.RegisterScene("PandaStage", PandaStage);
		Engine.RegisterScene("LoveLetterStage", LoveLetterStage);
		Engine.RegisterScene("BasicScene", BasicLesson);
		Engine.RegisterScene("BladerScene", BladeLesson);
		Engine.RegisterScene("GunnerScene", GunLesson);
	}

	static GameObject Make(string name, string tag){
		GameObject go = new GameObject(name);
		if (tag != null) {
			go.tag = tag;
		}
		return go;
	}

	/// <summary>A menu scene's script with the inspector values every SceneBase screen needs.</summary>
	static T Menu<T>(GameObject go, string next, string back, float change_time) where T : SceneBase {
		T scene = go.AddComponent<T>();
		scene.next_scene = next;
		scene.back_scene = back;
		scene.start_time = 1;
		scene.change_time = change_time;
		Scene2DBase menu = scene as Scene2DBase;
		if (menu != null) {
			menu.text_style = new GUIStyle();
		}
		return scene;
	}

	static void Title(){
		GameObject title = Make("TitleScene", null);
		Menu<TitleScene>(title, "PlayModeScene", null, 2).tutorial_scene_name = "Tutorial_Scene";
		title.AddComponent<Window_Ratio>();
		Make("GameData", "GameData").AddComponent<GameData>();

		// The select sound, kept across the menus and dropped when a stage loads.
		GameObject se = Make("selectAudioSE", "selectAudioSE");
		AudioClip select = new AudioClip();
		select.name = "select";
		se.AddComponent<AudioSource>().clip = select;
		se.AddComponent<UseAudio>();
		DeleteContorller keeper = se.AddComponent<DeleteContorller>();
		keeper.tag_name = new string[] { "selectAudioSE" };
		keeper.scene_name = new string[] { "NimdaStage", "PandaStage", "LoveLetterStage" };
	}
}
