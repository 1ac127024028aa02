/*
 * Adds GameData, then adds a networked ShotStatus when load_type() returns 0 or a BladerStatus
 * otherwise, and destroys itself so this runs once.
 */
using UnityEngine;

public class SetStatus : MonoBehaviour
{
	//本体側のスクリプトを配置
	
	//情報を取得するためのクラスで同期をさせて情報を取得できる状態にするために動作する処理
	private GameData game_data;
	
	void Start ()
	{

		game_data = gameObject.AddComponent<GameData> ();
		//gameDataの情報を見てスクリプトを配置する処理
		if (game_data.load_type () == 0) {
			gameObject.AddComponent<ShotStatus> ().net_flag = true;
		} else {
			gameObject.AddComponent<BladerStatus> ().net_flag = true;
		}
		Destroy (this);
	}
	
	void Update ()
	{
	
	}
}
