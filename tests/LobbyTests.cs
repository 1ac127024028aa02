/*
 * Checks the lobby, the weapon select and the RPC wire format, both across separate Host programs
 * and inside this process. LobbySession drives one host and one guest Peer once, from the title to
 * PandaStage. The LobbyTests facts then read only what those two programs left: their logs, the
 * host's captured screen and their prefs files. GuestsAreNumberedInJoinOrder starts its own four
 * programs on a fresh port offset. RpcTests talk to a server in this process over a raw TcpClient,
 * writing and reading length-prefixed frames.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>Two users on one machine, from the title: one makes a room, the other joins it by typing 127.0.0.1; the
/// host picks Panda. In the weapon select the guest takes the gunner, then the host the blader and confirms; both go
/// on to the stage. Both programs have quit when the tests look.</summary>
public sealed class LobbySession : System.IDisposable {
	public readonly Peer host, guest;
	/// <summary>
	/// Every line the host printed up to its screen dump in the host lobby, taken while the guest
	/// shows as connected and before the stage is picked.
	/// </summary>
	public readonly List<string> host_screen;

	public LobbySession(){
		int ports = Peer.Ports();
		host = new Peer("TitleScene", ports);
		guest = new Peer("TitleScene", ports);
		Team(host, "click 25 50");
		Team(guest, "click 75 50");
		// Each step waits for a printed line before sending further commands, since each program
		// runs on its own clock.
		host.Until("[network] server on port");
		guest.Until("[scene] ClientScene");
		LobbyTests.Join(guest);
		host.Until("[network] player 1 connected");
		guest.Do("wait 0.5", "click 80 80");
		host.Do("wait 0.2", "screen");
		// The snapshot is taken only once "[screen]" has appeared, so the lobby dump is in it.
		host.Until("[screen]");
		host_screen = host.Lines();
		// The left arrow at 10 47 turns Panda to the front and the centre tap saves stage 1, as
		// MenuTests shows for StageSelectScene.
		host.Do("click 86 82", "wait 1.2", "click 10 47", "wait 1", "click 50 50");

		// A count of 2 waits until the host has printed this line a second time, the first being
		// the lobby join at 253.
		host.Until("[network] player 1 connected", 2);
		guest.Do("wait 1.2", "click 25 40", "wait 0.2", "click 83 59");
		// The guest's own frame is polled with "screen" until its pick sits in slot 2P; only then
		// does the host pick and confirm.
		guest.Until("  DrawTexture (561, 864, 346x162) G_connect_check_2P_01", 1, "screen");
		host.Do("click 75 40", "wait 0.2", "click 33 59", "wait 0.3", "screen");
		guest.Until("  DrawTexture (108, 864, 346x162) B_connect_check_1P_01", 1, "screen");
		host.Do("wait 1", "click 79 86");
		host.Until("[scene] PandaStage");
		guest.Until("[scene] PandaStage");
		// Quit waits for each exit, so every line and pref is written before a fact reads them;
		// Dispose later finds both exited and only deletes the prefs files.
		host.Quit();
		guest.Quit();
	}

	/// <summary>Taps the title, Game start and the team panel, then makes a room or joins (the choice).</summary>
	static void Team(Peer user, string choice){
		user.Do("wait 1", "click 50 85", "wait 1.2", "click 75 85", "wait 3.2", "click 75 50", "wait 2.2", choice);
	}

	/// <summary>
	/// xUnit calls this once after the last LobbyTests fact; it kills any program still running and
	/// deletes its prefs file.
	/// </summary>
	public void Dispose(){
		host.Dispose();
		guest.Dispose();
	}
}

/// <summary>
/// IClassFixture makes xUnit build one LobbySession for all the facts below, so the two programs
/// run once and each fact only inspects what they left.
/// </summary>
public class LobbyTests : IClassFixture<LobbySession> {
	readonly LobbySession session;

	public LobbyTests(LobbySession session){
		this.session = session;
	}

	/// <summary>Types 127.0.0.1 into the four fields of the client lobby, each right after its click, and taps Connect.</summary>
	internal static void Join(Peer guest){
		guest.Do("wait 0.5", "click 15 40", "type 127", "click 38 40", "type 0", "click 61 40", "type 0", "click 85 40", "type 1", "click 35 80");
		guest.Until("[network] connected to 127.0.0.1:");
	}

	[Fact]
	public void MakeGoesToTheHostLobbyAndJoinToTheClientLobby(){
		Assert.True(session.host.Printed("[scene] ServerScene"));
		// The host saves connected 0 and Player_number 0, and the guest saves connected 1.
		Assert.Equal("0", session.host.Pref("connected"));
		Assert.Equal("0", session.host.Pref("Player_number"));
		Assert.Equal("1", session.guest.Pref("connected"));
	}

	[Fact]
	public void HostLobbyShowsTheGuestThenSendsThePickedStageAndMovesOn(){
		// The host lobby draws the guest in slot 2 as connected, while slot 3 stays unconnected.
		Assert.Contains("  DrawTexture (77, 788, 384x194) connect_check_connect_2P", session.host_screen);
		Assert.Contains("  DrawTexture (538, 788, 384x194) connect_check_no_connect_3P", session.host_screen);
		Assert.True(session.host.Printed("SendOk"));
		// stage 1 is the Panda picked at 258, and memberCount 1 counts the single guest.
		Assert.Equal("1", session.host.Pref("stage"));
		Assert.Equal("1", session.host.Pref("memberCount"));
	}

	[Fact]
	public void ClientLobbySavesTheAddressAndWhatTheHostSentThenMovesOnAfterIt(){
		Peer guest = session.guest;
		// The address is saved both whole and as its four typed parts.
		Assert.Equal(new string[] { "127.0.0.1", "127", "0", "0", "1" }, new string[] { guest.Pref("ip"), guest.Pref("ip1"), guest.Pref("ip2"), guest.Pref("ip3"), guest.Pref("ip4") });
		Assert.Equal(new string[] { "1", "1", "1" }, new string[] { guest.Pref("stage"), guest.Pref("memberCount"), guest.Pref("Player_number") });
		List<string> lines = guest.Lines();
		// testnumer1 must appear in the guest's log before its WeaponSelectScene line.
		Assert.True(lines.IndexOf("testnumer1") < lines.FindIndex(line => line == "[scene] WeaponSelectScene"));
	}

	[Fact]
	public void TeamWeaponSelectShowsBothPicksInTheirSlotsThenTheHostsConfirmTakesBothToTheStage(){
		List<string> host = session.host.Lines(), guest = session.guest.Lines();
		// Takes the ten lines after the host's last screen dump in the weapon select, the one
		// typed at 263 after both picks. GetRange throws if fewer than ten lines follow it.
		List<string> seen = host.GetRange(host.LastIndexOf("[screen] WeaponSelectScene"), 10);
		Assert.Contains(seen, line => line.StartsWith("  DrawTexture (108, 864, 346x162) B_connect_check_1P_01"));
		Assert.Contains(seen, line => line.StartsWith("  DrawTexture (561, 864, 346x162) G_connect_check_2P_01"));
		// On the guest's screen, slot 3 is still drawn as open.
		Assert.Contains("  DrawTexture (1014, 864, 346x162) weapon_check_3P", guest);
		foreach (List<string> lines in new List<string>[] { host, guest }) {
			int select = lines.IndexOf("[scene] WeaponSelectScene");
			// Each program must pass through RoadScene between the weapon select and PandaStage.
			Assert.True(select < lines.IndexOf("[scene] RoadScene") && lines.IndexOf("[scene] RoadScene") < lines.IndexOf("[scene] PandaStage"));
		}
		// type 1 is the host's blader and type 0 the guest's gunner, matching the picks at 263 and
		// 261.
		Assert.Equal(new string[] { "1", "0" }, new string[] { session.host.Pref("type"), session.guest.Pref("type") });
	}

	[Fact]
	public void GuestsAreNumberedInJoinOrderAndALeaverIsDropped(){
		int ports = Peer.Ports();
		using Peer host = new Peer("ServerScene", ports), first = new Peer("ClientScene", ports);
		using Peer second = new Peer("ClientScene", ports), third = new Peer("ClientScene", ports);
		host.Until("[network] server on port");
		Join(first);
		host.Until("[network] player 1 connected");
		Join(second);
		host.Until("[network] player 2 connected");
		// Killing the first guest makes the host print it as disconnected, and the third joiner is
		// then printed as player 3.
		first.Dispose();
		host.Until("[network] player 1 disconnected");
		Join(third);
		host.Until("[network] player 3 connected");
		second.Do("wait 0.5", "click 80 80");
		third.Do("wait 0.5", "click 80 80");
		// The screen command runs before the pick, so the dump shows the lobby slots holding the
		// two remaining guests.
		host.Do("wait 0.6", "screen", "click 86 82", "wait 1.2", "click 50 50");
		second.Until("testnumer");
		third.Until("testnumer");
		List<string> screen = host.Lines();
		Assert.Contains("  DrawTexture (538, 788, 384x194) connect_check_connect_3P", screen);
		Assert.Contains("  DrawTexture (998, 788, 384x194) connect_check_no_connect_4P", screen);
		// The numbers saved follow join order among the guests still present: second gets 1 and
		// third gets 2. memberCount 2 counts those two, not all three that ever joined.
		Assert.Equal(new string[] { "1", "2", "2", "2" }, new string[] { second.Pref("Player_number"), third.Pref("Player_number"), second.Pref("memberCount"), third.Pref("memberCount") });
	}
}

/// <summary>A guest speaking the wire format of Network.cs straight to a server in this process.</summary>
public class RpcTests {
	public class First : MonoBehaviour {
		[RPC]
		void Got(int a, float b, string c, bool d){
			Debug.Log("First " + a + " " + b + " " + c + " " + d);
		}
	}

	/// <summary>
	/// Second declares its own private Got over First's. The fact expects one line from the Second
	/// component and one from the First component, not two from the Second component.
	/// </summary>
	public class Second : First {
		[RPC]
		void Got(int a, float b, string c, bool d){
			Debug.Log("Second " + a + " " + b + " " + c + " " + d);
		}
	}

	public class Plain : MonoBehaviour {
		/// <summary>
		/// Plain has a matching Got without [RPC], so the fact expects no line from it.
		/// </summary>
		void Got(int a, float b, string c, bool d){
			Debug.Log("Plain, no [RPC]");
		}
	}

	/// <summary>Sends an RPC to scene view 1 as guest 1 would.</summary>
	static void Send(TcpClient guest, string name, params object[] args){
		byte[] frame = Network.RpcFrame(1, -1, 1, name, args);
		guest.GetStream().Write(frame, 0, frame.Length);
	}

	/// <summary>The int argument of each RPC of that name the guest has been sent so far, in order.</summary>
	static List<int> Received(TcpClient guest, string name){
		BinaryReader read = new BinaryReader(guest.GetStream());
		List<int> got = new List<int>();
		// Reads each whole frame already waiting: an int32 length, then that many bytes. Frames of
		// other names and kinds are consumed too, so each call also drains everything received
		// before it.
		while (guest.Available > 0) {
			BinaryReader frame = new BinaryReader(new MemoryStream(read.ReadBytes(read.ReadInt32())));
			// Only kind-2 frames are read further. After the 16 skipped bytes, the length-prefixed
			// name must match, the next byte must be 1 and the type tag must be 'i' before the int
			// is taken.
			if (frame.ReadByte() == 2) {
				frame.ReadBytes(16);
				if (frame.ReadString() == name && frame.ReadByte() == 1 && frame.ReadChar() == 'i') {
					got.Add(frame.ReadInt32());
				}
			}
		}
		return got;
	}

	[Fact]
	public void RpcArgumentsKeepTheirTypesReachEveryRpcScriptInOrderAndAreFlushedBeforeDisconnect(){
		// The scripts are added as Second, Plain, First, and the logged lines are expected in that
		// order.
		Engine.RegisterScene("RpcTest", () => {
			GameObject go = new GameObject("Typed");
			go.AddComponent<NetworkView>();
			go.AddComponent<Second>();
			go.AddComponent<Plain>();
			go.AddComponent<First>();
		});
		Game game = new Game("RpcTest");
		// The server listens at 4211 plus the Network.PortOffset that the Game constructor set
		// from the process id, so the guest dials the same sum.
		Network.InitializeServer(10, 4211, false);
		using TcpClient guest = new TcpClient("127.0.0.1", 4211 + Network.PortOffset);
		Send(guest, "Got", 3, 2.5f, "x", true);
		game.Do("wait 0.2");
		// "2.5" and "True" print as a float and a bool would, which shows the arguments kept their
		// types across the wire.
		Assert.Equal(new string[] { "Second 3 2.5 x True", "First 3 2.5 x True" }, game.log.FindAll(line => line.EndsWith("x True")));

		GameObject.Find("Typed").GetComponent<NetworkView>().RPC("Got", RPCMode.Others, 7, 1.5f, "y", false);
		// Disconnect follows the RPC at once; the guest must still receive the RPC before the
		// kind-6 frame that ends the loop.
		Network.Disconnect();
		BinaryReader read = new BinaryReader(guest.GetStream());
		List<byte> kinds = new List<byte>();
		while (kinds.Count == 0 || kinds[kinds.Count - 1] != 6) {
			byte[] frame = read.ReadBytes(read.ReadInt32());
			kinds.Add(frame[0]);
			if (frame[0] == 2) {
				// Offset 21 is reached by the kind byte, the 16 bytes, one length byte and the
				// three letters of Got (1 + 16 + 1 + 3). The arguments start there, with 7 written
				// little-endian after its 'i' tag.
				Assert.EndsWith("Got", System.Text.Encoding.UTF8.GetString(frame, 0, 21));
				Assert.Equal(new byte[] { 4, (byte)'i', 7, 0, 0, 0, (byte)'f' }, frame[21..28]);
			}
		}
		// The guest must see exactly three frames in order: one of kind 1, then the RPC, then kind
		// 6.
		Assert.Equal(new byte[] { 1, 2, 6 }, kinds);
	}

	[Fact]
	public void TheHostLobbyMovesOnOnlyOnceTheGuestHasAnsweredThePickedStage(){
		Game game = new Game("ServerScene");
		// The short wait lets the server start listening before the TcpClient connects.
		game.Do("wait 0.1");
		using TcpClient guest = new TcpClient("127.0.0.1", 4211 + Network.PortOffset);
		game.Do("wait 1.2", "click 86 82", "wait 1.2", "click 50 50", "wait 2");
		// After the pick the host has sent setEnemyData with 0, yet it stays in ServerScene until
		// the guest answers.
		Assert.Equal(new int[] { 0 }, Received(guest, "setEnemyData"));
		Assert.Equal("ServerScene", game.Scene);
		Send(guest, "enabledConnect");
		game.Do("wait 0.2");
		// The enabledConnect answer makes the host send the guest its number, 1, and then move on
		// within two seconds.
		Assert.Equal(new int[] { 1 }, Received(guest, "getUesrNumber"));
		game.Do("wait 2");
		Assert.Equal("WeaponSelectScene", game.Scene);
	}

	/// <summary>The slot textures the weapon select drew in the last frame, slot 1 to 4.</summary>
	static List<string> Slots(){
		// Split(' ')[4] is the texture name: "DrawTexture (108, 864, 346x162)
		// B_connect_check_1P_01" splits into "DrawTexture", "(108,", "864,", "346x162)" and the
		// name.
		return Engine.Draws().FindAll(draw => draw.Contains("_check_")).ConvertAll(draw => draw.Split(' ')[4]);
	}

	[Fact]
	public void TeamPicksLandInTheHostsSlotOneAndTheGuestsSlotAndCrossAsSlotTimesTenPlusWeapon(){
		Game game = new Game("WeaponSelectScene");
		// OnePlay 1 with memberCount 1 makes this a team weapon select with one guest.
		PlayerPrefs.SetInt("OnePlay", 1);
		PlayerPrefs.SetInt("memberCount", 1);
		game.Do("wait 0.1");
		using TcpClient guest = new TcpClient("127.0.0.1", 4211 + Network.PortOffset);
		// 12 is slot 1 times ten plus weapon 2, which is drawn as the gunner mark in slot 2P. The
		// host's blader pick then fills slot 1P.
		Send(guest, "setType", 12);
		game.Do("wait 1.2", "click 75 40", "wait 0.1", "click 33 59", "wait 0.2");
		Assert.Equal(new string[] { "B_connect_check_1P_01", "G_connect_check_2P_01", "weapon_check_3P", "weapon_check_4P" }, Slots());
		// Drains the setOtherPlayer frames received so far, so the next read holds only those sent
		// after it.
		Received(guest, "setOtherPlayer");
		game.Do("wait 0.1");
		// The host sends each slot as slot × 10 + weapon: 1 for its own blader in slot 0, the
		// guest's 12, and 20 and 30 for the two empty slots.
		Assert.Equal(new int[] { 1, 12, 20, 30 }, Received(guest, "setOtherPlayer").GetRange(0, 4));
		Assert.Equal(1, PlayerPrefs.GetInt("type"));

		// sendDisableType 10 empties slot 1, so its picture returns to weapon_check_2P and the
		// slot is sent as 10.
		Send(guest, "sendDisableType", 10);
		game.Do("wait 0.1");
		Assert.Equal(new string[] { "B_connect_check_1P_01", "weapon_check_2P", "weapon_check_3P", "weapon_check_4P" }, Slots());
		Received(guest, "setOtherPlayer");
		game.Do("wait 0.1");
		Assert.Equal(new int[] { 1, 10, 20, 30 }, Received(guest, "setOtherPlayer").GetRange(0, 4));
	}
}
