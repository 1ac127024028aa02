using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>Two users on one machine: one makes a room, the other joins it by typing 127.0.0.1; the host picks Panda.</summary>
public sealed class LobbySession : System.IDisposable {
	public readonly Peer host, guest;
	public readonly List<string> host_screen;

	public LobbySession(){
		int ports = Peer.Ports();
		host = new Peer("HostScene", ports);
		guest = new Peer("HostScene", ports);
		host.Do("wait 3", "click 25 50");
		guest.Do("wait 3", "click 75 50");
		host.Until("[network] server on port");
		guest.Until("[scene] ClientScene");
		LobbyTests.Join(guest);
		host.Until("[network] player 1 connected");
		guest.Do("wait 0.5", "click 80 80");
		host.Do("wait 0.2", "screen");
		host.Until("[screen]");
		host_screen = host.Lines();
		host.Do("click 86 82", "wait 3", "click 10 47", "wait 1", "click 50 50");
		host.Until("[scene] WeaponSelectScene");
		guest.Until("[scene] WeaponSelectScene");
	}

	public void Dispose(){
		host.Dispose();
		guest.Dispose();
	}
}

public class LobbyTests : IClassFixture<LobbySession> {
	readonly LobbySession session;

	public LobbyTests(LobbySession session){
		this.session = session;
	}

	/// <summary>Types 127.0.0.1 into the four fields of the client lobby and taps Connect.</summary>
	public static void Join(Peer guest){
		guest.Do("wait 0.5", "click 15 40", "wait 0.1", "type 127", "click 38 40", "wait 0.1", "type 0", "click 61 40", "wait 0.1", "type 0", "click 85 40", "wait 0.1", "type 1", "wait 0.1", "click 35 80");
		guest.Until("[network] connected to 127.0.0.1:");
	}

	[Fact]
	public void MakeGoesToTheHostLobbyAndJoinToTheClientLobby(){
		Assert.True(session.host.Printed("[scene] ServerScene"));
		Assert.Equal("0", session.host.Pref("connected"));
		Assert.Equal("0", session.host.Pref("Player_number"));
		Assert.Equal("1", session.guest.Pref("connected"));
	}

	[Fact]
	public void HostLobbyShowsTheGuestThenSendsThePickedStageAndMovesOn(){
		Assert.Contains("  DrawTexture (77, 788, 384x194) connect_check_connect_2P", session.host_screen);
		Assert.Contains("  DrawTexture (538, 788, 384x194) connect_check_no_connect_3P", session.host_screen);
		Assert.True(session.host.Printed("SendOk"));
		Assert.Equal("1", session.host.Pref("stage"));
		Assert.Equal("1", session.host.Pref("memberCount"));
	}

	[Fact]
	public void ClientLobbySavesTheAddressAndWhatTheHostSentThenMovesOnAfterIt(){
		Peer guest = session.guest;
		Assert.Equal(new string[] { "127.0.0.1", "127", "0", "0", "1" }, new string[] { guest.Pref("ip"), guest.Pref("ip1"), guest.Pref("ip2"), guest.Pref("ip3"), guest.Pref("ip4") });
		Assert.Equal(new string[] { "1", "1", "1" }, new string[] { guest.Pref("stage"), guest.Pref("memberCount"), guest.Pref("Player_number") });
		List<string> lines = guest.Lines();
		Assert.True(lines.IndexOf("testnumer1") < lines.FindIndex(line => line == "[scene] WeaponSelectScene"));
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
		first.Dispose();
		host.Until("[network] player 1 disconnected");
		Join(third);
		host.Until("[network] player 3 connected");
		second.Do("wait 0.5", "click 80 80");
		third.Do("wait 0.5", "click 80 80");
		host.Do("wait 0.6", "screen", "click 86 82", "wait 3", "click 50 50");
		second.Until("testnumer");
		third.Until("testnumer");
		List<string> screen = host.Lines();
		Assert.Contains("  DrawTexture (538, 788, 384x194) connect_check_connect_3P", screen);
		Assert.Contains("  DrawTexture (998, 788, 384x194) connect_check_no_connect_4P", screen);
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

	public class Second : First {
		[RPC]
		void Got(int a, float b, string c, bool d){
			Debug.Log("Second " + a + " " + b + " " + c + " " + d);
		}
	}

	public class Plain : MonoBehaviour {
		void Got(int a, float b, string c, bool d){
			Debug.Log("Plain, no [RPC]");
		}
	}

	[Fact]
	public void RpcArgumentsKeepTheirTypesReachEveryRpcScriptInOrderAndAreFlushedBeforeDisconnect(){
		Engine.RegisterScene("RpcTest", () => {
			GameObject go = new GameObject("Typed");
			go.AddComponent<NetworkView>();
			go.AddComponent<Second>();
			go.AddComponent<Plain>();
			go.AddComponent<First>();
		});
		Game game = new Game("RpcTest");
		Network.InitializeServer(10, 4211, false);
		using TcpClient guest = new TcpClient("127.0.0.1", 4211 + Network.PortOffset);
		MemoryStream rpc = new MemoryStream();
		BinaryWriter w = new BinaryWriter(rpc);
		w.Write((byte)2);
		w.Write(1);
		w.Write(-1);
		w.Write(1L);
		w.Write("Got");
		w.Write((byte)4);
		w.Write('i'); w.Write(3);
		w.Write('f'); w.Write(2.5f);
		w.Write('s'); w.Write("x");
		w.Write('b'); w.Write(true);
		BinaryWriter send = new BinaryWriter(guest.GetStream());
		send.Write((int)rpc.Length);
		send.Write(rpc.ToArray());
		game.Do("wait 0.2");
		Assert.Equal(new string[] { "Second 3 2.5 x True", "First 3 2.5 x True" }, game.log.FindAll(line => line.EndsWith("x True")));

		GameObject.Find("Typed").GetComponent<NetworkView>().RPC("Got", RPCMode.Others, 7, 1.5f, "y", false);
		Network.Disconnect();
		BinaryReader read = new BinaryReader(guest.GetStream());
		List<byte> kinds = new List<byte>();
		while (kinds.Count == 0 || kinds[kinds.Count - 1] != 6) {
			byte[] frame = read.ReadBytes(read.ReadInt32());
			kinds.Add(frame[0]);
			if (frame[0] == 2) {
				Assert.EndsWith("Got", System.Text.Encoding.UTF8.GetString(frame, 0, 21));
				Assert.Equal(new byte[] { 4, (byte)'i', 7, 0, 0, 0, (byte)'f' }, frame[21..28]);
			}
		}
		Assert.Equal(new byte[] { 1, 2, 6 }, kinds);
	}
}
