/*
 * Base for network client components. It holds the server IP and a fixed port, connects with a
 * retry throttle, and keeps two flags from Unity's network callbacks: connected while the server
 * link is up, and dis_connected after the server drops this client or a player leaves.
 * connectServer can be called every frame, because the throttle limits how often it actually
 * connects.
 */
using UnityEngine;

public class NetWorkClientBase : MonoBehaviour {

    public bool connected = false;
    private bool dis_connected = false;

    //---接続を何度も行わないように時間をおく処理のため---
    float connected_one_time;
    float connected_one_add_time = 1.0f;

	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
	
	}

    protected void init()
    {
        Network.sendRate = 30.0f;
    }

    //---ipの初期化---
    public string ip = string.Empty;
    private string port = "4211";

    //---ipの設定---
    public void setIP(string arg_ip) { ip = arg_ip; }
    
    //---接続済みかどうか---
    public bool isConneted(){ return connected; }

    //---接続する---
    public void connectServer(){

        //---接続していないかつ接続する時間だったら---
        if (isConneted() == false && Time.time > connected_one_time)
        {
            Network.Connect(ip, int.Parse(port));
            // The next attempt is allowed only after connected_one_time, one second later by
            // default, so repeated calls don't start overlapping connects.
            connected_one_time = Time.time + connected_one_add_time;
            Debug.Log("tesat");
        }
    }

    //---接続を切断する---
    public void disconnectServer(){
        Network.Disconnect();
        MasterServer.UnregisterHost();
        connected = false;
        dis_connected = false;
    }

    //---接続を切断した---
    void OnDisconnectedFromServer(NetworkDisconnection pl)
    {
        // After a drop, reconnecting waits the same interval.
        connected_one_time = Time.time + connected_one_add_time;
        connected = false;
        dis_connected = true;
    }

    //---プレイヤーが抜けた---
    public void OnPlayerDisconnected(NetworkPlayer pl)
    {
        Network.DestroyPlayerObjects(pl);
        dis_connected = true;
    }

    //---接続が完了したら---
    public void OnConnectedToServer(){
        connected = true;
        dis_connected = false;
    }

    //---サーバ側だったら---
    public void OnServerInitialized(){}

    //---本気で切断された---
    public bool enableDisconnected(){
        return dis_connected;
    }


}
