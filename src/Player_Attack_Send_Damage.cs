using UnityEngine;

/// <summary>
/// Bullet damage: the first hit on EnemyParts records the shooter and sends damage, then destroys
/// the bullet.
/// </summary>
public class Player_Attack_Send_Damage : MonoBehaviour
{

	public int number; //プレイヤーナンバー
	public float attack_point = 10f; //攻撃力
	private float send_point = 10;	//送る値

	// Use this for initialization
	void Awake ()
	{
		// Set in Awake, which runs inside Instantiate, so an upPoint sent right after it is kept.
		send_point = attack_point;
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void OnCollisionEnter (Collision colInfor)
	{
		if (colInfor.gameObject.tag == "EnemyParts") {
			GameObject.FindWithTag ("EnemyBase").SendMessage ("setAttackNumber", number);
			colInfor.gameObject.SendMessage ("getDamage", send_point);
			Destroy (gameObject);
		}
	}

	//プレイヤーナンバーのセット
	private void setNumber (int argNumber)
	{
		number = argNumber;
	}

	//パワーアップ
	private void upPoint(float power){
		// Multiplies the base value, so repeated calls do not stack.
		send_point = attack_point * power;
	}

}
