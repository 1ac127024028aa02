// The three bosses on their registered stages, their animators running the host's controllers: what each picks for
// a player near, far and behind and what its hitboxes do, then the rules they rest on.
using System;
using UnityEngine;
using Xunit;

public class BossTests {
	static GameObject Player { get { return GameObject.Find("A"); } }
	static Player_Status Status { get { return Player.GetComponent<Player_Status>(); } }
	static GameObject Boss { get { return GameObject.FindWithTag("EnemyBase"); } }
	static Enemy_StatusKeeper Keeper { get { return Boss.GetComponent<Enemy_StatusKeeper>(); } }

	/// <summary>Moves the boss so that the player (who keeps to the spot of its last step) stands this far ahead of
	/// it, or behind when negative.</summary>
	static void Place(float ahead){
		Transform boss = Boss.transform;
		boss.position = Player.transform.position - boss.forward * ahead;
	}

	static float Distance { get { return Vector3.Distance(Boss.transform.position, Player.transform.position); } }

	static void Blows(int count){
		for (int i = 0; i < count; i++) {
			Boss.SendMessage("setAttackNumber", 1);
			GameObject.Find("Body").SendMessage("getDamage", 10f);
		}
	}

	static void NoErrors(Game game){
		Assert.DoesNotContain(game.log, line => line.StartsWith("[error]"));
	}

	// ---- one test a boss ----

	[Fact]
	public void PandaWalksToAFarPlayerAndLashesItsTailOnceAtOneBehind(){
		Game game = Game.Stage("PandaStage");
		Panda_AI panda = Boss.GetComponent<Panda_AI>();
		Place(25);
		panda.state = Panda_AI.Move_Type.SEARCH;
		game.Do("wait 0.1");
		Assert.Equal(Panda_AI.Move_Type.ROTATAION, panda.state);
		Assert.Equal(Panda_AI.Move_Type.MOVE, panda.after_state);
		Assert.True(Game.Until(() => panda.state == Panda_AI.Move_Type.MOVE, 2.5f));
		game.Do("wait 2.38");
		Assert.Equal(19, Distance, 1);

		Place(-4);
		panda.state = Panda_AI.Move_Type.SEARCH;
		game.Do("wait 0.1");
		Assert.Equal(Panda_AI.Move_Type.TAIL, panda.state);
		Assert.Equal(90, Status.hp);
		Assert.True(panda.tail_hit_flag);
		game.Do("wait 1.1");
		Assert.Equal(Panda_AI.Move_Type.STANDARD, panda.state);
		Assert.False(GameObject.Find("taile_base").GetComponent<Collider>().enabled);
		Assert.Equal(90, Status.hp);
		NoErrors(game);
	}

	[Fact]
	public void PandasClawsHurtAPlayerJustInFrontBeforeItWarpsAway(){
		Game game = Game.Stage("PandaStage");
		Panda_AI panda = Boss.GetComponent<Panda_AI>();
		// It turns to the player for 1.5 s, then its claws' clip arms the left hand at once; the warp from a
		// player this near comes 1.5 s after it is seen.
		Place(2);
		panda.state = Panda_AI.Move_Type.SEARCH;
		Assert.True(Game.Until(() => Status.hp < 100, 2));
		Assert.Equal(Panda_AI.Move_Type.TEAR, panda.state);
		Assert.Contains("[audio] tear_swing on tear_swingSE", game.log);
		game.Do("wait 1");
		Assert.Equal(90, Status.hp);
		Assert.Equal(40, Distance, 1);
		NoErrors(game);
	}

	[Fact]
	public void NimdaRoarsAtAFarPlayerThenRushesANearOneAndFacesOneBehind(){
		Game game = Game.Stage("NimdaStage");
		Nimda_AI nimda = Boss.GetComponent<Nimda_AI>();
		Place(60);
		Assert.True(Game.Until(() => nimda.state == Nimda_AI.Motion_Type.NORMAL, 4));
		Assert.True(Game.Until(() => nimda.state == Nimda_AI.Motion_Type.MOVE, 6));
		Assert.True(Game.Until(() => nimda.state == Nimda_AI.Motion_Type.STANDARD, 1));
		Assert.InRange(Distance, 49.5f, 50);

		// Behind at 30: it turns toward the player and threatens, then rushes ahead; its head meets the player once.
		Place(-30);
		Assert.True(Game.Until(() => nimda.state == Nimda_AI.Motion_Type.THREAT, 3));
		Assert.InRange(Vector3.Angle(Boss.transform.forward, Player.transform.position - Boss.transform.position), 0, 90);
		Place(30);
		Assert.True(Game.Until(() => nimda.state == Nimda_AI.Motion_Type.RUSH_ATTACK, 2.2f));
		Assert.True(Game.Until(() => Status.hp < 100, 4));
		Assert.Equal(Nimda_AI.Motion_Type.STANDARD, nimda.state);
		game.Do("wait 1");
		Assert.Equal(90, Status.hp);

		// The forced change of target plays the warp.
		nimda.Serch_Time = 0;
		game.Do("wait 0.1");
		Assert.NotNull(GameObject.Find("WarpParticles(Clone)"));
		NoErrors(game);
	}

	[Fact]
	public void LoveLetterTurnsToAPlayerAndRocketPunchesItThenTeleportsNearAFarOne(){
		Game game = Game.Stage("LoveLetterStage");
		// Thirty-two ahead of the player but facing away: it turns, and its rocket punch (the hand grown fourfold)
		// reaches the player once.
		Boss.transform.position = Player.transform.position + new Vector3(0, 0, 32);
		Boss.transform.rotation = Quaternion.identity;
		Assert.True(Game.Until(() => Status.hp < 100, 8));
		Assert.InRange(Vector3.Angle(Boss.transform.forward, Player.transform.position - Boss.transform.position), 0, 5);
		Assert.Contains("rocket_punch_jikkou", game.log);
		game.Do("wait 2");
		Assert.Equal(90, Status.hp);

		Place(45);
		Assert.True(Game.Until(() => Distance < 41, 6));
		NoErrors(game);
	}

	// ---- the rules ----

	[Fact]
	public void PandaWaitsLongerTheHealthierItIs(){
		Game game = Game.Stage("PandaStage");
		Panda_AI panda = Boss.GetComponent<Panda_AI>();
		float[] fractions = { 0.7f, 0.6999f, 0.35f, 0.3499f };
		float[] waits = { 2.6f, 1.3f, 1.3f, 0 };
		for (int i = 0; i < fractions.Length; i++) {
			Place(50);
			Keeper.hp = Keeper.max_hp * fractions[i];
			game.Do("wait 0.1");
			Boss.SendMessage("setFlinch");
			Assert.True(Game.Until(() => panda.state != Panda_AI.Move_Type.FLINCH && panda.state != Panda_AI.Move_Type.STANDARD, 2.5f));
			float start = Time.time;
			Game.Until(() => panda.state != Panda_AI.Move_Type.WAIT_ATTACK, 3);
			Assert.Equal(waits[i], Time.time - start, 1);
		}
	}

	// Below 70 % hp, within 11 searches one takes the farthest gunner as its target without looking around, and so do
	// those in the second after it: a player who was behind and is now 25 ahead is charged, not lashed at.
	[Fact]
	public void BelowSeventyPercentPandaLashesItsTailOnlyAtAPlayerBehindItNow(){
		Game game = Game.Stage("PandaStage");
		Panda_AI panda = Boss.GetComponent<Panda_AI>();
		Keeper.hp = Keeper.max_hp * 0.6f;
		game.Do("wait 0.1");
		Place(-8);
		for (int search = 0; search < 11; search++) {
			panda.state = Panda_AI.Move_Type.SEARCH;
			Engine.Step();
		}
		Place(25);
		panda.state = Panda_AI.Move_Type.SEARCH;
		Engine.Step();
		Assert.Equal(Panda_AI.Move_Type.ROTATAION, panda.state);
		Assert.Equal(Panda_AI.Move_Type.RUSH, panda.after_state);
	}

	[Theory]
	[InlineData("PandaStage", 20.5f, true)]
	[InlineData("PandaStage", 21.5f, false)]
	[InlineData("PandaStage", 91.5f, false)]
	[InlineData("PandaStage", 92.5f, true)]
	[InlineData("NimdaStage", 91.5f, false)]
	[InlineData("NimdaStage", 92.5f, true)]
	[InlineData("LoveLetterStage", 92.5f, true)]
	public void BossesWarpNextToATargetTooNearOrTooFar(string scene, float distance, bool warps){
		Game game = Game.Stage(scene);
		AI_Base ai = Boss.GetComponent<AI_Base>();
		Boss.SendMessage("setFlinch");
		Place(distance);
		ai.targets = Player;
		game.Do("wait 0.1");
		Assert.Equal(warps, GameObject.Find("WarpParticles(Clone)") != null);
		game.Do("wait 1.5");
		Assert.Equal(warps ? 40 : distance, Distance, 1);
		NoErrors(game);
	}

	[Fact]
	public void FiveBulletsDestroyATornado(){
		Game game = Game.Stage("NimdaStage");
		GameObject tolnade = (GameObject)UnityEngine.Object.Instantiate(Boss.GetComponent<Nimda_AI>().Tolnade_Object[0], new Vector3(0, 0, 6), Quaternion.identity);
		tolnade.GetComponent<Tolnade_Script>().enabled = false;
		for (int shot = 0; shot < 4; shot++) {
			game.Do("click 50 50", "wait 0.3");
		}
		game.Do("wait 1");
		Assert.Equal(4, game.log.FindAll(line => line == "[audio] tolnade_hit on tolnade_hitSE").Count);
		Assert.True(tolnade != null);
		game.Do("click 50 50", "wait 1");
		Assert.True(tolnade == null);
		Assert.Contains("[audio] tolnade_Dis on AudioPre(Clone)", game.log);
		Assert.Equal(1800, Keeper.hp);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void BelowFortyPercentTheBarrierStopsAttacksTenSecondsThenTheLaserShowsAndHurts(int type){
		Game game = Game.Stage("NimdaStage", type);
		Nimda_AI nimda = Boss.GetComponent<Nimda_AI>();
		Keeper.hp = 700;
		Assert.True(Game.Until(() => nimda.state == Nimda_AI.Motion_Type.REFLECT, 5));
		float raised = Time.time;
		Action attack = () => game.Do(type == 0 ? new[] { "click 50 50", "wait 4" } : new[] { "press 30 50", "move 70 50", "release", "wait 1" });
		attack();
		Assert.Equal(700, Keeper.hp);
		Assert.Contains("[audio] reflect on reflectSE", game.log);
		Assert.NotNull(GameObject.Find("Charge(Clone)"));

		// The laser shows while the animator plays RAZER_BEAM, and hurts the player who walks into its reach (50).
		Place(53);
		Assert.True(Game.Until(() => nimda.state == Nimda_AI.Motion_Type.RAZER_BEAM, 10));
		Assert.Equal(10, Time.time - raised, 1);
		Assert.True(Game.Until(() => GameObject.Find("pPlane1").GetComponent<Renderer>().enabled, 0.1f));
		for (int steps = 0; steps < 5 && !Game.Until(() => Status.hp < 100, 0.2f); steps++) {
			game.Do("step");
		}
		Assert.Equal(90, Status.hp, 0);
		Place(25);
		attack();
		Assert.True(Keeper.hp < 700);
		Assert.True(Game.Until(() => nimda.state == Nimda_AI.Motion_Type.STANDARD, 2.2f));
		Assert.False(GameObject.Find("pPlane2").GetComponent<Renderer>().enabled);
		Assert.False(GameObject.FindWithTag("RazerObject").GetComponent<Enemy_Attack_Direct>().attack_flag);
		NoErrors(game);
	}

	[Theory]
	[InlineData("PandaStage", 3, 1)]
	[InlineData("PandaStage", 1, 5.18f)]
	[InlineData("NimdaStage", 3, 2.1f)]
	[InlineData("NimdaStage", 1, 4.03f)]
	public void AFlinchLastsItsTimeThenPileInitRearmsIt(string scene, int count, float seconds){
		Game game = Game.Stage(scene);
		Keeper.pile_Damage_count = count;
		Blows(11);
		game.Do("wait 0.1");
		Assert.True(Keeper.pile_flag);
		float start = Time.time;
		Assert.True(Game.Until(() => !Keeper.pile_flag, 6));
		Assert.InRange(Time.time - start + 0.1f, seconds - 0.05f, seconds + 0.05f);
	}

	[Fact]
	public void AFlinchDuringNimdasRushDisarmsItsGrownHead(){
		Game game = Game.Stage("NimdaStage");
		Nimda_AI nimda = Boss.GetComponent<Nimda_AI>();
		Panda_head head = GameObject.Find("head").GetComponent<Panda_head>();
		Place(30);
		Assert.True(Game.Until(() => nimda.state == Nimda_AI.Motion_Type.RUSH_ATTACK, 8));
		Assert.True(head.damage_flag);
		Blows(11);
		game.Do("wait 0.1");
		Assert.Equal(Nimda_AI.Motion_Type.FALTER, nimda.state);
		Assert.False(head.damage_flag);
		Assert.Equal(new Vector3(1.5f, 5, 1), head.transform.localScale);
		NoErrors(game);
	}

	[Fact]
	public void LoveLettersFlinchClipEndsThePileAndBelowFortyPercentItsBeamShowsForItsClip(){
		Game game = Game.Stage("LoveLetterStage");
		Blows(11);
		game.Do("wait 0.1");
		Assert.True(Keeper.pile_flag);
		float start = Time.time;
		Assert.True(Game.Until(() => !Keeper.pile_flag, 3));
		Assert.Equal(2, Time.time - start + 0.1f, 1);

		// The beam needs a player within 30; it shows from its clip's event to the clip's end.
		Keeper.hp = 700;
		Assert.True(Game.Until(() => GameObject.Find("beam6").GetComponent<Renderer>().enabled, 1));
		Assert.True(GameObject.Find("beam_hit").GetComponent<Enemy_Attack_Direct>().attack_flag);
		Assert.True(Game.Until(() => !GameObject.Find("beam0").GetComponent<Renderer>().enabled, 2));
		Assert.False(GameObject.Find("beam_hit").GetComponent<Enemy_Attack_Direct>().attack_flag);
		NoErrors(game);
	}

	// Nimda dies from its standard state (its entry is over at 2.1 s), Love Letter from Stand; each dies too where
	// it would act at no hp: Nimda once its first wait is over (4.3 s), its barrier due below 40 %, and Love Letter
	// with a player in its beam's reach.
	[Theory]
	[InlineData("PandaStage", "Dead", 35, "1.5")]
	[InlineData("NimdaStage", "NIMDA_DEAD", 35, "1.5")]
	[InlineData("NimdaStage", "NIMDA_DEAD", 20, "5")]
	[InlineData("LoveLetterStage", "Knock_Out", 35, "1.5")]
	[InlineData("LoveLetterStage", "Knock_Out", 25, "1.5")]
	public void AtNoHpEachBossPlaysItsDeath(string scene, string state, float ahead, string seconds){
		Game game = Game.Stage(scene);
		Place(ahead);
		game.Do("wait " + seconds);
		Keeper.hp = 0;
		Assert.True(Game.Until(() => Boss.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base Layer." + state), 1));
		Assert.Equal(scene == "PandaStage", game.log.Contains("[audio] panda_dead on panda_deadSE"));
		game.Do("wait 0.1");
		Assert.Null(GameObject.Find("Charge(Clone)"));
		NoErrors(game);
	}
}
