/*
 * Steps a host setup screen. Status 0 waits for IPSettingScene, then removes it, enables
 * Slide_Script and activates the enemy objects. Status 1 waits for the slide, then sends the stage
 * number and enemy data through Server_EnemySelect. Status 2 calls slide_script.endFlag on every
 * frame that allConnect reports true.
 */
using UnityEngine;

public class TeamPlayServeScene_A : MonoBehaviour
{
	public Server_EnemySelect server ;
	public int scene_status;
	IPSettingScene ip_setting ;
	Slide_Script slide_script ;
	GameData game_data ;

	public GameObject[] enemy ;

	// Use this for initialization
	void Start ()
	{	
		ip_setting = gameObject.GetComponent<IPSettingScene> ();
		slide_script = gameObject.GetComponent<Slide_Script> ();
		game_data = gameObject.AddComponent<GameData> ();
		// The slide and enemies stay inactive until the IP step ends.
		slide_script.enabled = false ;
		for (int num = 0; num < enemy.Length; num++)
		{
			enemy[num].SetActive(false) ;
		}
	}

	void Update ()
	{
		switch (scene_status)
		{
		case 0:
			//通信を開始する
			if(ip_setting.enableFlag())
			{
				Destroy (ip_setting) ;
				slide_script.enabled = true;
				scene_status++; 
				for (int num = 0; num < enemy.Length; num++)
				{
					enemy[num].SetActive(true) ;
				}
			}
			break;
		case 1:
			if (slide_script.enableFlag()) 
			{
				scene_status++ ;
				// The stage number is set before sendEnemyData runs.
				server.setStageNumber(game_data.load_stage()) ;
				server.sendEnemyData();
			}
			break;

		case 2:
			//全員が接続を完了するまで待つ
		 	if(server.allConnect())
			{
				// The status does not advance, so this repeats each frame while allConnect stays
				// true.
				slide_script.endFlag() ;
			}
			break;
		}
	}
}
