/*
 * Starts a legacy Unity network server when the scene begins and records when it is up; its
 * callbacks mirror TestConnect without spawning anything.
 */
using UnityEngine;

public class TestHost : MonoBehaviour {
    bool connected;
    string port = "4211";
    void Start()
    {
        // Up to 10 connections on port 4211, with NAT punchthrough off.
        Network.InitializeServer(10, int.Parse(port), false);
    }
    void Update()
    {
        
    }
    //切断されたとき
    void OnDisconnectedFromServer(NetworkDisconnection pl)
    {
        connected = false;
    }

    public void OnPlayerDisconnected(NetworkPlayer pl)
    {
        Network.DestroyPlayerObjects(pl);
    }
    //ネットワーク上に接続したとき
    public void OnConnectedToServer()
    {
        CreatePlayer();
    }


    //ネットワーク上に接続したとき
    public void OnServerInitialized()
    {
        CreatePlayer();
    }

    //プレイヤーを作る
    void CreatePlayer()
    {
        connected = true;
    }
}
