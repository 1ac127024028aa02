/*
 * Spawns the player attack bullet prefab at this object's position and rotation each time MakePre
 * is called, at most once every attackAddTime seconds.
 */
using UnityEngine;

public class p_Attack : MonoBehaviour
{
    public float attackAddTime = 0.5f;            //何秒後にreturnするか
    float attackTime;                       //時間をいれる

    GameObject attackPre;

	void Start ()
    {
        attackPre = Resources.Load("RreFab/playerAttackBullet") as GameObject;            //プレハブを入れる
	}
	
	void Update ()
    {
	    
	}
    public void MakePre()
    {
        // attackTime starts at 0, so the first call fires at once.
        if (Time.time > attackTime)
        {
            attackTime = Time.time + attackAddTime;
            Instantiate(attackPre, this.gameObject.transform.position, this.gameObject.transform.rotation);
        }
    }
}
