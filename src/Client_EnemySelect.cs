/*
 * Client side of the enemy-select handshake. On Start it loads the saved IP into the inherited ip
 * field. It then reacts to server RPCs by saving the stage, member count and player number, and it
 * raises next_scene_flag for enbleNextScene to report.
 */
using UnityEngine;

public class Client_EnemySelect : NetWorkClientBase {

    //---ゲームデータ---
    GameData game_data;

    //---次シーンのフラグ---
    public bool next_scene_flag = false;

    public bool before_connect;

    bool setNumber_flag = false;

	void Start () {
        Network.sendRate = 30.0f;
        game_data = gameObject.AddComponent<GameData>();
        ip = game_data.load_ip();
	}
	void Update () {
        before_connect = connected;
	}

    public bool enbleNextScene(){


        return next_scene_flag;
    
    }

    //---設定データを貰う---
    [RPC]
    void setEnemyData(int argStage){
        game_data.saveStage(argStage);
        // The reply tells the server that this client has stored the stage, and the server counts
        // these replies in enabledConnect.
        networkView.RPC("enabledConnect", RPCMode.Server);
    }

    [RPC]
    void enableScene(){

        next_scene_flag = true;
    
    }

    [RPC]
    void menber_count(int argMenber){
        game_data.saveMemberCount(argMenber);
    }

    [RPC]
    void getUesrNumber(int argNumber){

        game_data.savePlayer_number(argNumber);
        setNumber_flag = true;
        Debug.Log("testnumer" + argNumber);
    }
    
    [RPC]
    void enabledConnect(){}
    [RPC]
    void setUserNumber(){}
}
