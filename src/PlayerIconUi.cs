/*
 * Draws one to three player icons along the top right, one per member. Start reads the member
 * count by adding a temporary GameData component, calling load_MemberCount and then destroying
 * that component. setPlayerCount can replace the count later.
 */
using UnityEngine;

public class PlayerIconUi : MonoBehaviour
{

	private int player_count;
	private Texture2D player_icon;
	private GameData game_data;

	// Use this for initialization
	void Start ()
	{
		player_icon = Resources.Load ("Texture/Stage/player_icon") as Texture2D;
		game_data = gameObject.AddComponent<GameData>();
		player_count = game_data.load_MemberCount();
		Destroy(game_data);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void setPlayerCount(int argCount){
		player_count = argCount;
	}

	public void update ()
	{
	}

	public void draw ()
	{
		// Icons sit 0.125 of the screen width apart, counting leftward from x 0.85; for example, a
		// count of 2 draws at 0.725 and 0.85. Counts outside 1 to 3 draw nothing.
		if (player_count == 1) {
			GUI.DrawTexture (new Rect (Screen.width * 0.85f, Screen.height * 0.05f, Screen.width * 0.05f, Screen.height * 0.1f), player_icon);
		} else if (player_count == 2) {
			GUI.DrawTexture (new Rect (Screen.width * 0.725f, Screen.height * 0.05f, Screen.width * 0.05f, Screen.height * 0.1f), player_icon);
			GUI.DrawTexture (new Rect (Screen.width * 0.85f, Screen.height * 0.05f, Screen.width * 0.05f, Screen.height * 0.1f), player_icon);
		} else if (player_count == 3) {
			GUI.DrawTexture (new Rect (Screen.width * 0.6f, Screen.height * 0.05f, Screen.width * 0.05f, Screen.height * 0.1f), player_icon);
			GUI.DrawTexture (new Rect (Screen.width * 0.725f, Screen.height * 0.05f, Screen.width * 0.05f, Screen.height * 0.1f), player_icon);
			GUI.DrawTexture (new Rect (Screen.width * 0.85f, Screen.height * 0.05f, Screen.width * 0.05f, Screen.height * 0.1f), player_icon);
		}
	}

}
