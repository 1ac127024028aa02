using UnityEngine;

public class AllPlayerStatus : MonoBehaviour {

	public bool all_dead;
	private GameObject[] player;
	private Player_Status player_status;
	public int player_count;


	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update(){

		setInfo();
	}

	void setInfo(){
		
		// Players are found by the MainCamera tag, and each one must carry a Player_Status.
		player = GameObject.FindGameObjectsWithTag("MainCamera");

		# region "checkdead flag"
		player_count = player.Length; 
		// all_dead turns false at the first living player and true only when every player has hp
		// of 0 or less. With none left, it is true when a player re-tagged "dead" remains, else it
		// keeps its last value.
		foreach (GameObject obj in player) {

			player_status = obj.GetComponent<Player_Status>();
			if(player_status.hp > 0){
				all_dead = false;
				break;
			}
			all_dead = true;
		}
		if(player.Length == 0 && GameObject.FindGameObjectsWithTag("dead").Length > 0) all_dead = true;

	


		#endregion
		
		
		# region "dead flag sendmessage object tag Dead"

		GameObject[] dead_object_many = GameObject.FindGameObjectsWithTag("dead");		


		// Each frame, every player and every object tagged "dead" receives the result.
		foreach(GameObject PL_obj in player)
		{			
			PL_obj.SendMessage("setDead_flag",all_dead);
		}
		foreach(GameObject obj in dead_object_many)
		{
			obj.SendMessage("setDead_flag",all_dead);
		}


		#endregion	

	}
/// <summary>
/// int getで総プレイヤー人数を返す
/// </summary>
/// <returns>The player count.</returns>
	public int getplayerCount(){

		return player_count;
	}

/// <summary>
/// getdeadflagでパーティの全滅を調べます
/// </summary>
/// <returns><c>true</c>, if dead_flag was gotten, <c>false</c> otherwise.</returns>
	public bool get_dead_flag(){
	
		return all_dead;

	}

	


	


}
