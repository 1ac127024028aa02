// The prefabs the battle scripts load by path: the two player prefabs with their parts, the bullet and blade,
// the cameras, the crystal, the hit sound and the effects. Sizes are in world units.
using UnityEngine;

public static partial class Scenes {
	static void RegisterPrefabs(){
		Engine.RegisterPrefab("PreFab/Player/gunner_player", () => Player(false));
		Engine.RegisterPrefab("PreFab/Player/blader_player", () => Player(true));
		Engine.RegisterPrefab("PreFab/playerAttackBullet", Bullet);
		Engine.RegisterPrefab("Prefab/BladeCollider", Blade);
		Engine.RegisterPrefab("PreFab/rendererObj", () => Trail("rendererObj"));
		Engine.RegisterPrefab("PreFab/rendererObjUp", () => Trail("rendererObjUp"));
		Engine.RegisterPrefab("PreFab/player/subcamera", () => FlatCamera("subcamera"));
		Engine.RegisterPrefab("PreFab/player/effectCamera", () => FlatCamera("effectCamera"));
		Engine.RegisterPrefab("PreFab/Player/Cameara_Cube", () => {
			GameObject cube = Make("Cameara_Cube", null);
			cube.AddComponent<Renderer>();
			return cube;
		});
		Engine.RegisterPrefab("PreFab/Other/crystal", () => {
			GameObject crystal = Make("crystal", null);
			crystal.AddComponent<RetryPlayer>();
			return crystal;
		});
		Engine.RegisterPrefab("PreFab/AudioPre/AudioPre", () => {
			GameObject audio = Make("AudioPre", null);
			audio.AddComponent<AudioSource>();
			audio.AddComponent<UseAudio>();
			audio.AddComponent<DeleteObject>();
			return audio;
		});
		Engine.RegisterPrefab("Effect/Shot_touch_effect", () => Particle("Shot_touch_effect", 0.5f));
		foreach (string effect in new string[] { "NimdaEffect", "LoveEffect", "PandaEffect" }) {
			Engine.RegisterPrefab("Effect/" + effect, () => Particle<HitEffect>(effect, 1));
		}
		Engine.RegisterPrefab("Effect/BreakSample", () => Particle<Auto_DeleteScript>("BreakSample", 2));
		foreach (string boss in new string[] { "Nimda", "Love", "Panda" }) {
			string name = "Dead_Particle" + boss;
			Engine.RegisterPrefab("PreFab/Enemy/" + name, () => Particle<DeadParticleController>(name, 3));
		}
		Engine.RegisterPrefab("PreFab/Enemy/WarpParticles", Warp);
		// The prefabs the bosses hold in inspector fields; the stages load them by these paths, which no script uses.
		Engine.RegisterPrefab("PreFab/Enemy/Tolnade", Tolnade);
		Engine.RegisterPrefab("PreFab/Enemy/Charge", () => Particle<Effect_Charge_Destroy>("Charge", 22));
		Engine.RegisterPrefab("PreFab/Enemy/Ring", () => Particle<Effect_Seed>("Ring", 2));
		Engine.RegisterPrefab("PreFab/Enemy/ShockWave", () => {
			GameObject wave = Particle<Effect_Seed>("ShockWave", 1);
			wave.AddComponent<Collider>().radius = 26;
			wave.AddComponent<Enemy_Attack_Base>();
			return wave;
		});
	}

	/// <summary>The warp: the first effect plays where the boss leaves; when it ends the boss moves and the second plays.</summary>
	static GameObject Warp(){
		GameObject warp = Make("WarpParticles", null);
		warp.AddComponent<WarpParticleController>();
		Particle("WarpParticle1", 1.5f).transform.parent = warp.transform;
		Particle("WarpParticle2", 3).transform.parent = warp.transform;
		return warp;
	}

	/// <summary>A tornado runs ahead; its spinning wind hurts players and falls to five bullets.</summary>
	static GameObject Tolnade(){
		GameObject tolnade = Make("Tolnade", null);
		tolnade.AddComponent<Tolnade_Script>();
		GameObject wind = Make("wind", null);
		wind.transform.parent = tolnade.transform;
		wind.AddComponent<Tolnade_Rotate>();
		wind.AddComponent<Collider>().radius = 3;
		wind.AddComponent<Enemy_Attack_Base>();
		tolnade_Destroy destroy = wind.AddComponent<tolnade_Destroy>();
		destroy.tolnadeParticle = (GameObject)Resources.Load("Effect/NimdaEffect");
		destroy.destroyParticle = (GameObject)Resources.Load("Effect/BreakSample");
		destroy.audioPre = (GameObject)Resources.Load("PreFab/AudioPre/AudioPre");
		destroy.hitSE = Sound(wind, "tolnade_hit");
		return tolnade;
	}

	/// <summary>The local player: its camera is the view; ServerPlayer drives the parts of its weapon type.</summary>
	static GameObject Player(bool blader){
		GameObject player = Make(blader ? "blader_player" : "gunner_player", "MainCamera");
		player.AddComponent<Camera>().fieldOfView = 60;
		player.AddComponent<AudioListener>();
		player.AddComponent<Collider>().radius = 1;
		player.AddComponent<Rigidbody>();
		player.AddComponent<NetworkView>().observed = player.transform;
		ServerPlayer server = player.AddComponent<ServerPlayer>();
		server.job_type = blader;
		Parts(player, server, "TitleScene");
		player.AddComponent<SetStatus>();
		server.gameover_audio = Sound(player, "gameover");
		Weapon(player, server, blader);
		return player;
	}

	/// <summary>The parts of every player (the battle's and the lessons'): status, moving, HUD, camera background
	/// and the quit dialog, which leaves for back_scene.</summary>
	static void Parts(GameObject player, Player owner, string back_scene){
		owner.status = player.AddComponent<Player_Status>();
		owner.pMove = player.AddComponent<p_Move>();
		owner.player_ui = player.AddComponent<PlayerUi>();
		owner.get_camera = player.AddComponent<getCamera>();
		player.AddComponent<GameReturnButton>().back_scene_name = back_scene;
	}

	/// <summary>The blade with its shield sounds, or the gun with its touch effect.</summary>
	static void Weapon(GameObject player, Player owner, bool blader){
		if (blader) {
			owner.attack = player.AddComponent<Blader>();
			Blader_UI ui = player.AddComponent<Blader_UI>();
			ui.shieldGuardSE = Sound(player, "shield_guard");
			ui.shieldBreakSE = Sound(player, "shield_break");
			owner.attack_gui = ui;
		} else {
			Player_Shot shot = player.AddComponent<Player_Shot>();
			shot.max_zoom = 20;
			shot.up_zoom_size = 10;
			shot.dis_size = 20;
			owner.attack = shot;
			owner.attack_gui = player.AddComponent<Player_Shot_Ui>();
			player.AddComponent<ShotTouch>();
		}
	}

	/// <summary>A child with its own AudioSource, so each sound plays its own clip.</summary>
	static UseAudio Sound(GameObject parent, string clip_name){
		GameObject se = Make(clip_name + "SE", null);
		se.transform.parent = parent.transform;
		AudioClip clip = new AudioClip();
		clip.name = clip_name;
		se.AddComponent<AudioSource>().clip = clip;
		return se.AddComponent<UseAudio>();
	}

	static GameObject Bullet(){
		GameObject bullet = Make("playerAttackBullet", "Bullet");
		bullet.AddComponent<Collider>().radius = 0.5f;
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<Player_Attack_Send_Damage>();
		bullet.AddComponent<p_Bullet>();
		return bullet;
	}

	/// <summary>The blade's hit box; Blader_Action sweeps it across the view, 15 ahead of the player.</summary>
	static GameObject Blade(){
		GameObject blade = Make("BladeCollider", "Blader");
		blade.AddComponent<Renderer>();
		blade.AddComponent<Collider>().size = new Vector3(4, 4, 8);
		blade.AddComponent<Rigidbody>();
		blade.AddComponent<Player_Attack_Send_Damage_Blader>();
		return blade;
	}

	static GameObject Trail(string name){
		GameObject trail = Make(name, null);
		trail.AddComponent<TrailRenderer>();
		return trail;
	}

	/// <summary>Maps touches to a flat plane (the swipe and the touch effect); it is not the view.</summary>
	static GameObject FlatCamera(string name){
		GameObject flat = Make(name, null);
		Camera camera = flat.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 5;
		return flat;
	}

	static GameObject Particle(string name, float duration){
		GameObject effect = Make(name, null);
		effect.AddComponent<ParticleSystem>().duration = duration;
		return effect;
	}

	/// <summary>An effect whose script removes it once its particles are gone.</summary>
	static GameObject Particle<T>(string name, float duration) where T : Component {
		GameObject effect = Particle(name, duration);
		effect.AddComponent<T>();
		return effect;
	}
}
