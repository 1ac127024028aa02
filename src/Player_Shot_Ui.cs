/*
 * Draws the gunner's aiming HUD: a reticle and two shot-button images, each flickered by its own
 * UiAnimation added in Start. Pressing a side through enableLeft or enableRight starts that side's
 * flicker and fades both buttons. mainUpdate stops finished flickers, and guiUpdate draws
 * everything only while Player_Status.hp is above zero. Start must run before either override is
 * called, since it creates the rects, images and animations.
 */
using UnityEngine;

public class Player_Shot_Ui : Player_Attack_GUI {

	//プレイヤーのステータス
	private Player_Status player_status;

	private Texture2D bullet_img;
	private Texture2D reticle_img;

	private float alpha_point = 1;

	private UiAnimation left_animation;
	private UiAnimation right_animation;

	private Rect right_rect;
	private Rect left_rect;
	private Rect reticle_rect;

	private bool right_flag;
	private bool left_flag;


	private void Start () {
		player_status = gameObject.GetComponent<Player_Status> ();

		bullet_img = Resources.Load("Texture/Player/gunnner_button") as Texture2D;
		reticle_img = Resources.Load("Texture/Player/gunner_reticle") as Texture2D;

		// Rects are percentages of the screen, and the Full HD layout uses 35%-tall boxes, so on
		// 1920x1080 the reticle is 384x378 at (768, 351).
		if(Window_Ratio.Full_HD_flag){
			reticle_rect = new Rect(40f*Screen.width/100, 32.5f*Screen.height/100f,
			                        20f*Screen.width/100f, 35f*Screen.height/100f);
			right_rect = new Rect(10f*Screen.width/100f, 60f*Screen.height/100f,
			                      20f*Screen.width/100f, 35f*Screen.height/100f);
			left_rect = new Rect(70f*Screen.width/100f, 60f*Screen.height/100f,
			                     20f*Screen.width/100f, 35f*Screen.height/100f);
		}else{
			reticle_rect = new Rect(40f*Screen.width/100, 40f*Screen.height/100f,
			                        20f*Screen.width/100f, 20f*Screen.height/100f);
			right_rect = new Rect(10f*Screen.width/100f, 70f*Screen.height/100f,
			                      20f*Screen.width/100f, 20f*Screen.height/100f);
			left_rect = new Rect(70f*Screen.width/100f, 70f*Screen.height/100f,
			                     20f*Screen.width/100f, 20f*Screen.height/100f);
		}

		right_animation = gameObject.AddComponent<UiAnimation>();
		left_animation = gameObject.AddComponent<UiAnimation>();
	}

	private void Update () {

	}

	public override void mainUpdate(){
		if(right_animation.calculateFlicker()) right_animation.endFlicker();
		if(left_animation.calculateFlicker()) left_animation.endFlicker();
	}

	public override void guiUpdate(){
		if(player_status.hp > 0){
			GUI.DrawTexture(reticle_rect, reticle_img);
			// The tint fades only the buttons; resetting to opaque afterwards leaves later GUI
			// draws unaffected.
			GUI.color = new Color(1,1,1,alpha_point);
			right_animation.drawFlicker(ref bullet_img , ref right_rect);
			left_animation.drawFlicker(ref bullet_img , ref left_rect);
			GUI.color = new Color(1,1,1,1);
		}
	}

	public void enableLeft(){
		left_animation.setFlicker();
		shotButton();
	}

	public void enableRight(){
		right_animation.setFlicker();
		shotButton();
	}

	private void shotButton(){
		// Each press takes 1/12 off, so the buttons are fully transparent after 12 presses; the
		// clamp keeps float error from going below zero.
		alpha_point -= 1f / 12f;
		if(alpha_point < 0) alpha_point = 0;
	}
}
