// The team lobby: HostScene (make a room or join), ServerScene (the host's lobby: its IP, the joined players, the
// stage) and ClientScene (the guest's lobby: the four IP fields, Connect, Next, the wait for the host).
using UnityEngine;

public static partial class Scenes {
	static void RegisterLobby(){
		Engine.RegisterScene("HostScene", Host);
		Engine.RegisterScene("ServerScene", ServerLobby);
		Engine.RegisterScene("ClientScene", ClientLobby);
		Engine.RegisterPrefab("PreFab/Player/Cameara_Cube", CameraCube);
	}

	static void Host(){
		HostScene scene = Menu<HostScene>(Make("HostScene", null), "ServerScene", "PlayModeScene", 1);
		scene.ip_scene_name = "ClientScene";
		scene.host_button_pos_x = 2.5f;
		scene.host_button_pos_y = 20;
		scene.guest_button_pos_x = 52.5f;
		scene.guest_button_pos_y = 20;
	}

	static void ServerLobby(){
		GameObject lobby = Make("ServerScene", null);
		TeamPlayServeScene_A steps = lobby.AddComponent<TeamPlayServeScene_A>();
		Menu<IPSettingScene>(lobby, null, "HostScene", 1).font = new GUIStyle();
		Slide_Script slide = Menu<Slide_Script>(lobby, "WeaponSelectScene", "HostScene", 1);
		slide.LeftArrow_Img = new GUIStyle();
		slide.RightArrow_Img = new GUIStyle();
		slide.LeftArrow_Img_base = new GUIStyle();
		slide.RightArrow_Img_base = new GUIStyle();
		slide.enemy_name_style = new GUIStyle();

		GameObject server = Make("Server_EnemySelect", null);
		server.AddComponent<NetworkView>();
		steps.server = server.AddComponent<Server_EnemySelect>();
		steps.enemy = slide.enemy = BossModels();
	}

	static void ClientLobby(){
		GameObject lobby = Make("ClientScene", null);
		TeamPlayClientScene steps = lobby.AddComponent<TeamPlayClientScene>();
		IPSelectScene ip = Menu<IPSelectScene>(lobby, null, "HostScene", 1);
		ip.font = new GUIStyle();
		LoadScene load = Menu<LoadScene>(lobby, "WeaponSelectScene", "HostScene", 1);

		GameObject client = Make("Client_EnemySelect", null);
		client.AddComponent<NetworkView>();
		steps.client = ip.client = load.client = client.AddComponent<Client_EnemySelect>();
	}

	/// <summary>The three boss models of the stage choice, Nimda centred in front of the camera, a tap on the centre hits it.</summary>
	static GameObject[] BossModels(){
		GameObject camera = Make("Main Camera", "MainCamera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0.47f, -3, -22);
		GameObject light = Make("Light", "Light");
		light.transform.position = new Vector3(0, 30, -30);

		string[] names = { "Nimda_anim5", "panda.Mothon", "LoveLetter_fbx03" };
		Vector3[] places = { new Vector3(0.47f, -4.7f, -9.6f), new Vector3(-3.9f, -0.6f, -2.5f), new Vector3(4.5f, -0.62f, -2.5f) };
		GameObject[] models = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			models[i] = Make(names[i], null);
			models[i].transform.position = places[i];
			models[i].transform.localScale = i == 0 ? new Vector3(1, 1, 1) : new Vector3(0.2f, 0.2f, 1);
			models[i].AddComponent<Animator>();
			models[i].AddComponent<Collider>().size = new Vector3(6, 6, 6);
		}
		return models;
	}

	/// <summary>The webcam's screen, placed far ahead by the scripts.</summary>
	static GameObject CameraCube(){
		GameObject cube = Make("Cameara_Cube", null);
		cube.AddComponent<Renderer>();
		return cube;
	}
}
