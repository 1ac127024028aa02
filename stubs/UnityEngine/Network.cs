// Stand-in for the Unity engine: legacy networking between running programs over TCP, polled once a frame.
// A star, as in Unity: the server relays what a client sends to the others. Each message is a frame (int32 length,
// then a kind byte): Welcome (your player id), Rpc (sender, target: a player or -1 for the others, view, name,
// typed arguments), Spawn (Network.Instantiate: owner, prefab path, first view id, position, rotation; the server
// keeps these for late joiners), State (view, serialized bytes), Destroy (a player's objects), Bye.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine {
	public enum RPCMode {
		Server = 0,
		Others = 1,
		All = 2,
	}

	public enum NetworkConnectionError {
		NoError = 0,
	}

	public enum NetworkDisconnection {
		LostConnection = 20,
		Disconnected = 19,
	}

	/// <summary>0 is the server; clients are numbered from 1 in join order.</summary>
	public struct NetworkPlayer {
		internal int id;
	}

	public struct NetworkMessageInfo {
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPC : Attribute {
	}

	/// <summary>The values are written (or read) in order, untagged, as in Unity.</summary>
	public class BitStream {
		internal bool writing;
		internal BinaryWriter writer;
		internal BinaryReader reader;

		public bool isWriting { get { return writing; } }

		public void Serialize(ref int value){
			if (writing) {
				writer.Write(value);
			} else if (reader.BaseStream.Length - reader.BaseStream.Position >= 4) {
				value = reader.ReadInt32();
			}
		}

		public void Serialize(ref float value){
			if (writing) {
				writer.Write(value);
			} else if (reader.BaseStream.Length - reader.BaseStream.Position >= 4) {
				value = reader.ReadSingle();
			}
		}
	}

	public class NetworkView : Behaviour {
		public Component observed;
		// Scene views are numbered 1, 2, ... in the order the scene makes them; Network.Instantiate's views carry
		// their owner in the high bits. 0: no network id (RPCs run here only).
		[NonSerialized] internal long id;
		[NonSerialized] internal int owner;

		public bool isMine { get { return id == 0 || owner == Network.local; } }

		public void RPC(string name, RPCMode mode, params object[] args){
			if (mode == RPCMode.All || (mode == RPCMode.Server && Network.server)) {
				Network.Dispatch(this, name, args);
			}
			if (mode != RPCMode.Server) {
				Network.SendRpc(this, name, -1, args);
			} else if (!Network.server) {
				Network.SendRpc(this, name, 0, args);
			}
		}

		public void RPC(string name, NetworkPlayer target, params object[] args){
			if (target.id == Network.local) {
				Network.Dispatch(this, name, args);
			} else {
				Network.SendRpc(this, name, target.id, args);
			}
		}
	}

	public static class MasterServer {
		public static void UnregisterHost(){
		}
	}

	public static class Network {
		const byte Welcome = 1, Rpc = 2, Spawn = 3, State = 4, Destroy = 5, Bye = 6;
		const long Allocated = 1L << 32;

		/// <summary>Host setting, not Unity's: added to every port the game names, so that test runs keep apart.</summary>
		public static int PortOffset { get; set; }

		internal static bool server;
		// This program's player id; a lost server leaves it as it was, so the others' objects stay theirs.
		internal static int local;
		static TcpListener listener;
		static Peer to_server;
		static readonly List<Peer> clients = new List<Peer>();
		static readonly List<Peer> closing = new List<Peer>();
		static readonly List<string> callbacks = new List<string>();
		static readonly Dictionary<long, NetworkView> views = new Dictionary<long, NetworkView>();
		static readonly List<KeyValuePair<int, byte[]>> spawns = new List<KeyValuePair<int, byte[]>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int next_player, next_view, spawn_owner = -1;
		static long spawn_first;
		static float next_sync;

		public static float sendRate { get; set; } = 15;

		/// <summary>The server's clients in join order; a client's one link to its server.</summary>
		public static NetworkPlayer[] connections {
			get {
				List<NetworkPlayer> list = new List<NetworkPlayer>();
				if (server) {
					foreach (Peer c in clients) {
						list.Add(c.player);
					}
				} else if (to_server != null && to_server.welcomed) {
					list.Add(to_server.player);
				}
				return list.ToArray();
			}
		}

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat){
			if (server || to_server != null) {
				return NetworkConnectionError.NoError;
			}
			try {
				listener = new TcpListener(IPAddress.Any, listenPort + PortOffset);
				listener.Start();
			} catch (SocketException) {
				listener = null;
				Engine.Output("[error] Failed to initialize network interface. Is the listen port " + (listenPort + PortOffset) + " already in use?");
				return NetworkConnectionError.NoError;
			}
			server = true;
			local = 0;
			next_player = 1;
			spawns.Clear();
			Engine.Output("[network] server on port " + (listenPort + PortOffset));
			callbacks.Add("OnServerInitialized");
			return NetworkConnectionError.NoError;
		}

		/// <summary>Starts connecting without waiting; OnConnectedToServer comes once the server has welcomed us.</summary>
		public static NetworkConnectionError Connect(string IP, int remotePort){
			IPAddress address;
			if (server || to_server != null) {
				return NetworkConnectionError.NoError;
			}
			if (!IPAddress.TryParse(IP, out address)) {
				Engine.Output("[network] failed to connect: no address '" + IP + "'");
				return NetworkConnectionError.NoError;
			}
			Socket socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			socket.NoDelay = true;
			to_server = new Peer(socket, 0);
			to_server.where = IP + ":" + (remotePort + PortOffset);
			to_server.connecting = socket.ConnectAsync(address, remotePort + PortOffset);
			return NetworkConnectionError.NoError;
		}

		/// <summary>Sends what is pending, then a Bye; the other side gets its callback. None comes here.</summary>
		public static void Disconnect(){
			bool was = server || (to_server != null && to_server.welcomed);
			if (listener != null) {
				listener.Stop();
				listener = null;
			}
			foreach (Peer c in clients) {
				c.Close(true);
			}
			clients.Clear();
			if (to_server != null) {
				to_server.Close(to_server.welcomed);
				to_server = null;
			}
			server = false;
			local = 0;
			spawns.Clear();
			callbacks.Clear();
			if (was) {
				Engine.Output("[network] disconnected");
			}
		}

		/// <summary>Spawns the prefab on every peer (and, through the server, on later joiners); its views belong to this program.</summary>
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group){
			if (!server && (to_server == null || !to_server.welcomed)) {
				return Object.Instantiate(prefab, position, rotation);
			}
			string path = null;
			foreach (KeyValuePair<string, Object> asset in Engine.assets) {
				if ((object)asset.Value == (object)prefab) {
					path = asset.Key;
				}
			}
			long first = (local + 1) * Allocated + next_view + 1;
			Object copy = Place(prefab, local, first, position, rotation);
			if (path != null) {
				byte[] frame = Frame(Spawn, w => {
					w.Write(local);
					w.Write(path);
					w.Write(first);
					Write(w, position);
					w.Write(rotation.x); w.Write(rotation.y); w.Write(rotation.z); w.Write(rotation.w);
				});
				if (server) {
					spawns.Add(new KeyValuePair<int, byte[]>(local, frame));
				}
				Relay(frame, -1);
			}
			return copy;
		}

		/// <summary>Destroys the objects that player made by Network.Instantiate, here and (from the server) on every client.</summary>
		public static void DestroyPlayerObjects(NetworkPlayer playerID){
			DestroyOwned(playerID.id);
			if (server) {
				spawns.RemoveAll(s => s.Key == playerID.id);
				Relay(Frame(Destroy, w => w.Write(playerID.id)), -1);
			}
		}

		public static void RemoveRPCs(NetworkPlayer playerID){
		}

		// ---- sending ----

		static byte[] Frame(byte kind, Action<BinaryWriter> body){
			MemoryStream m = new MemoryStream();
			BinaryWriter w = new BinaryWriter(m);
			w.Write(0);
			w.Write(kind);
			body(w);
			w.Flush();
			byte[] frame = m.ToArray();
			BitConverter.GetBytes(frame.Length - 4).CopyTo(frame, 0);
			return frame;
		}

		static void Write(BinaryWriter w, Vector3 v){
			w.Write(v.x); w.Write(v.y); w.Write(v.z);
		}

		static Vector3 ReadVector(BinaryReader r){
			return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
		}

		/// <summary>Sends a frame toward target (a player, or -1 for all): a client sends all through its server.</summary>
		static void Relay(byte[] frame, int target){
			if (to_server != null && to_server.welcomed) {
				to_server.Send(frame);
			}
			foreach (Peer c in clients) {
				if (target < 0 || c.player.id == target) {
					c.Send(frame);
				}
			}
		}

		internal static void SendRpc(NetworkView view, string name, int target, object[] args){
			if (view.id == 0) {
				return;
			}
			Relay(RpcFrame(local, target, view.id, name, args), target);
		}

		/// <summary>An Rpc frame: sender, target, view, name and the arguments, each tagged with its type.</summary>
		internal static byte[] RpcFrame(int sender, int target, long view, string name, object[] args){
			return Frame(Rpc, w => {
				w.Write(sender);
				w.Write(target);
				w.Write(view);
				w.Write(name);
				w.Write((byte)args.Length);
				foreach (object arg in args) {
					if (arg is int) {
						w.Write('i'); w.Write((int)arg);
					} else if (arg is float) {
						w.Write('f'); w.Write((float)arg);
					} else if (arg is bool) {
						w.Write('b'); w.Write((bool)arg);
					} else {
						w.Write('s'); w.Write(Convert.ToString(arg, System.Globalization.CultureInfo.InvariantCulture));
					}
				}
			});
		}

		// ---- the frame's part: accept, connect, read, sync ----

		internal static void Poll(){
			string[] due = callbacks.ToArray();
			callbacks.Clear();
			foreach (string callback in due) {
				Engine.Broadcast(callback, null);
			}
			while (listener != null && listener.Pending()) {
				Peer c = new Peer(listener.AcceptSocket(), next_player++);
				c.welcomed = true;
				clients.Add(c);
				c.Send(Frame(Welcome, w => w.Write(c.player.id)));
				foreach (KeyValuePair<int, byte[]> spawn in spawns) {
					c.Send(spawn.Value);
				}
				Engine.Output("[network] player " + c.player.id + " connected");
				Engine.Broadcast("OnPlayerConnected", c.player);
			}
			Peer link = to_server;
			if (link != null && link.connecting != null && link.connecting.IsCompleted) {
				if (link.connecting.IsFaulted || link.connecting.IsCanceled) {
					Engine.Output("[network] failed to connect to " + link.where);
					link.socket.Close();
					to_server = null;
				} else {
					link.socket.Blocking = false;
				}
				link.connecting = null;
			}
			if (to_server != null && to_server.connecting == null) {
				Read(to_server);
			}
			foreach (Peer c in clients.ToArray()) {
				Read(c);
			}
			foreach (Peer c in closing.ToArray()) {
				c.Linger();
			}
			if ((clients.Count > 0 || (to_server != null && to_server.welcomed)) && Time.time >= next_sync) {
				next_sync = Time.time + 1 / sendRate;
				Sync();
			}
		}

		/// <summary>Handles the peer's whole frames in order; stops when a handler ends the link.</summary>
		static void Read(Peer peer){
			if (!peer.Linked()) {
				return;
			}
			bool open = peer.Receive();
			byte[] frame;
			while (peer.Linked() && (frame = peer.Next()) != null) {
				try {
					Handle(peer, frame);
				} catch (EndOfStreamException) {
					Engine.Output("[error] a network message was cut short");
				}
			}
			if (!open && peer.Linked()) {
				Lost(peer, NetworkDisconnection.LostConnection);
			}
		}

		static void Lost(Peer peer, NetworkDisconnection why){
			peer.Close(false);
			if (peer == to_server && !peer.welcomed) {
				to_server = null;
				Engine.Output("[network] failed to connect to " + peer.where);
			} else if (peer == to_server) {
				to_server = null;
				Engine.Output("[network] disconnected from the server");
				Engine.Broadcast("OnDisconnectedFromServer", why);
			} else {
				clients.Remove(peer);
				Engine.Output("[network] player " + peer.player.id + " disconnected");
				Engine.Broadcast("OnPlayerDisconnected", peer.player);
			}
		}

		static void Handle(Peer peer, byte[] frame){
			BinaryReader r = new BinaryReader(new MemoryStream(frame));
			switch (r.ReadByte()) {
			case Welcome:
				local = r.ReadInt32();
				peer.welcomed = true;
				Engine.Output("[network] connected to " + peer.where + " as player " + local);
				Engine.Broadcast("OnConnectedToServer", null);
				break;
			case Rpc: {
				r.ReadInt32();
				int target = r.ReadInt32();
				long id = r.ReadInt64();
				string name = r.ReadString();
				object[] args = new object[r.ReadByte()];
				for (int i = 0; i < args.Length; i++) {
					char tag = r.ReadChar();
					args[i] = tag == 'i' ? r.ReadInt32() : tag == 'f' ? r.ReadSingle() : tag == 'b' ? (object)r.ReadBoolean() : r.ReadString();
				}
				if (server && target != 0) {
					Forward(frame, target, peer);
				}
				if (!server || target <= 0) {
					NetworkView view;
					if (views.TryGetValue(id, out view) && view != null) {
						Dispatch(view, name, args);
					} else {
						Engine.Output("[error] View ID " + id + " not found during execution of RPC '" + name + "'");
					}
				}
				break;
			}
			case Spawn: {
				int owner = r.ReadInt32();
				string path = r.ReadString();
				long first = r.ReadInt64();
				Vector3 position = ReadVector(r);
				Quaternion rotation = new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
				if (server) {
					spawns.Add(new KeyValuePair<int, byte[]>(owner, Whole(frame)));
					Forward(frame, -1, peer);
				}
				Object prefab = Resources.Load(path);
				if ((object)prefab == null) {
					Engine.Output("[error] Network.Instantiate: no prefab " + path);
				} else {
					Place(prefab, owner, first, position, rotation);
				}
				break;
			}
			case State: {
				long id = r.ReadInt64();
				if (server) {
					Forward(frame, -1, peer);
				}
				NetworkView view;
				if (views.TryGetValue(id, out view) && view != null && (object)view.observed != null) {
					Serialize(view, false, r, null);
				}
				break;
			}
			case Destroy:
				DestroyOwned(r.ReadInt32());
				break;
			case Bye:
				Lost(peer, NetworkDisconnection.Disconnected);
				break;
			}
		}

		static byte[] Whole(byte[] frame){
			byte[] whole = new byte[frame.Length + 4];
			BitConverter.GetBytes(frame.Length).CopyTo(whole, 0);
			frame.CopyTo(whole, 4);
			return whole;
		}

		static void Forward(byte[] frame, int target, Peer from){
			foreach (Peer c in clients.ToArray()) {
				if (c != from && (target < 0 || c.player.id == target)) {
					c.Send(Whole(frame));
				}
			}
		}

		/// <summary>The owner of each observed view sends its state at sendRate: a Transform, or OnSerializeNetworkView.</summary>
		static void Sync(){
			foreach (NetworkView view in new List<NetworkView>(views.Values)) {
				if (view == null || !view.isMine || !view.Runs || (object)view.observed == null || view.observed.destroyed) {
					continue;
				}
				MemoryStream m = new MemoryStream();
				BinaryWriter w = new BinaryWriter(m);
				Serialize(view, true, null, w);
				if (m.Length > 0) {
					w.Flush();
					Relay(Frame(State, f => { f.Write(view.id); f.Write(m.ToArray()); }), -1);
				}
			}
		}

		static void Serialize(NetworkView view, bool writing, BinaryReader r, BinaryWriter w){
			Transform t = view.observed as Transform;
			if (t != null) {
				if (writing) {
					Write(w, t.local_position);
					w.Write(t.local_rotation.x); w.Write(t.local_rotation.y); w.Write(t.local_rotation.z); w.Write(t.local_rotation.w);
				} else {
					t.local_position = ReadVector(r);
					t.local_rotation = new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
				}
				return;
			}
			MethodInfo m = Method(view.observed.GetType(), "OnSerializeNetworkView", false);
			if (m != null) {
				BitStream stream = new BitStream();
				stream.writing = writing;
				stream.writer = w;
				stream.reader = writing ? null : new BinaryReader(new MemoryStream(r.ReadBytes((int)(r.BaseStream.Length - r.BaseStream.Position))));
				try {
					m.Invoke(view.observed, new object[] { stream, new NetworkMessageInfo() });
				} catch (TargetInvocationException e) {
					Engine.Error(e.InnerException, view.observed.GetType().Name + ".OnSerializeNetworkView");
				}
			}
		}

		// ---- views and objects ----

		/// <summary>Clones the prefab for Network.Instantiate: its views, in tree order, get ids from first on, owned by owner.</summary>
		static Object Place(Object prefab, int owner, long first, Vector3 position, Quaternion rotation){
			spawn_owner = owner;
			spawn_first = first;
			try {
				return Object.Instantiate(prefab, position, rotation);
			} finally {
				spawn_owner = -1;
			}
		}

		internal static void Instantiated(GameObject copy){
			if (spawn_owner < 0) {
				return;
			}
			foreach (NetworkView view in Views(copy, new List<NetworkView>())) {
				view.owner = spawn_owner;
				view.id = spawn_first++;
				views[view.id] = view;
				if (spawn_owner == local) {
					next_view++;
				}
			}
		}

		static List<NetworkView> Views(GameObject go, List<NetworkView> list){
			foreach (Component c in go.components) {
				if (c is NetworkView) {
					list.Add((NetworkView)c);
				}
			}
			foreach (Transform child in go.transform.children) {
				Views(child.gameObject, list);
			}
			return list;
		}

		/// <summary>After a scene builder: its views are numbered 1, 2, ... in the order they were made, owned by the server.</summary>
		internal static void SceneLoaded(){
			int scene_views = 0;
			List<NetworkView> made = new List<NetworkView>();
			foreach (GameObject go in Engine.objects) {
				foreach (Component c in go.components) {
					if (c is NetworkView && ((NetworkView)c).id == 0) {
						made.Add((NetworkView)c);
					}
				}
			}
			foreach (NetworkView view in made) {
				view.id = ++scene_views;
				view.owner = 0;
				views[view.id] = view;
			}
		}

		internal static void Forget(GameObject go){
			foreach (Component c in go.components) {
				NetworkView view = c as NetworkView;
				NetworkView known;
				if (view != null && views.TryGetValue(view.id, out known) && known == view) {
					views.Remove(view.id);
				}
			}
		}

		static void DestroyOwned(int player){
			foreach (NetworkView view in new List<NetworkView>(views.Values)) {
				if (view.id >= Allocated && view.owner == player) {
					Object.Destroy(view.transform.Root().gameObject);
				}
			}
		}

		/// <summary>Runs an RPC on every script of the view's object that has an [RPC] method of that name, in order.</summary>
		internal static void Dispatch(NetworkView view, string name, object[] args){
			bool found = false;
			foreach (Component c in view.gameObject.components.ToArray()) {
				MethodInfo m = c is MonoBehaviour && !c.destroyed ? Method(c.GetType(), name, true) : null;
				if (m != null) {
					found = true;
					try {
						m.Invoke(c, args);
					} catch (TargetInvocationException e) {
						Engine.Error(e.InnerException, c.GetType().Name + "." + name);
					} catch (Exception e) when (e is ArgumentException || e is TargetParameterCountException) {
						Engine.Error(e, c.GetType().Name + "." + name);
					}
				}
			}
			if (!found) {
				Engine.Output("[error] RPC call failed because the function '" + name + "' does not exist in any script attached to '" + view.gameObject.name + "'");
			}
		}

		/// <summary>The most derived declaration of the name, of any access (for an RPC, only one marked [RPC]).</summary>
		static MethodInfo Method(Type type, string name, bool rpc){
			string key = type.FullName + ":" + name + ":" + rpc;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) {
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && (!rpc || m.IsDefined(typeof(RPC), false))) {
						found = m;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Engine.Reset: every link dropped at once, every id forgotten.</summary>
		internal static void Shutdown(){
			if (listener != null) {
				listener.Stop();
				listener = null;
			}
			foreach (Peer c in clients) {
				c.socket.Close();
			}
			foreach (Peer c in closing) {
				c.socket.Close();
			}
			if (to_server != null) {
				to_server.socket.Close();
			}
			clients.Clear();
			closing.Clear();
			to_server = null;
			server = false;
			local = 0;
			next_view = 0;
			next_sync = 0;
			spawns.Clear();
			callbacks.Clear();
			views.Clear();
		}

		/// <summary>One TCP link: a non-blocking socket, what is still to send, and what came in but is not yet a whole frame.</summary>
		sealed class Peer {
			internal readonly Socket socket;
			internal readonly NetworkPlayer player;
			internal Task connecting;
			internal string where = string.Empty;
			internal bool welcomed;
			readonly List<byte> inbox = new List<byte>();
			readonly List<byte> outbox = new List<byte>();
			readonly byte[] buffer = new byte[8192];
			bool closed, shut;
			float give_up;

			internal Peer(Socket socket, int id){
				this.socket = socket;
				player.id = id;
				if (socket.Connected) {
					socket.Blocking = false;
					socket.NoDelay = true;
				}
			}

			internal bool Linked(){
				return !closed;
			}

			internal void Send(byte[] frame){
				if (!closed) {
					outbox.AddRange(frame);
					Flush();
				}
			}

			void Flush(){
				while (outbox.Count > 0) {
					SocketError error;
					int sent = socket.Send(outbox.ToArray(), 0, outbox.Count, SocketFlags.None, out error);
					if (error != SocketError.Success || sent <= 0) {
						return;
					}
					outbox.RemoveRange(0, sent);
				}
			}

			/// <summary>Takes in what has arrived; false once the other side has closed.</summary>
			internal bool Receive(){
				try {
					while (socket.Available > 0) {
						int n = socket.Receive(buffer);
						for (int i = 0; i < n; i++) {
							inbox.Add(buffer[i]);
						}
					}
					return !(socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0);
				} catch (SocketException) {
					return false;
				} catch (ObjectDisposedException) {
					return false;
				}
			}

			internal byte[] Next(){
				if (inbox.Count < 4) {
					return null;
				}
				int length = BitConverter.ToInt32(inbox.ToArray(), 0);
				if (inbox.Count < 4 + length) {
					return null;
				}
				byte[] frame = inbox.GetRange(4, length).ToArray();
				inbox.RemoveRange(0, 4 + length);
				return frame;
			}

			/// <summary>Ends the link: with a Bye, sent after what is pending, then held open until the other side closes.</summary>
			internal void Close(bool bye){
				if (closed) {
					return;
				}
				if (bye && connecting == null) {
					Send(Frame(Network.Bye, w => { }));
				}
				closed = true;
				give_up = Time.time + 5;
				Network.closing.Add(this);
				Linger();
			}

			internal void Linger(){
				if (connecting == null && Time.time <= give_up) {
					Flush();
					if (!shut && outbox.Count == 0) {
						try {
							socket.Shutdown(SocketShutdown.Send);
						} catch (SocketException) {
						}
						shut = true;
					}
					bool open = Receive();
					inbox.Clear();
					if (!shut || open) {
						return;
					}
				}
				socket.Close();
				Network.closing.Remove(this);
			}
		}
	}
}
