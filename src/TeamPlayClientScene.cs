/*
 * Steps a client join screen. Status 0 waits for the IPSelectScene component to finish, then
 * removes it and enables LoadScene. Status 1 waits for Client_EnemySelect and calls changeScene
 * once, then moves to status 2, where no case runs.
 */
using UnityEngine;

public class TeamPlayClientScene : MonoBehaviour
{

	public int scene_status;
	GameData game_data;

	IPSelectScene ip_select;

	public Client_EnemySelect client;

	LoadScene load_scene;

	// Use this for initialization
	void Start ()
	{	
		game_data = gameObject.AddComponent<GameData> ();
		ip_select = gameObject.GetComponent<IPSelectScene> ();
		load_scene = gameObject.GetComponent<LoadScene> ();
		// Kept disabled until the IP step ends.
		load_scene.enabled = false;
	}

	void Update ()
	{
		switch (scene_status)
		{
		case 0:
		//通信を開始する
		if(ip_select.enableEndFlag())
			{
				load_scene.enabled = true;
				Destroy (ip_select) ;
				scene_status++; 
			}
			break;

		case 1:
			if(client.enbleNextScene())
			{
				load_scene.changeScene() ;
				scene_status++;
			}
			break;
		}
	}
}
