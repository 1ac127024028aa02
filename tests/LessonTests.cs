// The three lessons through their registered scenes, then the message rules they rest on.
using System;
using UnityEngine;
using Xunit;

public class LessonTests {
	const string Back = "[scene] Tutorial_Scene";

	static GameObject Player { get { return GameObject.Find("ClientPlayer"); } }
	static TutorialString Messages { get { return Player.GetComponent<TutorialString>(); } }

	/// <summary>Reads the messages as a user does: a click shows the whole step, which moves on a second later.</summary>
	static void Read(Game game){
		for (int i = 0; i < 10 && !Messages.endFlag(); i++) {
			game.Do("click 50 50", "wait 1.2");
		}
		Assert.True(Messages.endFlag());
	}

	static void Gone(params GameObject[] targets){
		Assert.All(targets, target => Assert.True(target == null));
	}

	[Fact]
	public void BasicLessonWalksToTheMarkerFindsTheThreeMarkersHealsByWalkingThenFadesBack(){
		Game game = new Game("BasicScene");
		BasicScene lesson = Player.GetComponent<BasicScene>();
		GameObject marker = lesson.mark_object;
		Read(game);
		Assert.True(marker.renderer.enabled);
		for (int i = 0; i < 10 && marker != null; i++) {
			game.Do("step", "wait 0.5");
		}
		Assert.True(marker == null);

		Read(game);
		for (int i = 0; i < 3; i++) {
			Assert.True(lesson.rotaion_object[i].gameObject.activeInHierarchy && !lesson.rotaion_object[i].enable);
			game.Do("heading " + 90 * (i + 1), "wait 4");
		}
		Assert.Equal(3, Array.FindAll(lesson.rotaion_object, r => r.enable).Length);

		Read(game);
		Assert.Equal(10, lesson.status.hp, 3);
		for (int i = 0; i < 320 && lesson.status.hp < 100; i++) {
			game.Do("step", "wait 0.5");
		}
		Assert.Equal(100, lesson.status.hp);

		Read(game);
		game.Do("wait 0.5");
		Assert.True(Game.Drawn("DrawTexture (0, 0, 1920x1080)"));
		Assert.DoesNotContain(Back, game.log);
		game.Do("wait 0.6");
		Assert.Contains("[webcam] off", game.log);
		Assert.Contains(Back, game.log);
		Assert.DoesNotContain(game.log, line => line.StartsWith("[error] "));
	}

	[Fact]
	public void BladeLessonSlashesOneTargetThenAGroupThenAGroupPoweredUpThenGoesBack(){
		Game game = new Game("BladerScene");
		BladerScene lesson = Player.GetComponent<BladerScene>();
		string[] slash = { "press 30 50", "move 70 50", "release", "wait 1" };
		Read(game);
		Assert.True(Game.Drawn("blader_slash_UI_InRange"));
		game.Do(slash);
		Gone(lesson.first_mission_object);
		Assert.Contains("[audio] damage03 on AudioPre(Clone)", game.log);
		Assert.NotNull(GameObject.Find("Dead_ParticleLove(Clone)"));

		Read(game);
		foreach (string heading in new string[] { "heading 0", "heading 90", "heading 270" }) {
			game.Do(heading, "wait 3");
			game.Do(slash);
		}
		Gone(lesson.second_mission_object);

		Assert.False(lesson.blader_status.enabled);
		Read(game);
		Assert.True(lesson.blader_status.enabled && Game.Drawn("stateup"));
		foreach (string heading in new string[] { "heading 270", "heading 0", "heading 90" }) {
			game.Do(heading, "wait 3");
			game.Do(slash);
		}
		Gone(lesson.third_mission_object);

		Read(game);
		game.Do("wait 1.1");
		Assert.Contains(Back, game.log);
	}

	[Fact]
	public void GunLessonShootsOneTargetThenAGroupThenThreeWithOnePoweredShotThenGoesBack(){
		Game game = new Game("GunnerScene");
		GunnerScene lesson = Player.GetComponent<GunnerScene>();
		Read(game);
		Assert.True(Game.Drawn("GUIText \"タッチ!\""));
		game.Do("click 50 50", "wait 4.5");
		Gone(lesson.first_mission_object);
		Assert.NotNull(GameObject.Find("Dead_ParticleNimda(Clone)"));

		Read(game);
		foreach (string heading in new string[] { "heading 330", "heading 0", "heading 30" }) {
			game.Do(heading, "wait 3", "click 50 50");
		}
		game.Do("wait 4.5");
		Gone(lesson.second_mission_object);

		Read(game);
		game.Do("heading 0", "wait 3");
		Assert.True(Game.Drawn("stateup"));
		int shots = game.log.FindAll(line => line.StartsWith("[audio] G_shot_02")).Count;
		game.Do("click 50 50", "wait 4.5");
		Assert.Equal(shots + 1, game.log.FindAll(line => line.StartsWith("[audio] G_shot_02")).Count);
		Gone(lesson.third_mission_object);

		Read(game);
		game.Do("wait 1.1");
		Assert.Contains(Back, game.log);
	}

	/// <summary>The x fires at its press, as in battle (Update reads the press before OnGUI); the dialog's no does not.</summary>
	[Fact]
	public void TheQuitDialogsNoFiresNoShot(){
		Game game = new Game("GunnerScene");
		Read(game);
		game.Do("click 95 8", "wait 0.5");
		Assert.True(Game.Drawn("Discontinuation_UI_no"));
		int shots = game.log.FindAll(line => line.StartsWith("[audio] G_shot_02")).Count;
		game.Do("click 67 54", "wait 0.5");
		Assert.True(Game.Drawn("Discontinuation_UI_peke_select"));
		Assert.Equal(shots, game.log.FindAll(line => line.StartsWith("[audio] G_shot_02")).Count);
	}

	// ---- the message rules ----

	/// <summary>A click that shows the whole step, then a click on the frame its second runs out.</summary>
	static void ClickAsTheStepTimesOut(Game game){
		game.Do("click 50 50");
		Engine.Step();
		float timeout = Time.time + 1;
		while (!(Time.time + Engine.FrameTime > timeout)) {
			Engine.Step();
		}
		game.Do("click 50 50", "wait 0.1");
	}

	[Fact]
	public void AClickCompletesTheStepWhichMovesOnASecondLaterAndAClickMovesOnOneStep(){
		Game game = new Game("GunnerScene");
		string[] text = Messages.expression_string;
		game.Do("wait 0.5");
		Assert.Equal("ここでは", text[0]);
		game.Do("click 50 50", "wait 0.1");
		Assert.Equal("ここでは、ガンナーに関する/戦闘訓練を行います。", text[0] + "/" + text[1]);
		game.Do("wait 0.8");
		Assert.Equal("戦闘訓練を行います。", text[1]);
		game.Do("wait 0.2");
		Assert.Equal("/", text[0] + "/" + text[1]);
		game.Do("wait 0.2");
		Assert.Equal("ガン", text[0]);

		// The click that moves on starts the next step letter by letter (it used to show it whole at once).
		game.Do("click 50 50", "wait 0.1", "click 50 50", "wait 0.1");
		Assert.Equal("/", text[0] + "/" + text[1]);

		// A click as the second runs out moves on once (it used to skip a step, and past the last one, fail).
		ClickAsTheStepTimesOut(game);
		game.Do("wait 0.3");
		Assert.Equal("可視化", text[0]);
		ClickAsTheStepTimesOut(game);
		Assert.True(Messages.endFlag());
		Assert.DoesNotContain(game.log, line => line.StartsWith("[error]"));
	}
}
