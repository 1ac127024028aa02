/*
 * A tutorial target that any damage destroys: getDamage plays a hit sound, schedules base_object
 * for removal after dead_add_time and spawns the death particle chosen in Start from the scene
 * name. Other scenes get no particle.
 */
using UnityEngine;

public class Tutorial_Parts : MonoBehaviour {

	private GameObject dead_particle;

	public GameObject base_object;//体力0のとき削除するオブジェクト
	public float dead_add_time;

	public GameObject damageSE;

	// Use this for initialization
	void Start () {
		damageSE = Resources.Load("PreFab/AudioPre/AudioPre") as GameObject;
		if(Application.loadedLevelName=="GunnerScene")dead_particle = Resources.Load("PreFab/Enemy/Dead_ParticleNimda") as GameObject;
		else if(Application.loadedLevelName == "BladerScene") dead_particle = Resources.Load("PreFab/Enemy/Dead_ParticleLove") as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void getDamage( float argDamage )
	{
		DamePlaySE();
		Destroy(base_object,dead_add_time);	
		if(dead_particle != null){		
			Instantiate(dead_particle,gameObject.transform.position,Quaternion.identity);				
		}
	}

	void DamePlaySE(){						
					// Each hit spawns its own audio object, and setInitPlay must be sent before
					// sePlay.
					GameObject obj = (GameObject)Instantiate(damageSE,transform.position,transform.rotation);
					obj.SendMessage("setInitPlay","SE/damage03");
					obj.SendMessage("sePlay");
	}
}
