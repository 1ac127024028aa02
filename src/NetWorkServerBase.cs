using UnityEngine;

public class NetWorkServerBase : MonoBehaviour {

    //---ポート番号---
    private string port = "4211";

    //---プレイヤーデータ---
    private bool[] connected = new bool [3];

    // Use this for initialization
    void Start () {
        

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //---サーバ設定---
    public void setServer(){

        // Up to 10 connections on port 4211. false turns off NAT punchthrough.
        Network.InitializeServer(10, int.Parse(port), false);
    }

    //---クライアントが切断されたとき---
    public void OnPlayerDisconnected(NetworkPlayer pl)
    {
        // Removes that player's buffered RPCs and network-instantiated objects.
        Network.RemoveRPCs(pl);
        Network.DestroyPlayerObjects(pl);
    }

    //---サーバ側だったら---
    public void OnServerInitialized()
    {
        // Unity calls this after InitializeServer succeeds.
        CreatePlayer();
    }

    void CreatePlayer()
    {
       
    }
}
