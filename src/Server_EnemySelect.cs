using UnityEngine;

public class Server_EnemySelect : NetWorkServerBase {

    //---部屋の番号---
    int stage_number;

    GameData game_data;

    /// <summary>
    /// Stays 2 until setStageNumber sets it.
    /// </summary>
    int now_member = 2;

    // Use this for initialization
    void Start () {

        setServer();
        game_data = gameObject.AddComponent<GameData>();


    }
	
	// Update is called once per frame
	void Update () {

	}

    public void setStageNumber(int arg_stage_number){
        stage_number = arg_stage_number;
        // now_member counts the clients' answers to this stage from 0. Each enabledConnect raises
        // it, and allConnect compares it with the connection count.
        now_member = 0;
    }
    //---ステージ番号を送る---
    public void sendEnemyData(){
        // RPCMode.Others reaches every client but not the server.
        networkView.RPC("setEnemyData" , RPCMode.Others , stage_number);
        Debug.Log("stage_number_send");
    }

    //---全部のメンバーが選択したかどうか---
    public bool allConnect(){

        if(Network.connections.Length == now_member){
            //---次シーンに移行---
            networkView.RPC("enableScene" ,  RPCMode.Others);

            //---メンバー数を送る---
            networkView.RPC("menber_count", RPCMode.Others, Network.connections.Length);

            foreach (NetworkPlayer player in Network.connections)
            {
                // Clients get numbers 1..N in the order of Network.connections. The server itself
                // gets none here.
                networkView.RPC("getUesrNumber", player, System.Array.IndexOf(Network.connections, player) + 1);
            }
            // The server saves the client count, not counting itself.
            game_data.saveMemberCount(Network.connections.Length);
            // The answers are used up, so the check passes once.
            now_member = 0;

            return true;
        }else{
            return false;
        }
    }

    //---プレイヤーが抜けた---
    public void OnPlayerDisconnected(NetworkPlayer pl)
    {
        // Any disconnect resets the count to zero. RemoveRPCs drops that player's buffered RPCs.
        now_member = 0;
        Network.RemoveRPCs(pl);
        Network.DestroyPlayerObjects(pl);
    }


    [RPC]
    void enabledConnect(){
        ++now_member;
        Debug.Log("SendOk");
    }

    [RPC]
    void setUserNumber(){

        // Every client receives the same number, the total connection count.
        networkView.RPC("getUesrNumber", RPCMode.Others , Network.connections.Length);

    }
    [RPC]
    void setEnemyData(int argStage){}
    [RPC]
    void enableScene(){}
    [RPC]
    void menber_count(int argMenber){}
    [RPC]
    void getUesrNumber(int argnumber) { }
}
