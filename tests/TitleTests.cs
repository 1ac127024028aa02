/*
 * Drives the title scene through scripted waits and clicks, checking which scene loads and what
 * PlayerPrefs hold.
 */
using UnityEngine;
using Xunit;

public class TitleTests {
	[Fact]
	public void TapThenGameStartLoadsPlayModeAfterFlickerAndFade(){
		Game game = new Game("TitleScene");
		game.Do("wait 1.2", "click 50 85", "wait 1.2", "click 75 85", "wait 1.5");
		// At 1.5 s after the second click the scene has not changed yet; by 2.5 s it has.
		Assert.Equal("TitleScene", game.Scene);
		game.Do("wait 1");
		Assert.Equal("PlayModeScene", game.Scene);
	}

	[Fact]
	public void TutorialSavesSoloAndNoMembersThenLoadsTutorialScene(){
		Game game = new Game("TitleScene");
		PlayerPrefs.SetInt("OnePlay", 1);
		PlayerPrefs.SetInt("memberCount", 3);
		game.Do("wait 1.2", "click 50 85", "wait 1.2", "click 25 85", "wait 0.1");
		// Both preferences are cleared within 0.1 s of the click, well before the scene changes.
		Assert.Equal(0, PlayerPrefs.GetInt("OnePlay"));
		Assert.Equal(0, PlayerPrefs.GetInt("memberCount"));
		game.Do("wait 2.5");
		Assert.Equal("Tutorial_Scene", game.Scene);
	}
}
