/*
 * Drives each menu scene in this process with clicks at screen percentages and timed waits. It
 * then checks the scene the menu ends in or asks for, the prefs it saves, the sounds in the log
 * and the textures drawn in the last frame. Each fact builds a fresh Game, which resets the engine
 * and sets a 1920x1080 screen. Any pref a fact needs is set before its first wait.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	static bool Asked(Game game, string level){
		// Matches the "[scene] " line logged for a load request, rather than the current scene
		// name.
		return game.log.Contains("[scene] " + level);
	}

	/// <summary>Whether the picture fills the screen at the centre of the carousel.</summary>
	static bool Centred(string picture){
		// Both "0" and "-0" count as the left edge, since a float slide that ends at zero can be
		// formatted as -0.
		return Engine.Draws().Any(draw => (draw.StartsWith("DrawTexture (0, 0,") || draw.StartsWith("DrawTexture (-0, 0,")) && draw.Contains(picture));
	}

	[Fact]
	public void SoloSavesItsPrefsAndGoesToStageSelectTeamGoesToHostScene(){
		Game game = new Game("TitleScene");
		game.Do("wait 1.2", "click 50 85", "wait 1.2", "click 75 85", "wait 2.1");
		Assert.Equal("PlayModeScene", game.Scene);
		// Nonzero values go in first, so the solo choice is seen to reset all three prefs to 0.
		PlayerPrefs.SetInt("Player_number", 2);
		PlayerPrefs.SetInt("connected", 1);
		PlayerPrefs.SetInt("OnePlay", 1);
		// Counting the select sounds before the click isolates the one sound the solo button
		// plays.
		int sounds = game.log.Count(line => line == "[audio] select on selectAudioSE");
		game.Do("wait 1.2", "click 25 50", "wait 0.1");
		Assert.Equal(sounds + 1, game.log.Count(line => line == "[audio] select on selectAudioSE"));
		Assert.Equal(0, PlayerPrefs.GetInt("Player_number"));
		Assert.Equal(0, PlayerPrefs.GetInt("connected"));
		Assert.Equal(0, PlayerPrefs.GetInt("OnePlay"));
		game.Do("wait 1");
		Assert.Equal("StageSelectScene", game.Scene);

		game = new Game("PlayModeScene");
		// The team choice sets OnePlay to 1 and asks for HostScene instead of StageSelectScene.
		game.Do("wait 1.2", "click 75 50", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("OnePlay"));
		game.Do("wait 1");
		Assert.True(Asked(game, "HostScene"));
	}

	[Fact]
	public void AnArrowTurnsPandaToTheFrontAndATapOnItSavesStageOne(){
		Game game = new Game("StageSelectScene");
		// Half a second after the left arrow, Panda stands at z -9.6 with its Select_Flug bool set
		// and its name drawn.
		game.Do("wait 1.2", "click 10 47", "wait 0.5");
		GameObject panda = GameObject.Find("panda.Mothon");
		Assert.Equal(-9.6f, panda.transform.position.z, 3);
		Assert.True(panda.GetComponent<Animator>().GetBool("Select_Flug"));
		Assert.True(Game.Drawn("Inzible_Name_panda"));
		game.Do("click 50 50", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("stage"));
		game.Do("wait 1");
		Assert.Equal("WeaponSelectScene", game.Scene);
		Assert.Contains("[webcam] off", game.log);
	}

	[Fact]
	public void OnlyTheFrontModelIsTakenAndEachGivesItsStage(){
		Game game = new Game("StageSelectScene");
		// The stage pref is set to 9 first, so a save by either missed tap would show.
		PlayerPrefs.SetInt("stage", 9);
		// The small Panda at the left, then the empty sky: neither is the model in front.
		game.Do("wait 1.2", "click 37.7 49", "wait 0.1", "click 50 10", "wait 1.2");
		Assert.Equal(9, PlayerPrefs.GetInt("stage"));
		Assert.Equal("StageSelectScene", game.Scene);
		game.Do("click 50 50", "wait 0.1");
		// Tapping the front model without turning the carousel saves 0.
		Assert.Equal(0, PlayerPrefs.GetInt("stage"));

		game = new Game("StageSelectScene");
		// The right arrow at 90 47 brings the model that saves stage 2.
		game.Do("wait 1.2", "click 90 47", "wait 0.5", "click 50 50", "wait 0.1");
		Assert.Equal(2, PlayerPrefs.GetInt("stage"));
	}

	[Fact]
	public void SoloWeaponSelectCancelsThenLaunchesTheBladerToRoadScene(){
		Game game = new Game("WeaponSelectScene");
		// type starts at 5, so each run has to write it.
		PlayerPrefs.SetInt("type", 5);
		game.Do("wait 1.2");
		Assert.Null(GameObject.Find("SW_Select_Server"));
		// The first pick is cancelled and the blader is then confirmed, so type ends at 1 and
		// RoadScene follows within two seconds.
		game.Do("click 25 50", "click 60 80", "click 75 50", "click 40 80", "wait 0.2");
		Assert.Equal(1, PlayerPrefs.GetInt("type"));
		game.Do("wait 2");
		Assert.Equal("RoadScene", game.Scene);

		game = new Game("WeaponSelectScene");
		PlayerPrefs.SetInt("type", 5);
		// Confirming the first pick at once saves 0, the gunner.
		game.Do("wait 1.2", "click 25 50", "click 80 80", "wait 0.1");
		Assert.Equal(0, PlayerPrefs.GetInt("type"));
	}

	[Fact]
	public void RoadSceneAsksForTheSavedStageAfterFiveSeconds(){
		Game game = new Game("RoadScene");
		PlayerPrefs.SetInt("stage", 1);
		// At 4.9 seconds no error has been logged; by 6.1 seconds stage 1 has asked for
		// PandaStage.
		game.Do("wait 4.9");
		Assert.DoesNotContain(game.log, line => line.StartsWith("[error]"));
		game.Do("wait 1.2");
		Assert.True(Asked(game, "PandaStage"));
	}

	[Fact]
	public void RoadSceneMapsEachStageAndShowsTheTeamBadge(){
		// Stage 7, like stage 2, maps to LoveLetterStage.
		foreach ((int stage, string level) in new[] { (0, "NimdaStage"), (2, "LoveLetterStage"), (7, "LoveLetterStage") }) {
			Game game = new Game("RoadScene");
			PlayerPrefs.SetInt("stage", stage);
			game.Do("wait 6.1");
			Assert.True(Asked(game, level));
		}
		Game team = new Game("RoadScene");
		PlayerPrefs.SetInt("OnePlay", 1);
		// In team mode the gauge badge drawn is HP_gauge_P3 for Player_number 2.
		PlayerPrefs.SetInt("Player_number", 2);
		team.Do("wait 0.1");
		Assert.True(Game.Drawn("HP_gauge_P3"));
	}

	[Fact]
	public void ClearGoesOnByItselfThenResultTakesTwoTapsToTheTitle(){
		Game game = new Game("Clear");
		// Clear holds for 5 seconds and has moved to ResultScene by 6.2 seconds; the result screen
		// needs a second tap to reach the title.
		game.Do("wait 5");
		Assert.Equal("Clear", game.Scene);
		game.Do("wait 1.2");
		Assert.Equal("ResultScene", game.Scene);
		game.Do("wait 1.2", "click 50 50", "wait 0.1");
		Assert.Equal("ResultScene", game.Scene);
		game.Do("click 50 50", "wait 1.1");
		Assert.Equal("TitleScene", game.Scene);
	}

	[Fact]
	public void EachTutorialButtonLoadsItsLesson(){
		string[] lessons = { "BasicScene", "BladerScene", "GunnerScene", "ExplanTutorialScene" };
		for (int i = 0; i < 4; i++) {
			Game game = new Game("Tutorial_Scene");
			// The four buttons sit at 24, 44, 64 and 84 percent of the height, and each lesson
			// loads between 1.9 and 2.1 seconds after its tap. The first three are checked by the
			// load they ask for, ExplanTutorialScene by the current scene.
			game.Do("wait 1.2", "click 50 " + (24 + 20 * i), "wait 1.9");
			Assert.Equal("Tutorial_Scene", game.Scene);
			game.Do("wait 0.2");
			Assert.True(i < 3 ? Asked(game, lessons[i]) : game.Scene == lessons[i], lessons[i]);
		}
	}

	[Fact]
	public void DragsSlideTheEnemyPictures(){
		Game game = new Game("ExplanTutorialScene");
		// A drag from 80 to 20 percent, 1152 px on a 1920-wide screen, brings the next picture,
		// Panda, to the centre.
		game.Do("wait 1.2", "press 80 50", "move 20 50", "wait 0.1", "release", "wait 1.2");
		Assert.True(Centred("inzvlepanda_16_9"));
		// Too short (under 100 px), then twice to the right: back to Nimda, then round to the fourth picture.
		game.Do("press 50 50", "move 47 50", "wait 0.1", "release", "wait 1.2");
		Assert.True(Centred("inzvlepanda_16_9"));
		game.Do("press 20 50", "move 80 50", "wait 0.1", "release", "wait 0.5");
		game.Do("press 20 50", "move 80 50", "wait 0.1", "release", "wait 0.6");
		Assert.True(Centred("inzvlenimda_16_9"));
		game.Do("press 20 50", "move 80 50", "wait 0.1", "release", "wait 1.2");
		Assert.True(Centred("inzvleikatako_16_9"));
	}

	[Fact]
	public void TheReturnKeyGoesBackAfterOneAndAHalfSeconds(){
		(string scene, string back)[] menus = {
			("PlayModeScene", "TitleScene"), ("StageSelectScene", "PlayModeScene"), ("WeaponSelectScene", "StageSelectScene"),
			("RoadScene", "TitleScene"), ("disconnected", "TitleScene"), ("Tutorial_Scene", "TitleScene"),
			("ExplanTutorialScene", "Tutorial_Scene")
		};
		foreach ((string scene, string back) in menus) {
			Game game = new Game(scene);
			// 90 5 is the return key. The scene is unchanged 1.45 seconds after the tap and has
			// changed 0.2 seconds later.
			game.Do("wait 1.2", "click 90 5", "wait 1.45");
			Assert.Equal(scene, game.Scene);
			game.Do("wait 0.2");
			Assert.Equal(back, game.Scene);
		}
	}

	[Fact]
	public void WindowRatioTakesFourThirdsOnlyStrictlyBetweenOnePointTwoAndOnePointFour(){
		try {
			// 1024x768 has a ratio of 1.333 and 1280x1024 a ratio of 1.25; both lie inside the
			// open range, so they take 4:3. 1200x1000 is exactly 1.2 and 1400x1000 exactly 1.4, so
			// both stay Full HD, like 1920x1080.
			foreach ((int width, int height, bool full_hd) in new[] { (1024, 768, false), (1280, 1024, false), (1200, 1000, true), (1400, 1000, true), (1920, 1080, true) }) {
				Engine.SetScreen(width, height);
				Window_Ratio.init();
				Assert.Equal(full_hd, Window_Ratio.Full_HD_flag);
			}
			Game game = new Game("Clear");
			// The Game constructor has set the screen back to 1920x1080, so the 4:3 size and init
			// must come after it.
			Engine.SetScreen(1024, 768);
			Window_Ratio.init();
			game.Do("wait 0.1");
			Assert.True(Game.Drawn("clear_UI_end_4_3"));
			Assert.True(Game.Drawn("background_img_4_3"));
			// The result screen shows the staff picture first, then a click shows the 4:3 picture.
			game = new Game("ResultScene");
			Engine.SetScreen(1024, 768);
			Window_Ratio.init();
			game.Do("wait 1.2");
			Assert.True(Game.Drawn("clear_UI_staff") && !Game.Drawn("clear_UI_pict"));
			game.Do("click 50 50", "wait 0.1");
			Assert.True(Game.Drawn("clear_UI_pict_4_3") && !Game.Drawn("clear_UI_staff"));
		} finally {
			// The screen size and Window_Ratio state outlast this fact, so the default is restored
			// even when an assert fails.
			Engine.SetScreen(1920, 1080);
			Window_Ratio.init();
		}
	}
}
