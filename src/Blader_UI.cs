/*
 * Draws the blade player's HUD and runs the shield guard. guiUpdate shows an in-range or
 * out-of-range slash frame from attack_flag, then the shield buttons. Holding either button raises
 * the guard through a cutDamgeFlag message to this GameObject and drains shield_scale, and
 * getShiledDamage drains it per hit. Once the scale drops below zero the shield breaks and stays
 * unusable for shield_recovery_add_time seconds.
 */
using UnityEngine;

public class Blader_UI : Player_Attack_GUI {

	public bool attack_flag;

	private Texture2D blader_range_able_img;
	private Texture2D blader_range_disable_img;
	private Player_Status player_state;
	public bool shield_flag;

	private Texture2D blader_shield_img;
	private float shield_scale = 1.0f;
	private float shield_damage_scale= 0.2f;
	public float shield_recovery_add_time = 4.0f;
	private float shield_recovery_time;
	private GUIStyle shield_style = new GUIStyle();
	private Rect shield_button_left_rect;
	private Rect shield_button_right_rect;
	public bool shield_push_flag;
	public UseAudio shieldGuardSE;
	public UseAudio shieldBreakSE;
	
	// Use this for initialization
	void Start ()
	{
		blader_range_able_img = Resources.Load("Texture/Player/blader_slash_UI_InRange") as Texture2D;
		blader_range_disable_img = Resources.Load("Texture/Player/blader_slash_UI_OutRange") as Texture2D;
		blader_shield_img = Resources.Load("Texture/Player/shield") as Texture2D;
		player_state = gameObject.GetComponent<Player_Status>();

		// Each button is 10% of screen width by 10% of height near a bottom corner; on a 1280x720
		// screen the left one is (64, 612, 128, 72).
		shield_button_left_rect = new Rect(5.0f * (Screen.width/100f),85.0f * (Screen.height/100f),10.0f * (Screen.width/100f),10.0f * (Screen.height/100f));
		shield_button_right_rect = new Rect(85.0f * (Screen.width/100f),85.0f * (Screen.height/100f),10.0f * (Screen.width/100f),10.0f * (Screen.height/100f));

		shield_style.normal.background = Resources.Load("Texture/Player/shield") as Texture2D; 
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public override void mainUpdate()
	{

		if(player_state.hp>0){
						// While the shield is broken the guard is forced off and the scale reset
						// to full, so the shield returns at 1.0 once recovery ends.
						if(shield_recovery_time > Time.time)
						{
								gameObject.SendMessage("cutDamgeFlag",false);
								shield_flag = false;
								shield_scale =1.0f;
						}else{
								if (!Input.GetMouseButton(0)){
										shield_flag = false;
										// A released shield regains 0.1 of scale per second,
										// capped at 1.
										shield_scale += 0.1f * Time.deltaTime;
										if(shield_scale >= 1.0f)
										{
												shield_scale = 1.0f;
										}
										gameObject.SendMessage("cutDamgeFlag",false);
						
								}
						}
				}

	}

		
	public override void guiUpdate()
	{
		
		# region "attack flag icon"

		if(player_state.hp>0){


				if(attack_flag)
				{
						GUI.DrawTexture(new Rect((17.5f * Screen.width/100),
						                           (17.5f * Screen.height/100),
						                           (65.0f * Screen.width/100),
						                           (65.0f * Screen.height/100)),
						                blader_range_able_img);
						
						
				}else if(attack_flag == false)
				{
						GUI.DrawTexture(new Rect((17.5f * Screen.width/100),
						                           (17.5f * Screen.height/100),
						                           (65.0f * Screen.width/100),
						                           (65.0f * Screen.height/100)),
						                blader_range_disable_img);
						
				}
				#endregion
				shiledDraw();
		}

	}

	private void shiledDraw()
	{



		if(Time.time > shield_recovery_time)
		{
				if(GUI.RepeatButton(shield_button_left_rect,string.Empty,shield_style) || GUI.RepeatButton(shield_button_right_rect,string.Empty,shield_style))
				{
						// The shield image is centered and spans 40% of the screen times
						// shield_scale: at 1.0 it covers 30% to 70%, at 0.5 it covers 40% to 60%.
						GUI.DrawTexture(new Rect((50.0f - shield_scale*20)*Screen.width/100,
						                         (50.0f - shield_scale*20)*Screen.height/100,
						                         (40.0f * shield_scale * Screen.width/100),
						                         (40.0f * shield_scale* Screen.height/100)),
						                blader_shield_img);
						if(Time.time > shield_recovery_time)
						{
								shield_scale -= 0.1f * Time.deltaTime;
								shield_flag = true;
								checkEndScale();
								//ガード							
								gameObject.SendMessage("cutDamgeFlag",true);
					
						}
				}else{
						// Dragged off the buttons, the guard is lowered as when nothing is held.
						shield_flag = false;
						gameObject.SendMessage("cutDamgeFlag",false);
				}
		}else{
				// During recovery both buttons are drawn as plain textures at 30% opacity, so they
				// cannot be pressed; the colour is reset afterwards so later GUI draws are not
				// faded.
				GUI.color = new Color(1.0f,1.0f,1.0f,0.3f);
				GUI.DrawTexture(shield_button_left_rect,shield_style.normal.background);
				GUI.DrawTexture(shield_button_right_rect,shield_style.normal.background);
				GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
		}


	}

	public void getShiledDamage()
	{
		// Each hit removes 0.2, so a full shield absorbs about five hits before the next one
		// breaks it.
		shield_scale -= shield_damage_scale;
		shieldGuardSE.sePlay();
		checkEndScale();
	}


	/// <summary>
	/// Breaking only clears shield_flag; the damage cut is switched off by mainUpdate's recovery
	/// branch on its next call.
	/// </summary>
	private void checkEndScale()
	{
	
			if(shield_scale < 0.0f)
			{
					shieldBreakSE.sePlay();
					shield_scale = 0.0f;
					shield_recovery_time = Time.time  + shield_recovery_add_time;
					shield_flag = false;
			}
	}

}
