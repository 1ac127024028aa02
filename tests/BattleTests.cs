// The solo battle on the registered stages: one test a job, then the rules the jobs rest on.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs whole stages through the Game harness and drives them with scripted input lines such as
/// press, move, click, pinch, heading, step and wait. It judges the result by objects found by name
/// or tag, by drawn textures and by log lines. Blow and Hurt send the messages a bullet or a boss
/// hitbox would, so damage arrives as an exact number without aiming. The first group checks one
/// feature each, from battle start to clear; the second pins the limits and orders those features
/// rest on.
/// </summary>
public class BattleTests {
	static GameObject Player { get { return GameObject.Find("A"); } }
	static Player_Status Status { get { return Player.GetComponent<Player_Status>(); } }
	static Enemy_StatusKeeper Boss { get { return GameObject.FindWithTag("EnemyBase").GetComponent<Enemy_StatusKeeper>(); } }
	static Score Score { get { return GameObject.FindWithTag("Score").GetComponent<Score>(); } }

	/// <summary>What a bullet of player 1 sends on hitting the part (Player_Attack_Send_Damage).</summary>
	static void Blow(string part, float damage){
		// The attacker goes to the boss before the damage reaches the part, so the blow counts for
		// player 1, which is slot 0 in Score.
		GameObject.FindWithTag("EnemyBase").SendMessage("setAttackNumber", 1);
		GameObject.Find(part).SendMessage("getDamage", damage);
	}

	/// <summary>What a boss's armed hitbox sends the player it touches.</summary>
	static void Hurt(float damage){
		Player.SendMessage("getDamage", damage);
	}

	// ---- one test a job ----

	[Theory]
	[InlineData("NimdaStage", 0, typeof(Player_Shot))]
	[InlineData("PandaStage", 1, typeof(Blader))]
	[InlineData("LoveLetterStage", 0, typeof(Player_Shot))]
	public void BattleStartSpawnsTheChosenPlayerAsAThenReadyAndGo(string scene, int type, Type weapon){
		Game game = new Game(scene);
		PlayerPrefs.SetInt("type", type);
		game.Do("wait 0.5");
		ServerPlayer server = Player.GetComponent<ServerPlayer>();
		Assert.Equal(1, server.entry_nubmer);
		Assert.IsType(weapon, server.attack);
		Assert.True(Boss.gameObject.GetComponent<AI_Base>().enabled);
		StartPlayUI_2 overlay = GameObject.Find("StartPlayUI").GetComponent<StartPlayUI_2>();
		// Timeline: explanation 0 at 0.5 s, then 1 by 1.5 s with Ready drawn, Go by 2.5 s, and the
		// overlay destroyed by 4.6 s.
		Assert.Equal(0, overlay.explain_state);
		game.Do("wait 1");
		Assert.Equal(1, overlay.explain_state);
		Assert.True(Game.Drawn("ready_UI_ready"));
		game.Do("wait 1");
		Assert.True(Game.Drawn("ready_UI_go"));
		game.Do("wait 2.1");
		Assert.Null(GameObject.Find("StartPlayUI"));
	}

	[Fact]
	public void GunnerFiresOneShotAPressThatHitsAndAPinchZooms(){
		Game game = Game.Stage("PandaStage", 0);
		Assert.True(Game.Drawn("gunner_reticle"));
		// One press held a full second fires a single shot, logged once, and takes the boss to
		// 1790.
		game.Do("press 50 50", "wait 1", "release", "wait 3");
		Assert.Single(game.log.FindAll(line => line == "[audio] G_shot_02 on A"));
		Assert.Equal(1790, Boss.hp);
		Camera view = Player.GetComponent<Camera>();
		// Pinching from 10 to 60 must narrow the view to 20–50 degrees; the reverse must widen it
		// by at least 10, up to 60.
		game.Do("pinch 10 60 3");
		float zoomed = view.fieldOfView;
		Assert.InRange(zoomed, 20, 50);
		game.Do("pinch 60 10 3");
		Assert.InRange(view.fieldOfView, zoomed + 10, 60);
	}

	[Fact]
	public void BladerSlashHitsOnlyWhenTheBossIsInReachAndInFront(){
		Game game = Game.Stage("PandaStage", 1);
		Assert.True(Game.Drawn("blader_slash_UI_InRange"));
		game.Do("press 30 50", "move 70 50", "release", "wait 1");
		Assert.Contains("[audio] B_slash_03 on A", game.log);
		float hit = Boss.hp;
		Assert.InRange(hit, 1790, 1792);
		// Turned half round, the boss is out of range, so the same swipe must leave its hp
		// unchanged.
		game.Do("heading 180", "wait 3");
		Assert.True(Game.Drawn("blader_slash_UI_OutRange"));
		game.Do("press 30 50", "move 70 50", "release", "wait 1");
		Assert.Equal(hit, Boss.hp);
	}

	[Fact]
	public void HeadingTurnsAndTiltPitchesThePlayer(){
		Game game = Game.Stage("NimdaStage", 0);
		game.Do("heading 90", "tilt 30", "wait 3");
		Vector3 angles = Player.transform.eulerAngles;
		Assert.InRange(angles.y, 75, 90);
		// An Euler x near 315 is −45 degrees about x, read in the 0–360 range; a y from 75 to 90
		// lets the turn lag the heading.
		Assert.InRange(angles.x, 314, 316);
	}

	[Fact]
	public void WalkingPastOneHundredFiftyPowersUpForTenSecondsAndTheGunFiresAFanAtOneAndAHalf(){
		Game game = Game.Stage("NimdaStage", 0);
		Boss.gameObject.GetComponent<AI_Base>().enabled = false;
		game.Do("heading 180", "wait 5");
		Vector3 start = Player.transform.position;
		// Each step gets 0.4 s to raise the power-up mark, with 60 steps at most; the mark must
		// come after 148 to 156 of walking.
		for (int steps = 0; steps < 60 && !Game.Until(() => Game.Drawn("stateup"), 0.4f); steps++) {
			game.Do("step");
		}
		float up_at = Time.time;
		Assert.InRange(Vector3.Distance(start, Player.transform.position), 148, 156);
		// A hit of 10 costs nothing while powered up, but costs 10 once the power-up ends.
		Hurt(10);
		Assert.Equal(100, Status.hp);

		// The boss stands still (its AI off) 25 ahead; the centre and left bullets hit its body, the right one its
		// arm (cut 20).
		Transform boss = Boss.transform;
		boss.position = Player.transform.position + Player.transform.forward * 25;
		boss.LookAt(Player.transform.position);
		Enemy_Parts_Damage body = GameObject.Find("Body").GetComponent<Enemy_Parts_Damage>();
		Enemy_Parts_Damage arm = GameObject.Find("Arm").GetComponent<Enemy_Parts_Damage>();
		game.Do("click 50 50", "wait 4");
		// Three bullets of 15 make 45, and the arm's 20 % cut keeps 3 of the bullet that hits it,
		// so the two parts, 400 together at the start, lose 42.
		Assert.Equal(3 * 15 - 3, 400 - body.parts_hp - arm.parts_hp);

		// Waits out the rest of 10.5 s from the mark's appearance; the mark must vanish 9.9 to
		// 10.2 s after it appeared.
		Assert.True(Game.Until(() => !Game.Drawn("stateup"), 10.5f - (Time.time - up_at)));
		Assert.InRange(Time.time - up_at, 9.9f, 10.2f);
		Hurt(10);
		Assert.Equal(90, Status.hp);
	}

	[Fact]
	public void HitsFlashAndColourTheGaugeThenDeathShowsGameOverThenTitle(){
		Game game = Game.Stage("PandaStage", 0);
		// A hit of 30 out of 100 must turn the gauge yellow and vibrate; the next 70 brings hp to
		// exactly zero.
		Hurt(30);
		game.Do("wait 0.1");
		Assert.True(Game.Drawn("Player_damage"));
		Assert.True(Game.Drawn("HP_gauge_yellow"));
		Assert.Contains("[vibrate]", game.log);
		Hurt(70);
		game.Do("wait 0.1");
		Assert.Equal("dead", Player.tag);
		Assert.True(Game.Drawn("gameover_txt"));
		Assert.Equal(1, Score.deadCount);
		game.Do("wait 3");
		Assert.Contains("[audio] gameover on gameoverSE", game.log);
		Assert.Contains("[scene] TitleScene", game.log);
		Assert.Contains("[webcam] off", game.log);
	}

	[Fact]
	public void BossTakesDamageTimesTheComboWithHeatAndBanners(){
		Game game = Game.Stage("NimdaStage", 0);
		// Blows 0.3 s apart scale by the combo factors 1, 1.2, 1.5 and 1.2, so a blow of 10 takes
		// 10, 12, 15 and then 12; after 0.6 s without a blow the factor is back at 1.
		float[] factors = { 1, 1.2f, 1.5f, 1.2f };
		foreach (float factor in factors) {
			float before = Boss.hp;
			Blow("Body", 10);
			Assert.Equal(before - 10 * factor, Boss.hp, 3);
			game.Do("wait 0.3");
		}
		game.Do("wait 0.3");
		float rested = Boss.hp;
		Blow("Body", 10);
		Assert.Equal(rested - 10, Boss.hp, 3);
		// Heat counts raw damage: five blows of 10 give 50.
		Assert.Equal(50, Boss.heatpoint[0]);
		Assert.False(Game.Drawn("enemy_life75"));
		// Five above the 75 % line, with the combo rested, a blow of 10 crosses the line and
		// raises the banner.
		Boss.hp = Boss.max_hp * 0.75f + 5;
		game.Do("wait 1");
		Blow("Body", 10);
		game.Do("wait 0.1");
		Assert.True(Game.Drawn("enemy_life75"));
	}

	[Fact]
	public void TheBossGaugeSitsOnTheBossWhenItShowsAboveTheMiddle(){
		Game game = Game.Stage("NimdaStage", 0);
		Boss.gameObject.GetComponent<AI_Base>().enabled = false;
		game.Do("wait 2");
		// At height 8 the boss shows above mid-view, where the gauge must be drawn at this exact
		// rectangle.
		Boss.transform.position = new Vector3(0, 8, 25);
		game.Do("wait 0.1");
		Assert.Contains(Engine.Draws(), line => line.StartsWith("DrawTexture (806, 241, 307x17) UI_HP_gauge"));
	}

	[Fact]
	public void APartPassesDamageLessItsCutAndBreaksIntoASofterRearmedPart(){
		Game game = Game.Stage("NimdaStage", 0);
		Enemy_Parts_Damage arm = GameObject.Find("Arm").GetComponent<Enemy_Parts_Damage>();
		// A blow of 10 on the arm passes 8 to the boss (1800 to 1792) and takes 8 from the arm;
		// the 2 it keeps is the arm's 20 % cut.
		Blow("Arm", 10);
		Assert.Equal(1792, Boss.hp, 3);
		Assert.Equal(92, arm.parts_hp, 3);
		for (int blow = 0; blow < 11; blow++) {
			Blow("Arm", 10);
		}
		// The break must not score by the twelfth blow, and must score by the thirteenth.
		Assert.Equal(0, Score.breakPoint[0]);
		Blow("Arm", 10);
		Assert.Equal(1, Score.breakPoint[0]);
		game.Do("wait 0.1");
		// The rebuilt arm has 80 hp and a 16 % cut.
		Assert.Equal(80, arm.parts_hp, 3);
		Assert.Equal(16, arm.cutDamage, 3);
		Assert.NotNull(GameObject.Find("BreakSample(Clone)"));
		game.Do("wait 1");
		float before = Boss.hp;
		Blow("Arm", 10);
		// After a rested second the combo factor is 1, so a blow of 10 less the 16 % cut passes
		// 8.4.
		Assert.Equal(before - 8.4f, Boss.hp, 3);
	}

	[Fact]
	public void ABlowToExactlyZeroClearsWithTheSoloGradeAndTweetThenRequestsClear(){
		Game game = Game.Stage("LoveLetterStage", 0);
		Boss.hp = 10;
		game.Do("click 50 50", "wait 4");
		Assert.True(Score.end_flag);
		game.Do("wait 1.2");
		Assert.Null(GameObject.FindWithTag("EnemyBase"));
		game.Do("wait 0.5");
		Assert.True(Game.Drawn("clear_UI_2"));
		game.Do("wait 2");
		Assert.True(Game.Drawn("ScoreWindow_solo"));
		game.Do("wait 5");
		Assert.True(Game.Drawn("Score_S"));
		int point = Score.point[0];
		// The score is a multiple of 100 within 14000–14400, which is above 12000 and so grade S.
		Assert.Equal(0, point % 100);
		Assert.InRange(point, 14000, 14400);
		game.Do("click 5 95", "wait 0.1");
		Assert.Contains(game.log, line => line.StartsWith("[url] http://twitter.com/intent/tweet?text="));
		game.Do("wait 5");
		Assert.Equal("Clear", game.Scene);
		Assert.Contains("[webcam] off", game.log);
	}

	[Fact]
	public void QuitDialogNoResumesYesStopsTheCameraAndLeaves(){
		Game game = Game.Stage("PandaStage", 0);
		// A click at (95, 8) opens the quit dialog and pauses attacking; (67, 54) is No and
		// resumes it, and (32, 54) is Yes.
		game.Do("click 95 8", "wait 0.1");
		Assert.True(Game.Drawn("Discontinuation_UI_txt"));
		Assert.False(Player.GetComponent<ServerPlayer>().attack_flag);
		game.Do("click 67 54", "wait 0.1");
		Assert.False(Game.Drawn("Discontinuation_UI_txt"));
		Assert.True(Player.GetComponent<ServerPlayer>().attack_flag);
		game.Do("click 95 8", "wait 0.1", "click 32 54", "wait 1.5");
		Assert.Contains("[webcam] off", game.log);
		Assert.Equal("TitleScene", game.Scene);
	}

	[Fact]
	public void TheArrowPointsToABossOutOfViewAndBlinksAfterThreeSeconds(){
		Game game = Game.Stage("PandaStage", 0);
		Assert.False(Game.Drawn("arrow_UI"));
		game.Do("heading 90", "wait 2");
		// The arrow is drawn at a fixed spot turned 180; from about 3 s its draws carry a colour,
		// which is the blink.
		Assert.Contains("DrawTexture (1056, 432, 192x216) arrow_UI rotated 180 depth 1", Engine.Draws());
		game.Do("wait 1.5");
		Assert.True(Game.Until(() => Engine.Draws().Exists(d => d.Contains("arrow_UI rgba(")), 1));
		Assert.False(Game.Drawn("player_icon"));
	}

	[Fact]
	public void TheWebcamShowsOnACube138AheadAndTheLightFollows(){
		Game game = Game.Stage("LoveLetterStage", 1);
		Assert.Contains("[webcam] on", game.log);
		Transform cube = GameObject.Find("Cameara_Cube(Clone)").transform;
		Assert.Equal(Player.transform, cube.parent);
		Assert.Equal(138, cube.localPosition.z, 3);
		Assert.Equal("webcam", cube.gameObject.GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal(Player.transform, GameObject.Find("Light").transform.parent);
	}

	// ---- the rules ----

	[Fact]
	public void GameOverComesWhenThePlayersStatusUpdatesBeforeAllPlayerStatus(){
		Game game = Game.Stage("PandaStage", 0);
		// Re-creating AllPlayerStatus sets up the update order the test's name describes; a death
		// from 100 must still reach TitleScene.
		UnityEngine.Object.Destroy(GameObject.Find("AllPlayerStatus"));
		game.Do("wait 0.1");
		new GameObject("AllPlayerStatus").AddComponent<AllPlayerStatus>();
		Hurt(100);
		game.Do("wait 3.5");
		Assert.Contains("[scene] TitleScene", game.log);
	}

	[Fact]
	public void FlinchesGoSmallSmallBigAndPileInitRearmsThem(){
		Game game = Game.Stage("PandaStage", 0);
		Panda_AI panda = Boss.gameObject.GetComponent<Panda_AI>();
		Panda_AI.Move_Type[] flinches = { Panda_AI.Move_Type.FLINCH, Panda_AI.Move_Type.FLINCH, Panda_AI.Move_Type.BIG_FLINCH };
		foreach (Panda_AI.Move_Type flinch in flinches) {
			// Ten blows of 10 must not flinch the boss and the eleventh must; a blow during the
			// pile adds no pile_damage, and the pile clears within 6 s.
			for (int blow = 0; blow < 10; blow++) {
				Blow("Body", 10);
			}
			game.Do("wait 0.1");
			Assert.NotEqual(flinch, panda.state);
			Blow("Body", 10);
			game.Do("wait 0.1");
			Assert.Equal(flinch, panda.state);
			Assert.True(Boss.pile_flag);
			Blow("Body", 10);
			Assert.Equal(0, Boss.pile_damage);
			Assert.True(Game.Until(() => !Boss.pile_flag, 6));
		}
		Assert.Equal(3, Boss.pile_Damage_count);
	}

	[Fact]
	public void SoloGradeNeedsMoreThanEachLimit(){
		Game game = Game.Stage("NimdaStage", 0);
		Boss.hp = 10;
		Blow("Body", 10);
		Assert.True(Game.Until(() => Game.Drawn("Score_"), 9));
		// Each grade needs strictly more than its limit: 12001 is S but 12000 is A, and 6001 is C
		// but 6000 is D.
		int[] points = { 12001, 12000, 10000, 8000, 6001, 6000 };
		string[] grades = { "Score_S", "Score_A", "Score_B", "Score_C", "Score_C", "Score_D" };
		for (int i = 0; i < points.Length; i++) {
			Score.point[0] = points[i];
			game.Do("wait 0.05");
			Assert.True(Game.Drawn(grades[i]), points[i] + " gives " + grades[i]);
		}
	}

	[Fact]
	public void AStepNeedsSixJoltsPastTheThresholdThenMovesAheadAndHeals(){
		Game game = Game.Stage("NimdaStage", 0);
		Hurt(20);
		game.Do("wait 1");
		// Thirty jolts of 0.04 along z stay under the threshold, so there is no move and no
		// healing from 80.
		Engine.Accelerate(Enumerable.Repeat(new Vector3(0, 0, 0.04f), 30));
		game.Do("wait 1.5");
		Assert.Equal(Vector3.zero, Player.transform.position);
		Assert.Equal(80, Status.hp);
		// One step moves 3.5 to 4 ahead and heals 0.3.
		game.Do("step", "wait 2");
		Assert.InRange(Player.transform.position.z, 3.5f, 4);
		Assert.Equal(80.3f, Status.hp, 3);
	}

	[Fact]
	public void TheShieldGuardsHitsDrainsAndBreaksForFourSecondsAndDropsWhenThePressLeavesIt(){
		Game game = Game.Stage("PandaStage", 1);
		// Holding at (10, 90) raises the shield: four hits of 10 cost nothing, the shield breaks
		// 1.2 to 1.7 s later, and a hit then costs 10.
		game.Do("press 10 90", "wait 0.5");
		for (int hit = 0; hit < 4; hit++) {
			Hurt(10);
		}
		Assert.Equal(100, Status.hp);
		Assert.Equal(4, game.log.FindAll(line => line == "[audio] shield_guard on shield_guardSE").Count);
		game.Do("wait 1.2");
		Assert.DoesNotContain("[audio] shield_break on shield_breakSE", game.log);
		game.Do("wait 0.5");
		Assert.Contains("[audio] shield_break on shield_breakSE", game.log);
		Hurt(10);
		Assert.Equal(90, Status.hp);
		Assert.False(Game.Drawn("RepeatButton"));
		// The button returns 4 s after the break; moving the press off it drops the shield, so the
		// next hit costs 10.
		game.Do("wait 4");
		Assert.True(Game.Drawn("RepeatButton"));
		game.Do("release", "press 90 90", "wait 0.5", "move 50 50", "wait 0.5");
		Hurt(10);
		Assert.Equal(80, Status.hp);
	}
}
