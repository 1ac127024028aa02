/*
 * Acts as a tail hitbox. Once armed by setFlag, it damages a "MainCamera"-tagged player once per
 * arming and sends getTailDamage to the object tagged "EnemyBase", which Start looks up in place
 * of any inspector value.
 */
using UnityEngine;

public class Panda_tail : MonoBehaviour {

    public bool damage_flag;
    public float attack_point = 10.0f;
    public GameObject base_enemy;

    // Use this for initialization
    void Start () {
        base_enemy = GameObject.FindWithTag("EnemyBase");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void OnCollisionEnter (Collision colInfor)
    {
        if(damage_flag)
        {
            sendDamage(colInfor);
        }
    }

    protected void sendDamage(Collision colInfor)
    {
        //当たったオブジェクトがプレイヤーだったら
        if(colInfor.gameObject.tag == "MainCamera")
        {
            colInfor.gameObject.SendMessage("getDamage",attack_point);
            base_enemy.SendMessage("getTailDamage");
            damage_flag = false;
        }
    }

    private void setFlag(bool argFlag)
    {
        damage_flag = argFlag;
    }
}
