using UnityEngine;

public class Effect_Hanger : MonoBehaviour {

	public GameObject[] EffectSeeds;
	// Use this for initialization
	void Start () {
		for( int i = 0; i < EffectSeeds.Length ; i ++ ){		
			Instantiate( EffectSeeds[i],gameObject.transform.position, gameObject.transform.rotation );
		}
	}
	
	// Update is called once per frame
	void Update () {
		for( int i = 0; i < EffectSeeds.Length ; i ++ ){
			// These are the prefab references, not the spawned copies, so this checks the prefabs'
			// particle systems.
			if( EffectSeeds[i].particleSystem.IsAlive() == true ){
				return;
			}
			// Destroys only when the loop reaches the last entry with none alive; with an empty
			// array the loop never runs and this object is never destroyed.
			if( i == EffectSeeds.Length - 1 ){
				Destroy( gameObject );
			}
		}
	}
}
