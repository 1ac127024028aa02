/*
 * Turns a crystal into a revive point. setPlayer binds it to the dead-tagged player with the given
 * entry number. Once bound, any MainCamera-tagged object within 10 units makes it send setRetry to
 * that player and destroy itself, checked each frame.
 */
using UnityEngine;

public class RetryPlayer : MonoBehaviour {
	//クリスタル用のスクリプト。これはタグが異なるからこっちで やってうる始末

	//プレイヤーの場所を調べて距離内だったらリトライする する前にクリスタルはけさす
	private GameObject[] players;
	public GameObject target;
	private float distance = 10.0f;

	void Start () {
	
	}
	
	void Update () {
		if(target != null){
			players = GameObject.FindGameObjectsWithTag ("MainCamera");

			for(int i = 0 ;  i < players.Length ; i++){
				if(Vector3.Distance(players[i].transform.position , gameObject.transform.position) < distance){
					target.SendMessage ("setRetry");
					Destroy(gameObject);
					break;
				}
			}
		}
	}

	//誰のクリスタルか探し出す処理
	private void setPlayer(int number){
		GameObject[] dead_objects = GameObject.FindGameObjectsWithTag ("dead");
		foreach(GameObject dead_object in dead_objects){
			Player dead_player = dead_object.GetComponent<Player>();
			if(dead_player.entry_nubmer == number){
				target = dead_object;
				return;
			}
		}
	}
}
