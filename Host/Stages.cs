// The three battle stages: the network host that spawns the player, the score, combo and status keepers, the
// Ready/Go overlay and the boss. The player spawns at the origin facing +z; the boss stands 25 ahead facing it.
using UnityEngine;

public static partial class Scenes {
	static void Stage(AI_Base boss){
		GameObject network = Make("Network", "Network");
		network.AddComponent<NetworkView>();
		network.AddComponent<NetworkController>().enemyAI = boss;
		boss.enabled = false;

		GameObject data = Make("GameData", "GameData");
		data.AddComponent<GameData>();
		data.AddComponent<Window_Ratio>();

		GameObject score_object = Make("Score", "Score");
		score_object.AddComponent<NetworkView>();
		Score score = score_object.AddComponent<Score>();
		score.rankLimit = new int[] { 12000, 10000, 8000, 6000 };
		score.tweetButton = new GUIStyle();

		GameObject combo_object = Make("ComboGUI", "ComboGUI");
		Combo_GUI combo = combo_object.AddComponent<Combo_GUI>();
		combo.C_GUI = combo_object.AddComponent<GUITexture>();
		combo.first_UI_Scale = 0.1f;
		combo.Speed_UI_Scale = 0.05f;

		Make("AllPlayerStatus", null).AddComponent<AllPlayerStatus>();
		Make("Light", "Light");
		Make("StartPlayUI", null).AddComponent<StartPlayUI_2>();
	}

	/// <summary>The boss root: status, hp gauge, animator and network view, 25 ahead of the player, facing it.</summary>
	static GameObject Boss(string name, string gauge_name){
		GameObject boss = Make(name, "EnemyBase");
		boss.transform.position = new Vector3(0, 0, 25);
		boss.transform.rotation = Quaternion.Euler(0, 180, 0);
		Enemy_StatusKeeper status = boss.AddComponent<Enemy_StatusKeeper>();
		status.max_hp = 1800;
		status.pile_damage_max = 100;
		boss.AddComponent<NetworkView>();
		boss.AddComponent<Animator>();
		Inzible_HP_Gauge gauge = boss.AddComponent<Inzible_HP_Gauge>();
		gauge.InzibleName = gauge_name;
		gauge.nameStayle = new GUIStyle();
		// The body and one smaller armoured part in front of it, to its left as the player sees it; the body's
		// front is 17 from the player, in reach of the bullets (25) and of the blade (15 ahead, 4 deep).
		Part(boss, "Body", new Vector3(0, 0, 0), new Vector3(16, 20, 16), 0, 300);
		Part(boss, "Arm", new Vector3(5, 0, 9), new Vector3(4, 6, 2), 20, 100);
		return boss;
	}

	static void Part(GameObject boss, string name, Vector3 center, Vector3 size, float cut, float hp){
		GameObject part = Make(name, "EnemyParts");
		part.transform.parent = boss.transform;
		part.transform.localPosition = center;
		part.transform.localEulerAngles = Vector3.zero;
		part.AddComponent<Collider>().size = size;
		part.AddComponent<NetworkView>();
		Enemy_Parts_Damage damage = part.AddComponent<Enemy_Parts_Damage>();
		damage.enemy_status = boss.GetComponent<Enemy_StatusKeeper>();
		damage.cutDamage = cut;
		damage.parts_hp = hp;
	}

	/// <summary>A plain child the AI arms and moves; the bosses' issue gives each its hitbox.</summary>
	static GameObject Plain(GameObject boss, string name){
		GameObject plain = Make(name, null);
		plain.transform.parent = boss.transform;
		plain.transform.localPosition = Vector3.zero;
		plain.AddComponent<Collider>().enabled = false;
		return plain;
	}

	static void NimdaStage(){
		GameObject boss = Boss("Nimda", "ニムダ");
		boss.AddComponent<NImdaAnimation>().Nimda_Animator = boss.GetComponent<Animator>();
		Nimda_AI ai = boss.AddComponent<Nimda_AI>();
		boss.GetComponent<NetworkView>().observed = ai;
		ai.headObject = Plain(boss, "head");
		ai.Tolnade_Object = new GameObject[2];
		ai.tail_Objects = new GameObject[] { Plain(boss, "tail1"), Plain(boss, "tail2"), Plain(boss, "tail3"), Plain(boss, "tail4") };
		ai.Sphere_Bariar = Plain(boss, "bariar");
		ai.Razer_Object = Plain(boss, "razer");
		Stage(ai);
	}

	static void PandaStage(){
		GameObject boss = Boss("Panda", "パンダ");
		PandaAniaton animation = boss.AddComponent<PandaAniaton>();
		animation.animator = boss.GetComponent<Animator>();
		Panda_AI ai = boss.AddComponent<Panda_AI>();
		ai.enemy_status = boss.GetComponent<Enemy_StatusKeeper>();
		ai.headObject = Plain(boss, "head");
		ai.left_hand_object = Plain(boss, "left_hand");
		ai.right_hand_object = Plain(boss, "right_hand");
		ai.taile_base = Plain(boss, "taile_base");
		Stage(ai);
	}

	static void LoveLetterStage(){
		GameObject boss = Boss("LoveLetter", "ラブレター");
		Love_AI ai = boss.AddComponent<Love_AI>();
		ai.guard_object = Plain(boss, "guard");
		Stage(ai);
	}
}
