/*
 * Groups three UI parts, added to this object in Start, and forwards calls to them. update and
 * draw go to the enemy arrow and the player icons. The clear calls go to the clear screen, so the
 * owner picks one set or the other depending on whether the stage is cleared.
 */
using UnityEngine;

public class PlayerUi : MonoBehaviour
{

	//各Ui


	private EnemyPosUi enemy_pos_ui;
	private PlayerIconUi playr_icon_ui;
	private ClearUi clear_ui;

	// Use this for initialization
	void Start ()
	{
		enemy_pos_ui = gameObject.AddComponent<EnemyPosUi> ();
		playr_icon_ui = gameObject.AddComponent<PlayerIconUi> ();
		clear_ui = gameObject.AddComponent<ClearUi> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void update ()
	{
		enemy_pos_ui.update ();
		playr_icon_ui.update ();
	}

	public void draw ()
	{
		enemy_pos_ui.draw ();
		playr_icon_ui.draw ();
	}

	public void clearUpdate ()
	{
		clear_ui.update ();
	}

	public void clearDraw ()
	{
		clear_ui.draw ();
	}

	public bool clearFlag ()
	{
		return clear_ui.getClear ();
	}

	public void setDeadNumber (int argNumber)
	{
		clear_ui.setDestoryNumber (argNumber);
	}
	
}
