/*
 * Acts as a head hitbox. While damage_flag is set, a collision with a "MainCamera"-tagged player
 * deals attack_point, sends getHeadDamge to base_enemy so Panda_AI_new ends its rush, and disarms
 * until setFlag(true) arrives again.
 */
using UnityEngine;

public class Panda_head : MonoBehaviour {

    public bool damage_flag;
    public GameObject base_enemy;
    public float attack_point = 10.0f;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    //何かに当たったら
    void OnCollisionEnter (Collision colInfor)
    {
        if(damage_flag)
        {
            sendDamage(colInfor);
        }
    }

    //ダメージをプレイヤーに飛ばす
    protected void sendDamage(Collision colInfor)
    {
        //当たったオブジェクトがプレイヤーだったら
        if(colInfor.gameObject.tag == "MainCamera")
        {
            colInfor.gameObject.SendMessage("getDamage",attack_point);
            base_enemy.SendMessage("getHeadDamge");
            damage_flag = false;
        }
    }

    private void setFlag(bool argFlag)
    {
        damage_flag = argFlag;
    }
}
