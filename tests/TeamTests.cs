// Two players fight one boss: this test process plays one side (its scripts in reach), a Host program the other, as
// a second user would in a second terminal; both start at PandaStage with the prefs the lobby and weapon select leave.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

public class TeamTests {
	static readonly string[] HostPrefs = { "OnePlay\ti\t1", "connected\ti\t0", "Player_number\ti\t0", "memberCount\ti\t1", "type\ti\t0", "stage\ti\t1" };
	static readonly string[] GuestPrefs = { "OnePlay\ti\t1", "connected\ti\t1", "Player_number\ti\t1", "memberCount\ti\t1", "ip\ts\t127.0.0.1", "type\ti\t0", "stage\ti\t1" };

	/// <summary>PandaStage in this process with the prefs, on the ports of the other program.</summary>
	static Game Stage(string[] prefs, int ports){
		Game game = new Game("disconnected");
		foreach (string[] pref in prefs.Select(line => line.Split('\t'))) {
			if (pref[1] == "i") {
				PlayerPrefs.SetInt(pref[0], int.Parse(pref[2]));
			} else {
				PlayerPrefs.SetString(pref[0], pref[2]);
			}
		}
		Network.PortOffset = ports;
		Engine.Start("PandaStage");
		return game;
	}

	/// <summary>Steps this side in real time (the other program runs on its clock) until the condition holds.</summary>
	static bool Live(Func<bool> condition, float seconds){
		Stopwatch clock = Stopwatch.StartNew();
		for (int frame = 1; !condition(); frame++) {
			if (frame > seconds * 60) {
				return false;
			}
			Engine.Step();
			int ahead = (int)(frame * 1000 / 60f - clock.ElapsedMilliseconds);
			if (ahead > 0) {
				Thread.Sleep(ahead);
			}
		}
		return true;
	}

	/// <summary>What the other program drew in its last frame, as its screen command prints it.</summary>
	static List<string> Seen(Peer peer){
		int from = peer.Lines().Count;
		peer.Do("screen");
		Assert.True(Live(() => peer.Lines().Skip(from).Any(line => line.StartsWith("[screen]")), 5));
		Live(() => false, 0.3f);
		return peer.Lines().Skip(from).SkipWhile(line => !line.StartsWith("[screen]")).Skip(1).TakeWhile(line => line.StartsWith("  ")).ToList();
	}

	static GameObject Other { get { return GameObject.Find("gunner_player(Clone)"); } }
	static Enemy_StatusKeeper Boss { get { return GameObject.FindWithTag("EnemyBase").GetComponent<Enemy_StatusKeeper>(); } }
	static Score Score { get { return GameObject.FindWithTag("Score").GetComponent<Score>(); } }

	/// <summary>The points a score column shows (the team screen's points row, 16:9), as a user reads the digit strip.</summary>
	static string Digits(List<string> screen, int column){
		string number = string.Empty;
		foreach (Match digit in screen.Select(line => Regex.Match(line, @"\((\d+), 713, 46x108\) number uv \(([\d.]+),")).Where(m => m.Success)) {
			if ((int)((int.Parse(digit.Groups[1].Value) - 460) / 364.8f) == column) {
				number += Math.Round(double.Parse(digit.Groups[2].Value, CultureInfo.InvariantCulture) * 10);
			}
		}
		return number;
	}

	[Fact]
	public void TwoPlayersSeeEachOtherReviveOneAnotherAndReachTheTeamScoreAndClearTogether(){
		int ports = Peer.Ports();
		using Peer guest = new Peer("PandaStage", ports, GuestPrefs);
		Game game = Stage(HostPrefs, ports);
		Assert.True(Live(() => Other != null && Other.GetComponent<Player>().entry_nubmer == 2, 15));
		GameObject mine = GameObject.Find("A");
		Assert.Equal(1, mine.GetComponent<Player>().entry_nubmer);

		// The guest's shot: its hit on its copy of the boss reaches here (hp, and its points packed with its slot).
		guest.Do("wait 1", "click 50 50");
		Assert.True(Live(() => Score.attackPoints[1] == 500 && Boss.hp == 3790, 8));

		// The host walks away and falls; its crystal waits for a living player within 10: the guest, who walks to it.
		game.Do("heading 180", "wait 2");
		for (int steps = 0; steps < 20 && Vector3.Distance(mine.transform.position, Other.transform.position) < 25; steps++) {
			game.Do("step", "wait 0.6");
		}
		Assert.True(Vector3.Distance(mine.transform.position, Other.transform.position) > 20);
		mine.SendMessage("getDamage", 100f);
		game.Do("wait 5.5");
		Assert.NotNull(GameObject.Find("crystal(Clone)"));
		Assert.Equal("dead", mine.tag);
		guest.Do("heading 180", "wait 2");
		guest.Do(Enumerable.Repeat(new string[] { "step", "wait 0.6" }, 8).SelectMany(c => c).ToArray());
		Assert.True(Live(() => mine.tag == "MainCamera", 10));
		Assert.Equal(100, mine.GetComponent<Player_Status>().hp);

		// The host walks on and powers up: its overlay shows here, not on the guest's screen.
		for (int steps = 0; steps < 60 && !Game.Drawn("stateup"); steps++) {
			game.Do("step", "wait 0.6");
		}
		Assert.True(Game.Drawn("stateup"));
		Live(() => false, 1);
		Assert.DoesNotContain(Seen(guest), line => line.Contains("stateup"));

		// The host's blow fells the boss on both: the clear image, then the team score with both players' points and ranks.
		GameObject.FindWithTag("EnemyBase").SendMessage("setAttackNumber", 1);
		GameObject.Find("Body").SendMessage("getDamage", 5000f);
		Assert.True(Live(() => Score.explanState >= 6 && Score.point[1] == 500, 12));
		// The host's points: its attack points (the end bonus already in them) and breaks, less 500 for its one fall.
		Assert.True(Score.endAttackFlag[0]);
		Assert.Equal(Score.attackPoints[0] + 500 * Score.breakPoint[0] - 500, Score.point[0]);
		List<string> seen = Seen(guest);
		for (int tries = 0; tries < 5 && !seen.Exists(line => line.Contains("Score_2nd")); tries++) {
			seen = Seen(guest);
		}
		string points = Score.point[0].ToString();
		Assert.Equal(new string[] { points, "500" }, new string[] { Digits(Engine.Draws(), 0), Digits(Engine.Draws(), 1) });
		Assert.Equal(new string[] { points, "500" }, new string[] { Digits(seen, 0), Digits(seen, 1) });
		foreach (List<string> screen in new List<string>[] { Engine.Draws(), seen }) {
			Assert.Contains(screen, line => line.Contains("(533, 796, 221x227) Score_1st"));
			Assert.Contains(screen, line => line.Contains("(864, 840, 173x140) Score_2nd"));
		}
		game.Do("wait 16");
		Assert.Contains("[scene] Clear", game.log);
		guest.Until("[scene] Clear");
	}

	[Fact]
	public void GameOverReachesTheGuestWhenTheLastPlayerFalls(){
		int ports = Peer.Ports();
		using Peer guest = new Peer("PandaStage", ports, GuestPrefs);
		Game game = Stage(HostPrefs, ports);
		Assert.True(Live(() => Other != null && Other.GetComponent<Player>().entry_nubmer == 2, 15));
		GameObject.Find("A").SendMessage("getDamage", 100f);
		Live(() => false, 1);
		Assert.Equal("dead", GameObject.Find("A").tag);
		Assert.False(Game.Drawn("gameover_txt"));
		// What the guest's player sends when it falls.
		Other.SendMessage("sendHp", 0f);
		Assert.True(Live(() => Game.Drawn("gameover_txt"), 4));
		Assert.True(Live(() => game.Scene == "TitleScene", 4));
		guest.Until("[scene] TitleScene");
	}

	[Fact]
	public void TheGuestReplaysTheHostsBossAndGoesToDisconnectedWhenTheHostIsGone(){
		int ports = Peer.Ports();
		using Peer host = new Peer("PandaStage", ports, HostPrefs);
		host.Until("[network] server on port");
		Game game = Stage(GuestPrefs, ports);
		Assert.True(Live(() => Other != null && Other.GetComponent<Player>().entry_nubmer == 1 && GameObject.Find("B") != null, 10));
		Assert.Equal(2, GameObject.Find("B").GetComponent<Player>().entry_nubmer);
		// The host's boss walks toward a player, then warps 40 from one: the guest's boss lands where the host's did.
		Panda_AI panda = Boss.gameObject.GetComponent<Panda_AI>();
		Assert.True(Live(() => panda.net_type == 9, 10));
		Vector3 last = Boss.transform.position;
		Assert.True(Live(() => {
			bool warped = Vector3.Distance(last, Boss.transform.position) > 20;
			last = Boss.transform.position;
			return warped;
		}, 15));
		host.Dispose();
		// The host's player left behind stays the host's: the guest's gauge still reads P2.
		game.Do("wait 1");
		Assert.True(Game.Drawn("HP_gauge_P2") && !Game.Drawn("HP_gauge_P1"));
		game.Do("wait 10");
		Assert.Equal("disconnected", game.Scene);
	}

	// ---- the rules, in one program ----

	/// <summary>Draws the team score as ClearUi does once the boss has fallen.</summary>
	public class Scoreboard : MonoBehaviour {
		void OnGUI(){
			GameObject.FindWithTag("Score").GetComponent<Score>().maltiPlayDraw();
		}
	}

	/// <summary>A team stage of the given size, hosted here.</summary>
	static Game Team(int members){
		Game game = new Game("PandaStage");
		PlayerPrefs.SetInt("OnePlay", 1);
		PlayerPrefs.SetInt("memberCount", members);
		game.Do("wait 0.5");
		return game;
	}

	/// <summary>The rank badges drawn in the last frame, from the left column to the right.</summary>
	static string Badges(){
		return string.Join(" ", Engine.Draws().Select(line => Regex.Match(line, @"\((\d+), .* Score_(\d\w\w)")).Where(m => m.Success)
			.OrderBy(m => int.Parse(m.Groups[1].Value)).Select(m => m.Groups[2].Value));
	}

	[Theory]
	[InlineData(100, 300, 200, "3rd 1st 2nd")]
	[InlineData(100, 200, 200, "3rd 1st 1st")]
	public void EachColumnShowsItsPlayersRankAndTiesShareTheBetterOne(int first, int second, int third, string ranks){
		Game game = Team(2);
		// The points as they cross from each player: slot * 1,000,000 + points.
		foreach (int packed in new int[] { 1000000 + first, 2000000 + second, 3000000 + third, 5000007 }) {
			Score.SendMessage("setPoint", packed);
		}
		Score.explanState = 6;
		new GameObject("Scoreboard").AddComponent<Scoreboard>();
		game.Do("wait 0.1");
		Assert.Equal(new int[] { first, second, third, 0 }, Score.point);
		// A badge's column is the one its rect sits over: 29%, 45% and 63% of the width (the first place grown).
		Assert.Equal(ranks, Badges());
	}

	[Fact]
	public void FourPlayersFromLowToHighShowTheirRanksWithoutAnError(){
		Game game = Team(3);
		foreach (int packed in new int[] { 1000100, 2000200, 3000300, 4000400 }) {
			Score.SendMessage("setPoint", packed);
		}
		Score.explanState = 6;
		new GameObject("Scoreboard").AddComponent<Scoreboard>();
		game.Do("wait 0.1");
		Assert.Equal("4th 3rd 2nd 1st", Badges());
		Assert.DoesNotContain(game.log, line => line.StartsWith("[error]"));
	}

	[Fact]
	public void ACrystalRevivesItsPlayerOnceALivingPlayerIsWithinTen(){
		Game game = Team(1);
		GameObject mate = new GameObject("mate");
		mate.tag = "MainCamera";
		mate.AddComponent<Player_Status>();
		mate.transform.position = new Vector3(0, 0, 10.2f);
		GameObject player = GameObject.Find("A");
		player.SendMessage("getDamage", 100f);
		game.Do("wait 5.5");
		Assert.NotNull(GameObject.Find("crystal(Clone)"));
		Assert.Equal("dead", player.tag);
		mate.transform.position = new Vector3(0, 0, 9.8f);
		game.Do("wait 0.1");
		Assert.Equal("MainCamera", player.tag);
		Assert.Equal(100, player.GetComponent<Player_Status>().hp);
		Assert.Null(GameObject.Find("crystal(Clone)"));
	}

	[Fact]
	public void APeersQuickHitsLeaveNoComboForTheNextHitHere(){
		Game game = Team(1);
		// The hp the guest's boss sends after two of its hits 0.2 s apart (10, then 12 with its combo).
		Boss.SendMessage("sendHp", 3790f);
		game.Do("wait 0.2");
		Boss.SendMessage("sendHp", 3778f);
		game.Do("wait 1");
		Boss.SendMessage("setAttackNumber", 1);
		GameObject.Find("Body").SendMessage("getDamage", 10f);
		Assert.Equal(3768, Boss.hp, 3);
	}

	[Fact]
	public void TheBossGaugeIsFullAtTheHpOfTheTeamWhicheverStartsFirst(){
		Game game = Team(1);
		GameObject.FindWithTag("EnemyBase").GetComponent<Inzible_HP_Gauge>().enabled = false;
		GameObject boss = new GameObject("boss");
		boss.transform.position = new Vector3(0, 0, 25);
		boss.AddComponent<Inzible_HP_Gauge>();
		boss.AddComponent<Enemy_StatusKeeper>().max_hp = 1800;
		game.Do("wait 0.1");
		Assert.Equal(3800, boss.GetComponent<Enemy_StatusKeeper>().hp);
		Assert.Contains(Engine.Draws(), line => line.StartsWith("DrawTexture (806, 553, 307x17) UI_HP_gauge"));
	}
}
