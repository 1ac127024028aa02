// The team lobby: HostScene (make a room or join), ServerScene (the host's lobby: its IP, the joined players, the
// stage) and ClientScene (the guest's lobby: the four IP fields, Connect, Next, the wait for the host).
using UnityEngine;

public static partial class Scenes {
	static void RegisterLobby(){
		Engine.RegisterScene("HostScene", Host);
		Engine.RegisterScene("ServerScene", ServerLobby);
		Engine.RegisterScene("ClientScene", ClientLobby);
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
		Eye();

		GameObject server = Make("Server_EnemySelect", null);
		server.AddComponent<NetworkView>();
		steps.server = server.AddComponent<Server_EnemySelect>();
		steps.enemy = StageChoice(slide);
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
}
