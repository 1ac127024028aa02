/*
 * Pulses the object's scale: it eases toward max_size for add_time seconds, then toward min_size
 * for add_time seconds, and repeats.
 */
using UnityEngine;

public class SizeChanger : MonoBehaviour
{
    public Vector3 max_size;
    public Vector3 min_size;

    public float time;      //何秒かけて線形送管をするか

    float big_size_time;
    float smoll_size_time;

    public bool change_size;      //交互に変わる

    public float add_time = 1.0f;


	void Start ()
    {
        big_size_time = Time.time + add_time;
	}
	void Update ()
    {
        if (change_size == false)
        {
            if (Time.time > big_size_time)
            {
                smoll_size_time = Time.time + add_time;
                change_size = true;
            }
            else
            {
                // Lerp with time * Time.deltaTime covers a share of the remaining gap each frame
                // (about 8% at time 5 and 60 fps), so the target is approached but not reached.
                this.gameObject.transform.localScale = Vector3.Lerp(this.gameObject.transform.localScale, max_size, time * Time.deltaTime); 
            }
        }
        else if (change_size == true)
        {
            // If change_size starts out true, smoll_size_time is still 0, so the first Update
            // switches straight to growing.
            if (Time.time > smoll_size_time)
            {
                big_size_time = Time.time + add_time;
                change_size = false;
            }
            else
            {
                this.gameObject.transform.localScale = Vector3.Lerp(this.gameObject.transform.localScale, min_size, time * Time.deltaTime); 
            }
        }
	}
}
