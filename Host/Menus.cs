// The menu scenes: play mode, solo stage select, weapon select, loading, clear, result, disconnected, the
// tutorial menu and the enemy carousel, with the inspector values the scripts imply.
using UnityEngine;

public static partial class Scenes {
	static void RegisterMenus(){
		Engine.RegisterScene("PlayModeScene", () => Menu<PlayModeScene>(Make("PlayModeScene", null), "HostScene", "TitleScene", 1).one_play_scene_name = "StageSelectScene");
		Engine.RegisterScene("StageSelectScene", StageSelect);
		Engine.RegisterScene("WeaponSelectScene", WeaponSelect);
		// Back from the loading screen ends any session (changeStage disconnects), so it goes to the title.
		Engine.RegisterScene("RoadScene", () => Menu<RoadScene>(Make("RoadScene", null), null, "TitleScene", 1).font_style = new GUIStyle());
		Engine.RegisterScene("Clear", () => Menu<ClearScene>(Make("Clear", null), "ResultScene", null, 1));
		Engine.RegisterScene("ResultScene", () => Menu<ResultScene>(Make("ResultScene", null), "TitleScene", null, 1));
		Engine.RegisterScene("disconnected", () => Menu<DisconnectedScene>(Make("disconnected", null), null, "TitleScene", 1));
		Engine.RegisterScene("Tutorial_Scene", TutorialMenu);
		Engine.RegisterScene("ExplanTutorialScene", () => Menu<ExplanTutorialScene>(Make("ExplanTutorialScene", null), null, "Tutorial_Scene", 1));
	}

	/// <summary>The solo stage select: the scene script on the MainCamera (the webcam cube and the light are put in
	/// front of it), the Light, and the three boss models.</summary>
	static void StageSelect(){
		Slide_Script slide = Menu<Slide_Script>(Eye(), "WeaponSelectScene", "PlayModeScene", 1);
		slide.one_play_flag = true;
		StageChoice(slide);
	}

	/// <summary>The MainCamera and the Light the stage choice looks with.</summary>
	static GameObject Eye(){
		GameObject eye = Make("Main Camera", "MainCamera");
		eye.transform.position = new Vector3(0, 0, -20);
		eye.AddComponent<Camera>();
		Make("Light", "Light");
		return eye;
	}

	/// <summary>The stage choice of the solo select and the host lobby: the arrows and the three boss models where
	/// Slide_Script puts them, Nimda in front.</summary>
	static GameObject[] StageChoice(Slide_Script slide){
		slide.LeftArrow_Img = Style("Texture/GUI/TuningInsible/arrow_left");
		slide.RightArrow_Img = Style("Texture/GUI/TuningInsible/arrow_right");
		slide.LeftArrow_Img_base = new GUIStyle();
		slide.RightArrow_Img_base = new GUIStyle();
		slide.enemy_name_style = new GUIStyle();
		slide.enemy = new GameObject[] {
			Model("Nimda_anim5", new Vector3(0.47f, -4.7f, -9.6f), slide.max_scale_size),
			Model("panda.Mothon", new Vector3(-3.9f, -0.6f, -2.5f), slide.min_scale_size),
			Model("LoveLetter_fbx03", new Vector3(4.5f, -0.62f, -2.5f), slide.min_scale_size)
		};
		return slide.enemy;
	}

	/// <summary>A boss model as the stage select sees it: the Animator (Select_Flug) and a box 4 wide and 8 tall over
	/// its feet, so that a tap in the middle of the screen finds the model standing in front and misses the small
	/// ones at the sides.</summary>
	static GameObject Model(string name, Vector3 position, Vector3 scale){
		GameObject model = Make(name, null);
		model.transform.position = position;
		model.transform.localScale = scale;
		model.AddComponent<Animator>();
		Collider body = model.AddComponent<Collider>();
		body.size = new Vector3(4, 8, 4);
		body.center = new Vector3(0, 4, 0);
		return model;
	}

	static GUIStyle Style(string texture){
		GUIStyle style = new GUIStyle();
		style.normal.background = Resources.Load(texture) as Texture2D;
		return style;
	}

	/// <summary>Select_Weapon_GUI on one object, SW_Select_Server with its own NetworkView on another (it removes
	/// itself in solo play). Back in team play ends the session, so it goes to the host/join choice.</summary>
	static void WeaponSelect(){
		GameObject menu = Make("WeaponSelectScene", null);
		Select_Weapon_GUI weapon = Menu<Select_Weapon_GUI>(menu, "RoadScene", "HostScene", 2);
		weapon.one_play_back_scene_name = "StageSelectScene";
		weapon.select_style = new GUIStyle();
		GameObject server = Make("SW_Select_Server", null);
		SW_Select_Server select = server.AddComponent<SW_Select_Server>();
		select.base_object = menu;
		select.view = server.AddComponent<NetworkView>();
		weapon.server_object = server;
	}

	static void TutorialMenu(){
		TutorialScene menu = Menu<TutorialScene>(Make("Tutorial_Scene", null), null, "TitleScene", 2);
		menu.start_icon_img = new GUIStyle[] { new GUIStyle(), new GUIStyle(), new GUIStyle(), new GUIStyle() };
		menu.next_scene_name = new string[] { "BasicScene", "BladerScene", "GunnerScene", "ExplanTutorialScene" };
	}
}
