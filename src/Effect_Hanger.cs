using UnityEngine;

public class Effect_Hanger : MonoBehaviour {

	public GameObject[] EffectSeeds;
	// Use this for initialization
	void Start () {
		for( int i = 0; i < EffectSeeds.Length ; i ++ ){		
			EffectSeeds[i] = Instantiate( EffectSeeds[i],gameObject.transform.position, gameObject.transform.rotation ) as GameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
		for( int i = 0; i < EffectSeeds.Length ; i ++ ){
			// These are the spawned copies (Start put them in place of the prefabs); a copy that has
			// destroyed itself counts as dead.
			if( EffectSeeds[i] != null && EffectSeeds[i].particleSystem.IsAlive() == true ){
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
