/*
 * A status keeper for two scenes whose own Start and Update replace the base versions. hp starts
 * at max_hp without party scaling, the hp bar and network sync are not run, and Update only
 * handles death with a delayed Destroy and a single dead particle.
 */
using UnityEngine;

public class Enemy_StatusKeeper_IkaTako : Enemy_StatusKeeper {

    public Enemy_StatusKeeper_IkaTako()
    {
    }

	// Use this for initialization
	void Start () {
		hp = max_hp;
        if(Application.loadedLevelName == "GunnerScene")
        {
            dead_particle = Resources.Load("PreFab/Enemy/Dead_ParticleNimda") as GameObject;
        }else if(Application.loadedLevelName == "BladerScene")
        {
            dead_particle = Resources.Load("PreFab/Enemy/Dead_ParticleLove") as GameObject;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(hp <= 0)
        {
            Destroy(this.gameObject,dead_add_time);
            if(!dead_particle_enable)
            {
                Instantiate(dead_particle , this.gameObject.transform.position , Quaternion.identity);
                dead_particle_enable = true;
            }
        }
	}
}
