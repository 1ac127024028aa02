/*
 * Deals attack_point to a "MainCamera"-tagged player on collision only while attack_flag is armed.
 * A hit disarms it, so each arming yields at most one hit until AttackFlag(true) arrives again by
 * SendMessage.
 */
using UnityEngine;

public class Enemy_Attack_Direct : MonoBehaviour {

    public bool attack_flag;
    public float attack_point = 10.0f;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //ダメージをプレイヤーに飛ばす
    protected void sendDamage(Collision colInfor)
    {
        //当たったオブジェクトがプレイヤーだったら
        if(colInfor.gameObject.tag == "MainCamera")
        {
            colInfor.gameObject.SendMessage("getDamage",attack_point);
            attack_flag = false;
        }
    }

    //何かに当たったら
    void OnCollisionEnter (Collision colInfor)
    {
        if(attack_flag)
        {
            sendDamage(colInfor);
        }
    }

    /// <summary>
    /// Private, so it is reached by SendMessage("AttackFlag", bool), as Panda_AI_new does for the
    /// hands and tail points.
    /// </summary>
    private void AttackFlag(bool argFlag)
    {
        attack_flag = argFlag;
    }
}
