// Stand-in for the Unity engine: legacy networking. Plain for now: a server runs alone, RPCs reach this program only.
using System;
using System.Collections.Generic;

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

	public struct NetworkPlayer {
		internal int id;
	}

	public struct NetworkMessageInfo {
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPC : Attribute {
	}

	public class BitStream {
		internal bool writing;

		public bool isWriting { get { return writing; } }

		public void Serialize(ref int value){
		}

		public void Serialize(ref float value){
		}
	}

	public class NetworkView : Behaviour {
		public Component observed;

		public bool isMine { get { return true; } }

		public void RPC(string name, RPCMode mode, params object[] args){
			if (mode == RPCMode.All || (mode == RPCMode.Server && Network.server)) {
				Network.Dispatch(this, name, args);
			}
		}

		public void RPC(string name, NetworkPlayer target, params object[] args){
		}
	}

	public static class MasterServer {
		public static void UnregisterHost(){
		}
	}

	public static class Network {
		internal static bool server;
		static readonly List<string> callbacks = new List<string>();

		public static float sendRate { get; set; } = 15;

		public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat){
			server = true;
			callbacks.Add("OnServerInitialized");
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(string IP, int remotePort){
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect(){
			server = false;
		}

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group){
			return Object.Instantiate(prefab, position, rotation);
		}

		public static void DestroyPlayerObjects(NetworkPlayer playerID){
		}

		public static void RemoveRPCs(NetworkPlayer playerID){
		}

		/// <summary>Runs an RPC on every script of the view's object that has an [RPC] method of that name.</summary>
		internal static void Dispatch(NetworkView view, string name, object[] args){
			foreach (Component c in view.gameObject.components.ToArray()) {
				if (c is MonoBehaviour && !c.destroyed) {
					System.Reflection.MethodInfo m = Engine.Find(c.GetType(), name);
					if (m != null) {
						try {
							m.Invoke(c, args);
						} catch (System.Reflection.TargetInvocationException e) {
							Engine.Error(e.InnerException, c.GetType().Name + "." + name);
						}
					}
				}
			}
		}

		internal static void Poll(){
			string[] due = callbacks.ToArray();
			callbacks.Clear();
			foreach (string callback in due) {
				Engine.Broadcast(callback, null);
			}
		}

		internal static void Shutdown(){
			server = false;
			callbacks.Clear();
		}

		internal static void SceneLoaded(){
		}

		internal static void Instantiated(GameObject copy){
		}

		internal static void Forget(GameObject go){
		}
	}
}
