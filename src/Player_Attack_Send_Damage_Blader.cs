/*
 * Sends a blade's damage at most once per arming. sendChange sets send_flag. The next collision
 * with an EnemyParts object reports number to the EnemyBase object, sends getDamage with
 * send_point and clears the flag. The object itself is not destroyed.
 */
using UnityEngine;

public class Player_Attack_Send_Damage_Blader : MonoBehaviour
{

	public int number; //プレイヤーナンバー
	public float attack_point = 10f; //攻撃力
	private float send_point = 10;	//送る値
	public bool send_flag; // 送るかどうか
	public GameObject bladerObject;//無連携オブジェクト

	// Use this for initialization
	void Start ()
	{
		send_point = attack_point;
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void OnCollisionEnter (Collision colInfor)
	{


		if (send_flag) {
			if (colInfor.gameObject.tag == "EnemyParts") {
				GameObject.FindWithTag ("EnemyBase").SendMessage ("setAttackNumber", number);
				colInfor.gameObject.SendMessage ("getDamage", send_point);
				send_flag = false;
			}
		}
	}

	void sendChange(bool argFlag){
		send_flag = argFlag;
	}

	//プレイヤーナンバーのセット
	private void setNumber (int argNumber)
	{
		number = argNumber;
	}

	//パワーアップ
	private void upPoint(float power){
		// For example, with attack_point 10 a power of 1.5 sends 15 damage.
		send_point = attack_point * power;
	}

}
