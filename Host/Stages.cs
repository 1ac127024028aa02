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
		GameObject part = Hitbox<Enemy_Parts_Damage>(boss, name, center, size);
		part.tag = "EnemyParts";
		part.AddComponent<NetworkView>();
		Enemy_Parts_Damage damage = part.GetComponent<Enemy_Parts_Damage>();
		damage.enemy_status = boss.GetComponent<Enemy_StatusKeeper>();
		damage.cutDamage = cut;
		damage.parts_hp = hp;
	}

	/// <summary>A child at a local position (the boss's front is +z).</summary>
	static GameObject Child(GameObject parent, string name, Vector3 position){
		GameObject child = Make(name, null);
		child.transform.parent = parent.transform;
		child.transform.localPosition = position;
		child.transform.localEulerAngles = Vector3.zero;
		return child;
	}

	/// <summary>A child with a box collider and the script that arms it.</summary>
	static GameObject Hitbox<T>(GameObject parent, string name, Vector3 position, Vector3 size) where T : Component {
		GameObject hitbox = Child(parent, name, position);
		hitbox.AddComponent<Collider>().size = size;
		hitbox.AddComponent<T>();
		return hitbox;
	}

	static GameObject Asset(string path){
		return (GameObject)Resources.Load(path);
	}

	// Nimda picks by the target's distance: the tails and shock wave under 26, the threat and rush 26 to 40, the
	// tornados 40 to 50. The head grows for the rush; the barrier wraps the body; the laser reaches 50 ahead.
	static void NimdaStage(){
		GameObject boss = Boss("Nimda", "ニムダ");
		boss.AddComponent<NImdaAnimation>().Nimda_Animator = boss.GetComponent<Animator>();
		boss.GetComponent<Animator>().runtimeAnimatorController = NimdaController();
		Nimda_AI ai = boss.AddComponent<Nimda_AI>();
		boss.GetComponent<NetworkView>().observed = ai;
		ai.run_spd = 0.2f;
		ai.headObject = Hitbox<Panda_head>(boss, "head", new Vector3(0, 0, 9), new Vector3(2, 2, 2));
		ai.headObject.transform.localScale = new Vector3(1.5f, 5, 1);
		ai.headObject.GetComponent<Panda_head>().base_enemy = boss;
		ai.Tolnade_Object = new GameObject[] { Asset("PreFab/Enemy/Tolnade"), Asset("PreFab/Enemy/Tolnade") };
		ai.Particle_Charge = Asset("PreFab/Enemy/Charge");
		ai.Particle_Ring = Asset("PreFab/Enemy/Ring");
		ai.Effect_SW = Asset("PreFab/Enemy/ShockWave");
		ai.tail_Objects = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			ai.tail_Objects[i] = Hitbox<Tail_Attack_Direct>(boss, "tail" + (i + 1), new Vector3(i < 2 ? -7 : 7, 0, i % 2 == 0 ? 12 : 20), new Vector3(4, 4, 8));
		}
		ai.Sphere_Bariar = Hitbox<Bariar_Nimda>(boss, "bariar", Vector3.zero, Vector3.zero);
		ai.Sphere_Bariar.GetComponent<Collider>().radius = 13;
		Bariar_Nimda bariar = ai.Sphere_Bariar.GetComponent<Bariar_Nimda>();
		bariar.particle_bariar = Asset("Effect/NimdaEffect");
		bariar.reflectSE = Sound(ai.Sphere_Bariar, "reflect");
		ai.Razer_Object = Hitbox<Enemy_Attack_Direct>(boss, "razer", new Vector3(0, 0, 30), new Vector3(4, 20, 40));
		ai.Razer_Object.tag = "RazerObject";
		ai.Razer_Object.AddComponent<Razer_Script>();
		Child(ai.Razer_Object, "pPlane1", Vector3.zero).AddComponent<Renderer>();
		Child(ai.Razer_Object, "pPlane2", Vector3.zero).AddComponent<Renderer>();
		Stage(ai);
	}

	// Panda picks by the target's distance and side: the claws under 2.5 ahead, the head butt of the rush, the tail
	// behind, the tail's spikes (tagged TailePoint) driven down 9.5 to 13 ahead by the knife.
	static void PandaStage(){
		GameObject boss = Boss("Panda", "パンダ");
		// Its view keeps its Transform in step (Unity's default observed), so a guest's Panda stands where the host's does.
		boss.GetComponent<NetworkView>().observed = boss.transform;
		PandaAniaton animation = boss.AddComponent<PandaAniaton>();
		animation.animator = boss.GetComponent<Animator>();
		Panda_AI ai = boss.AddComponent<Panda_AI>();
		animation.base_controller = ai.base_controller = PandaController();
		animation.connected_controller = ai.connected_controller = PandaConnectedController();
		ai.enemy_status = boss.GetComponent<Enemy_StatusKeeper>();
		ai.headObject = Hitbox<Panda_head>(boss, "head", new Vector3(0, 0, 0.5f), new Vector3(4, 4, 1));
		ai.headObject.GetComponent<Panda_head>().base_enemy = boss;
		ai.left_hand_object = Hitbox<Enemy_Attack_Direct>(boss, "left_hand", new Vector3(-1, 0, 1.5f), new Vector3(2, 4, 2));
		ai.right_hand_object = Hitbox<Enemy_Attack_Direct>(boss, "right_hand", new Vector3(1, 0, 1.5f), new Vector3(2, 4, 2));
		ai.taile_base = Hitbox<Panda_tail>(boss, "taile_base", new Vector3(0, 0, -3), new Vector3(4, 4, 4));
		for (int i = 0; i < 3; i++) {
			Hitbox<Tail_Attack_Direct>(boss, "spike" + (i + 1), new Vector3(2 * i - 2, 0, 11), new Vector3(2, 4, 3)).tag = "TailePoint";
		}
		ai.menaceAudio = Sound(boss, "menace");
		ai.deadAudio = Sound(boss, "panda_dead");
		ai.frinchAudio = Sound(boss, "flinch");
		ai.nockdownAudio = Sound(boss, "knockdown");
		ai.terrswingAudio = Sound(boss, "tear_swing");
		Stage(ai);
	}

	// Love Letter picks by the target's distance: the punch and the spinning cloak under 20, the aero kick under
	// 15, the beam under 30, the rocket punch (the hand grown fourfold) beyond 30. The guard takes bullets aside.
	static void LoveLetterStage(){
		GameObject boss = Boss("LoveLetter", "ラブレター");
		boss.GetComponent<Animator>().runtimeAnimatorController = LoveLetterController();
		Love_AI ai = boss.AddComponent<Love_AI>();
		ai.Hand_object = Child(boss, "hand", new Vector3(0, 0, 2));
		ai.rocket_punch_object = Hitbox<Enemy_Attack_Direct>(ai.Hand_object, "rocket_punch", new Vector3(0, 0, 8), new Vector3(2, 2, 2));
		ai.punch_object = Hitbox<Enemy_Attack_Direct>(boss, "punch", new Vector3(0, 0, 14), new Vector3(4, 6, 12));
		ai.aero_kick_object = Hitbox<Enemy_Attack_Direct>(boss, "aero_kick", new Vector3(0, 0, 11), new Vector3(4, 6, 8));
		ai.aero_kick_object.GetComponent<Collider>().enabled = false;
		ai.cloak_object = Hitbox<Enemy_Attack_Direct>(boss, "cloak", Vector3.zero, Vector3.zero);
		ai.cloak_object.GetComponent<Collider>().radius = 20;
		ai.beam_object = Hitbox<Enemy_Attack_Direct>(boss, "beam_hit", new Vector3(0, 0, 18), new Vector3(4, 6, 24));
		GameObject beams = Child(boss, "beam", new Vector3(0, 0, 18));
		beams.tag = "BeamObject";
		Beam_Script beam = beams.AddComponent<Beam_Script>();
		GameObject[] rays = new GameObject[7];
		for (int i = 0; i < 7; i++) {
			rays[i] = Child(beams, "beam" + i, Vector3.zero);
			rays[i].AddComponent<Renderer>();
		}
		beam.beam = rays[0];
		beam.beam1 = rays[1];
		beam.beam2 = rays[2];
		beam.beam3 = rays[3];
		beam.beam4 = rays[4];
		beam.beam5 = rays[5];
		beam.beam6 = rays[6];
		ai.guard_object = Hitbox<Bariar_Nimda>(boss, "guard", new Vector3(-5, 0, 9), new Vector3(3, 6, 2));
		ai.guard_object.GetComponent<Bariar_Nimda>().reflectSE = Sound(ai.guard_object, "reflect");
		Stage(ai);
	}
}
