/*
 * Acts as a barrier while bariar_flug is set. Bullets touching it are destroyed with a sound and
 * an optional particle, and blade contacts have their send_flag cleared. setFlug is private, so it
 * is reachable through SendMessage.
 */
using UnityEngine;

public class Bariar_Nimda : MonoBehaviour {
	public bool bariar_flug;
	public GameObject particle_bariar;
	public UseAudio reflectSE;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter ( Collision colInfor ){
		if (bariar_flug) {
			nimdaBariar(colInfor);
		}
	}

	void OnCollisionStay ( Collision colInfor ){
		if (bariar_flug) {
			nimdaBariar(colInfor);
		}
	}

	protected void nimdaBariar(Collision colInfor){
		if (colInfor.gameObject.tag == "Bullet") {
			reflectSE.sePlay();
			Destroy( colInfor.gameObject );
			
			if( particle_bariar != null ){
				// The bullet's transform can still be read here because Destroy takes effect at
				// the end of the frame.
				Instantiate( particle_bariar, colInfor.gameObject.transform.position, colInfor.gameObject.transform.rotation );
				
			}
		}else if(colInfor.gameObject.tag == "Blader") {
			// The sound plays only on a contact where send_flag is still true, so repeated
			// OnCollisionStay calls stay silent. The particle below still spawns on every contact
			// frame.
			if( colInfor.gameObject.GetComponent<Player_Attack_Send_Damage_Blader>().send_flag ){
				colInfor.gameObject.GetComponent<Player_Attack_Send_Damage_Blader>().send_flag = false;
				reflectSE.sePlay();
			}
			
			if( particle_bariar != null ){
				Instantiate( particle_bariar, colInfor.gameObject.transform.position, colInfor.gameObject.transform.rotation );
				
			}
		}
	}

	void setFlug( bool argFlug ){
		bariar_flug = argFlug;
	}
}
