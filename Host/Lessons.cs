// The three lessons: the lesson script and its messages on the ClientPlayer object (its weapon, status and
// moving parts as in battle), the goal text, and the markers or targets. The player stands at the origin facing
// +z (heading 0); headings below are compass degrees seen from the origin.
using System;
using UnityEngine;

public static partial class Scenes {
	/// <summary>The goal text, game data, score and light of a lesson, and its player with the message scripts.</summary>
	static ClientPlayer Learner(){
		GameObject goal = Make("ExUi", "ExUi");
		goal.AddComponent<UIText>().text = goal.AddComponent<GUIText>();
		GameObject data = Make("GameData", "GameData");
		data.AddComponent<GameData>();
		data.AddComponent<Window_Ratio>();
		Make("Score", "Score").AddComponent<Score>();
		Make("Light", "Light");

		GameObject player = Make("ClientPlayer", "MainCamera");
		player.AddComponent<Camera>().fieldOfView = 60;
		player.AddComponent<AudioListener>();
		ClientPlayer client = player.AddComponent<ClientPlayer>();
		Parts(player, client, "Tutorial_Scene");
		player.AddComponent<TutorialString>().string_animation = player.AddComponent<StringAnimation>();
		return client;
	}

	/// <summary>A plain object that is seen (a Renderer), at the heading and distance from the point z ahead.</summary>
	static GameObject Marker(string name, float heading, float distance, float z){
		GameObject marker = Make(name, null);
		double angle = heading * Math.PI / 180;
		marker.transform.position = new Vector3((float)(distance * Math.Sin(angle)), 0, (float)(z + distance * Math.Cos(angle)));
		marker.AddComponent<Renderer>();
		return marker;
	}

	/// <summary>A target, hidden until its mission: the root (EnemyBase) takes the attacker's number, its part
	/// (EnemyParts, a sphere of radius 3) falls to any hit of a bullet or the blade.</summary>
	static GameObject Target(float heading, float distance){
		GameObject target = Marker("Target", heading, distance, 0);
		target.tag = "EnemyBase";
		target.AddComponent<Tutorial_Statu>();
		GameObject part = Make("TargetPart", "EnemyParts");
		part.transform.parent = target.transform;
		part.transform.localPosition = Vector3.zero;
		part.AddComponent<Collider>().radius = 3;
		Tutorial_Parts parts = part.AddComponent<Tutorial_Parts>();
		parts.base_object = target;
		parts.dead_add_time = 0.5f;
		target.SetActive(false);
		return target;
	}

	/// <summary>Targets at the headings, each the next one farther away.</summary>
	static GameObject[] Targets(float distance, float farther, params float[] headings){
		GameObject[] targets = new GameObject[headings.Length];
		for (int i = 0; i < headings.Length; i++) {
			targets[i] = Target(headings[i], distance + farther * i);
		}
		return targets;
	}

	/// <summary>Walk to the marker 60 ahead (within 50), find the markers at 90, 180 and 270 degrees (100 away from
	/// where that walk ends, 10 ahead), then walk back to full hp.</summary>
	static void BasicLesson(){
		ClientPlayer player = Learner();
		player.attack = player.gameObject.AddComponent<Player_Attack>();
		player.attack_gui = player.gameObject.AddComponent<Player_Attack_GUI>();
		BasicScene lesson = player.gameObject.AddComponent<BasicScene>();
		lesson.status = player.status;
		lesson.mark_object = Marker("Marker", 0, 60, 0);
		lesson.mark_object.renderer.enabled = false;
		for (int i = 0; i < 3; i++) {
			GameObject marker = Marker("RotationMarker" + i, 90 * (i + 1), 100, 10);
			lesson.rotaion_object[i] = marker.AddComponent<RotationObject>();
			lesson.rotaion_object[i].player = player.gameObject;
			marker.SetActive(false);
		}
	}

	/// <summary>One target 15 ahead, in the blade's reach, then three at 0, 90 and 270 degrees, then at 270, 0 and 90,
	/// 14, 15 and 16 away: the blade aims at the nearest, so each group falls in turn from where the player looks.</summary>
	static void BladeLesson(){
		ClientPlayer player = Learner();
		Weapon(player.gameObject, player, true);
		BladerScene lesson = player.gameObject.AddComponent<BladerScene>();
		lesson.blader_status = player.gameObject.AddComponent<BladerStatus>();
		lesson.blader_status.enabled = false;
		lesson.first_mission_object = Target(0, 15);
		lesson.second_mission_object = Targets(14, 1, 0, 90, 270);
		lesson.third_mission_object = Targets(14, 1, 270, 0, 90);
	}

	/// <summary>One target 20 ahead, in the bullets' reach (25), then three at 330, 0 and 30 degrees, then three at
	/// 345, 0 and 15, where the powered-up fan hits all three with one shot.</summary>
	static void GunLesson(){
		ClientPlayer player = Learner();
		Weapon(player.gameObject, player, false);
		GunnerScene lesson = player.gameObject.AddComponent<GunnerScene>();
		lesson.shot_status = player.gameObject.AddComponent<ShotStatus>();
		lesson.shot_status.enabled = false;
		lesson.first_mission_object = Target(0, 20);
		lesson.second_mission_object = Targets(20, 0, 330, 0, 30);
		lesson.third_mission_object = Targets(20, 0, 345, 0, 15);
	}
}
