/*
 * Deals damage when armed by AttackFlag. While attack_flag is true, the first collision with a
 * "MainCamera"-tagged object sends getDamage with attack_point and then disarms, so each arming
 * hits at most once.
 */
using UnityEngine;

public class Tail_Attack_Direct : MonoBehaviour {
	public bool attack_flag = false;
	public float attack_point = 10;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
	
	protected void sendDamage(Collision colInfor){
		if (colInfor.gameObject.tag == "MainCamera") {
			colInfor.gameObject.SendMessage("getDamage", attack_point);
			
			attack_flag = false;
		}
	}
	
	void OnCollisionEnter ( Collision colInfor ){
		if (attack_flag) {
			sendDamage (colInfor);
		}
	}
	
	void AttackFlag( bool argFlag ){
		attack_flag = argFlag;
	}
}
