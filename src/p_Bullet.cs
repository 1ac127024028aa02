/*
 * Moves the bullet along its own forward axis at spead units per second and destroys it
 * deleteAddTime seconds after Start.
 */
using UnityEngine;

public class p_Bullet : MonoBehaviour
{
    float deleteTime;                       //バレットが消滅する時間
    public float spead            = 5;      //仲間に当たらないように早めに設定
    public float deleteAddTime    = 5;      //何秒後に消すか
	
    void Start ()
    {
        deleteTime = Time.time + deleteAddTime;
    }
    void Update ()
    {
        this.gameObject.transform.Translate(Vector3.forward * spead * Time.deltaTime);

        if (Time.time > deleteTime)
        {
            Destroy(this.gameObject);
        }
    }
}
