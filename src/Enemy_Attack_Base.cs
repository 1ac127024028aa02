/*
 * Deals a fixed attack_point to an object tagged "MainCamera" that this object touches, and
 * destroys itself after the hit when destroy_flag is set. OnCollisionEnter routes contacts to the
 * Collision overload, and the Collider overload applies the same rule for callers holding a
 * Collider.
 */
using UnityEngine;

public class Enemy_Attack_Base : MonoBehaviour {

    public bool destroy_flag;
    public float attack_point = 10.0f;
    

    void Start()
    {
    }

    void Update()
    {
    }
    
    protected void sendDamage(Collision colInfor)
    {
        //当たったオブジェクトがプレイヤーだったら
        if(colInfor.gameObject.tag == "MainCamera")
        {
            colInfor.gameObject.SendMessage("getDamage",attack_point);
            //消すかどうか
            if(destroy_flag)
            {
                // Unity defers Destroy to the end of the frame, so the damage message sent above
                // is not affected.
                Destroy(this.gameObject);
            }
        }
    }
    protected void sendDamage(Collider colInfor)
    {
        //当たったオブジェクトがプレイヤーだったら
        if(colInfor.tag == "MainCamera")
        {
            colInfor.SendMessage("getDamage",attack_point);
            //消すかどうか
            if(destroy_flag)
            {
                Destroy(this.gameObject);
            }
        }
    }

    //何かに当たったら
    void OnCollisionEnter (Collision colInfor)
    {
        sendDamage(colInfor);
    }
}
