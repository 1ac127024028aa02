/*
 * Counts bullet hits on a tornado, and every bullet that hits is destroyed. Below destroyLimit,
 * each hit plays a sound and spawns a hit particle. The hit that reaches the limit spawns a sound
 * object and a destroy particle, then destroys the parent object.
 */
using UnityEngine;

public class tolnade_Destroy : MonoBehaviour {
	int destroyCount;
	public GameObject tolnadeParticle;
	public GameObject destroyParticle;
	public UseAudio hitSE;
	public GameObject audioPre;
	public int destroyLimit = 5;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter ( Collision colInfor ){
		if (colInfor.gameObject.tag == "Bullet") {

			//ＳＥイベント
			destroyCount ++;
			
			//破棄処理
			if( destroyLimit > destroyCount ){
				hitSE.sePlay();
				Instantiate( tolnadeParticle, colInfor.gameObject.transform.position, gameObject.transform.rotation );

			}else if( destroyCount == destroyLimit ){
				GameObject se  = Instantiate( audioPre, gameObject.transform.position, gameObject.transform.rotation ) as GameObject;
				// The spawned audio object receives its clip path first and is told to play
				// second, so the order of these messages matters.
				se.SendMessage("setInitPlay", "SE/tolnade_Dis");
				se.SendMessage("sePlay");
				Instantiate( destroyParticle, colInfor.gameObject.transform.position, gameObject.transform.rotation );
				// The tornado's parent object must exist, because destroying the parent removes
				// the whole tornado.
				GameObject parent = gameObject.transform.parent.gameObject;
				Destroy( parent );
			}
			Destroy( colInfor.gameObject );
		}
	}
}
