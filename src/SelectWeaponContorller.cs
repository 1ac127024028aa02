/*
 * Sets a flag, read through getFlag, when GameData's load_OnePlay() returns 0 at Start.
 */
using UnityEngine;

public class SelectWeaponContorller : MonoBehaviour {

	private bool next_scene_Flag ;
	public GameData game_data ;

	void Start () 
	{
		game_data = gameObject.AddComponent<GameData> ();
		if (game_data.load_OnePlay () == 0) 
		{
			next_scene_Flag = true ;
		}
	}

	void Update () 
	{

	}

	public bool getFlag()
	{
		return next_scene_Flag ;
	}
}
