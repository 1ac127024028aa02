/*
 * Plays a two-stage warp effect. Start finds both particle objects and EnemyBase, restarts the
 * first system and sets playTime waitTime ahead. When the first system stops being alive, Update
 * plays the second and calls Teleporte on the enemy's AI_Base. timeTrigger limits this to once.
 * The object destroys itself after waitTime + waitTime2 seconds from Start, 4.5 s with the
 * defaults.
 */
using UnityEngine;

public class WarpParticleController : MonoBehaviour {
    public GameObject warpParticle1;
    public GameObject warpParticle2;
    public GameObject EnemyBase;

    public float waitTime = 1.5f;
    public float waitTime2 = 3.0f;
    public float nowTime;
    public float playTime;

    public bool timeTrigger = true;
    public bool timeTrigger2 = false;
	// Use this for initialization
	void Start () {
        warpParticle1 = GameObject.Find("WarpParticle1");
        warpParticle2 = GameObject.Find("WarpParticle2");
        EnemyBase = GameObject.FindGameObjectWithTag("EnemyBase");
        warpParticle1.particleSystem.Stop(false);
        warpParticle2.particleSystem.Stop(false);
        warpParticle1.particleSystem.Play(false);
        playTime = Time.time + waitTime;
	}
	
	// Update is called once per frame
	void Update () {
        nowTime = Time.time;
        // Looks both objects up again if the first reference is gone.
        if (warpParticle1 == null)
        {
            warpParticle1 = GameObject.Find("WarpParticle1");
            warpParticle2 = GameObject.Find("WarpParticle2");
        }

        if (!warpParticle1.particleSystem.IsAlive() && timeTrigger)
        {
            warpParticle1.particleSystem.Stop(false);
            warpParticle2.particleSystem.Play(false);
            timeTrigger = false;
            timeTrigger2 = true;
            EnemyBase.GetComponent<AI_Base>().Teleporte();
        }

        if( (playTime + waitTime2) < nowTime && timeTrigger2)
        {
            Destroy(gameObject);
        }
	}


}
