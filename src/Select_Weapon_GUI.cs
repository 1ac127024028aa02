/*
 * Runs a Unity scene where each player picks one of two roles, shown as a blader panel and a
 * gunner panel, either alone or over a network link. Start reads the saved play mode, link type
 * and player number from GameData, loads the per-slot textures and builds every Rect as a fraction
 * of the screen. Each frame, Update hands control to the base class; mainUpdate copies the four
 * player slots into weapon_number from the server or client component and moves scene_type toward
 * a scene change, while OnGUI draws through the GUI overrides. The two role methods share the
 * panel flags, so opening one side hides the other. A launch calls changeDelegate directly in
 * single play, or passes the choice to the network component otherwise.
 */
using UnityEngine;







/// <summary>
/// Derives from Scene2DBase: this class calls its inherited sceneUpdate and guiUpdate each frame
/// and overrides its mainUpdate, startGui, mainGui, backGui, changedGui, backSceneUdate and
/// changedSceneUpdate hooks.
/// </summary>
public class Select_Weapon_GUI : Scene2DBase {


	
	/// <summary>
	/// The plain skins serve the networked layout and the one_weapom skins serve the single-play
	/// layout; several skins also supply the background textures drawn with GUI.DrawTexture.
	/// </summary>
	public GUIStyle blader_weapon_Skin = new GUIStyle ();

	public GUIStyle blader_msg_Skin    = new GUIStyle ();

	public GUIStyle gunner_weapon_Skin = new GUIStyle ();

	public GUIStyle gunner_msg_Skin    = new GUIStyle ();
	
	public GUIStyle cancel_button_Skin = new GUIStyle ();
	
	public GUIStyle Launch_button_Skin = new GUIStyle ();

	public GUIStyle blader_one_weapom_skin = new GUIStyle ();

	public GUIStyle gunner_one_weapom_skin = new GUIStyle ();

	//BladerUI--------
	
	public bool  blader_UI_draw_flag  = true;

	/// <summary>
	/// Set while the blader message with its cancel and launch buttons is open; the gunner draw
	/// flag is cleared at the same moment, so only the chosen side stays visible.
	/// </summary>
	public bool  blader_UI_click_frag = false;

	//GunnerUI--------
	
	public bool  gunner_UI_draw_flag  = true;

	public bool  gunner_UI_click_frag = false;

	private GameData game_data;

	/// <summary>
	/// Zero selects the single-play layout in mainGui and any other value selects the networked
	/// layout; withdrawing a launched choice also requires exactly 1.
	/// </summary>
	private int one_play;

	public string one_play_back_scene_name;

	private UiAnimation ui_animation;

	private float first_add_time = 0.1f;

	private float first_time;

	/// <summary>
	/// 0 drives the Server_Weapon_Select component and 1 drives the Client_Weapon_Select component;
	/// the role methods send any value other than 0 down the client path.
	/// </summary>
	private int connected_type;

	/// <summary>
	/// Progress state: 1 after the host launches a role, 2 after a client launches one, and 3 while
	/// the end effect runs before the network scene change; with any other value, mainUpdate only
	/// syncs the slots.
	/// </summary>
	public int scene_type;

	public int debug_number;

	private int play_count;

	/// <summary>
	/// These three texture arrays are indexed by player slot, like weapon_number and weapon_rect.
	/// </summary>
	private Texture2D[] weapon_gunnner_tex  = new Texture2D[4];

	private Texture2D[] weapon_blader_tex  = new Texture2D[4];

	private Texture2D[] weapon_nomal       = new Texture2D[4];

	/// <summary>
	/// Role code per player slot 0 to 3, refreshed each frame by setWeapon. ServerDraw draws 0 with
	/// weapon_nomal, 1 with weapon_blader_tex and anything else with weapon_gunnner_tex, matching
	/// the 1 (blader) and 2 (gunner) sent by the launch buttons.
	/// </summary>
	private int[] weapon_number            = new int[4];

	private Rect[] weapon_rect             = new Rect[4];

	private Rect select_rect;

	private Rect disable_rect;

	/// <summary>
	/// Assigned only by setServer and setClient; mainUpdate, ServerDraw and the networked role
	/// methods use these directly, so the matching setter has to have run before the networked
	/// layout is active.
	/// </summary>
	private Server_Weapon_Select server;

	private Client_Weapon_Select client;

	public GameObject server_object;

	private GUIStyle select_gui = new GUIStyle();

	private GUIStyle disable_select_gui = new GUIStyle();

	public  float end_effect_add_time = 1;

	/// <summary>
	/// select_add_time is the length of the slot fade that ServerDraw plays when the slots become
	/// settable; end_effect_add_time is how long state 3 waits before netChangeDelegate.
	/// </summary>
	public  float select_add_time     = 1;

	private float end_effect_time;

	private float select_time;

	/// <summary>
	/// Marks that the current slot fade has started. It is cleared whenever enableWeaponSet reports
	/// false, so the next readiness plays the fade again.
	/// </summary>
	private bool  select_time_flag;

	/// <summary>
	/// Records that this player has a launched choice, so clicking a base panel again first
	/// withdraws that choice.
	/// </summary>
	private bool  select_flag;

	/// <summary>
	/// Becomes true when the host presses the confirm button at select_rect; mainUpdate needs it in
	/// state 1 before calling sendChange.
	/// </summary>
	private bool  end_flag;

	//Asset_display

	private float alpha_z = 1;

	private Rect gunner_base_rect;

	private Rect blader_base_rect;

	private Rect gunner_msg_rect;

	private Rect blader_mes_rect;

	private Rect gunner_cancel_rect;

	private Rect blader_cancel_rect;

	private Rect gunner_launch_rect;

	private Rect blader_launch_rect;

	private Rect icon_rect;

	private Texture2D icon_img;
	
	/// <summary>
	/// Shows the completion text in ServerDraw's last branch after a client launch; cleared on
	/// withdrawal.
	/// </summary>
	private bool select_Img_flag;

	private Rect select_ex_rect;

	public GUIStyle select_style;

	/// <summary>
	/// end_rect1 to end_rect4 and end_img1 to end_img4 are captured when a single-play launch fires
	/// and are replayed by changedGui.
	/// </summary>
	private Rect end_rect1;

	private Rect end_rect2;

	private Rect end_rect3;

	private Rect end_rect4;

	private Texture2D end_img1;

	private Texture2D end_img2;

	private Texture2D end_img3;

	private Texture2D end_img4;

	/// <summary>
	/// Single-play positions; they are the same in both aspect branches of Start.
	/// </summary>
	private Rect blader_ui_pos;

	private Rect gunner_ui_pos;

	private Rect blader_msg_ui_pos;

	private Rect gunner_msg_ui_pos;

	private Rect blader_cancel_button_pos;

	private Rect blader_launch_button_pos;

	private Rect gunner_cancel_button_pos;

	private Rect gunner_launch_button_pos;

	// Use this for initialization
	void Start () {
		// The base setup has to run before the scene's own setup.
		base.Start ();

		// GameData and UiAnimation are added as new components on this object instead of being
		// looked up elsewhere.
		game_data   = gameObject.AddComponent<GameData> ();

		ui_animation = gameObject.AddComponent<UiAnimation> ();

		// ServerDraw raises this to 5 once the host confirms, which speeds up the closing fades.
		ui_animation.setAnimationSpd (2);
		
		one_play      = game_data.load_OnePlay ();

		connected_type = game_data.load_connected_type ();

		debug_number   = game_data.load_Player_number ();

		play_count     = game_data.load_MemberCount ();

		weapon_gunnner_tex [0] = Resources.Load( "Texture/Weapon/G_connect_check_1P_01" ) as Texture2D;
		
		weapon_gunnner_tex [1] = Resources.Load( "Texture/Weapon/G_connect_check_2P_01" ) as Texture2D;
		
		weapon_gunnner_tex [2] = Resources.Load( "Texture/Weapon/G_connect_check_3P_01" ) as Texture2D;
		
		weapon_gunnner_tex [3] = Resources.Load( "Texture/Weapon/G_connect_check_4P_02" ) as Texture2D;
		
		weapon_blader_tex  [0] = Resources.Load( "Texture/Weapon/B_connect_check_1P_01" ) as Texture2D;
		
		weapon_blader_tex  [1] = Resources.Load( "Texture/Weapon/B_connect_check_2P_01" ) as Texture2D;
		
		weapon_blader_tex  [2] = Resources.Load( "Texture/Weapon/B_connect_check_3P_01" ) as Texture2D;
		
		weapon_blader_tex  [3] = Resources.Load( "Texture/Weapon/B_connect_check_4P_01" ) as Texture2D;

		weapon_nomal       [0] = Resources.Load( "Texture/Weapon/weapon_check_1P"	  ) as Texture2D;
		
		weapon_nomal       [1] = Resources.Load( "Texture/Weapon/weapon_check_2P"	  ) as Texture2D;
		
		weapon_nomal       [2] = Resources.Load( "Texture/Weapon/weapon_check_3P" 	  ) as Texture2D;
		
		weapon_nomal       [3] = Resources.Load( "Texture/Weapon/weapon_check_4P"	  ) as Texture2D;

		icon_img                = Resources.Load ("Texture/GUI/IPex/connect_check_connect_4P") as Texture2D;


		
		select_gui.             normal.background = Resources.Load( "Texture/Weapon/select02"	  ) as Texture2D;
		
		disable_select_gui.     normal.background = Resources.Load( "Texture/Weapon/select02"	  ) as Texture2D;	

		// Runs after the loads; the textures just loaded stay referenced by fields, so they remain
		// in memory.
		Resources.UnloadUnusedAssets ();

		setFadeIn ();	




		//16:9_base-----------------------
		if (Window_Ratio.Full_HD_flag == true) {

			// Only the networked rects differ between this branch and the else branch; the
			// single-play panel and button rects are identical.
			blader_ui_pos 	 		 = new Rect (Screen.width * 48 / 100f, Screen.height * 20 / 100f,     Screen.width*52/100f,   Screen.height*70/100f);

			gunner_ui_pos 	 		 = new Rect (Screen.width * 0.8f/ 100, Screen.height * 20 / 100f,     Screen.width*52/100f,   Screen.height*70/100f);

			blader_msg_ui_pos	 	 = new Rect (Screen.width * 3.2f / 100,  Screen.height * 20 / 100f,  Screen.width*95/100f,   Screen.height*70/100f);

			gunner_msg_ui_pos 	 	 = new Rect (Screen.width * 1.5f / 100, Screen.height * 20 / 100f, Screen.width*95/100f,   Screen.height*70/100f);

			blader_cancel_button_pos = new Rect (Screen.width * 10/100f,     Screen.height * 75/100f,      Screen.width*20/100f, Screen.height*10/100f);

			blader_launch_button_pos = new Rect (Screen.width * 30/100f,     Screen.height * 75/100f,      Screen.width*20/100f, Screen.height*10/100f);

			gunner_cancel_button_pos = new Rect (Screen.width * 50/100f,     Screen.height * 75/100f,      Screen.width*20/100f, Screen.height*10/100f);

			gunner_launch_button_pos = new Rect (Screen.width * 70/100f,     Screen.height * 75/100f,      Screen.width*20/100f, Screen.height*10/100f);
			
			// On 1920x1080, slot 0 is at x = 1920*5.6/100 = 107.52 and y = 864, and is 345.6 wide
			// and 162 high. The slots step 23.6% apart, so the last one ends at 76.4 + 18 = 94.4%
			// of the width.
			weapon_rect [0]          = new Rect (Screen.width * 5.6f / 100,  Screen.height * 80/100f, Screen.width * 18/100f, Screen.height * 15/100f);
			
			weapon_rect [1]          = new Rect (Screen.width * 29.2f / 100,  Screen.height * 80/100f, Screen.width * 18/100f, Screen.height * 15/100f);
			
			weapon_rect [2]          = new Rect (Screen.width * 52.8f / 100,  Screen.height * 80/100f, Screen.width * 18/100f, Screen.height * 15/100f);
		
			weapon_rect [3]          = new Rect (Screen.width * 76.4f / 100,  Screen.height * 80/100f, Screen.width * 18/100f, Screen.height * 15/100f);

			select_rect    		 	 = new Rect (Screen.width * 66.2f / 100,  Screen.height * 80/100f,  Screen.width *26 / 100f, Screen.height *  12.5f / 100);
			
			disable_rect    		 = new Rect (Screen.width * 70 / 100f,  	 Screen.height * 60/100f, Screen.width *20 / 100f, Screen.height *  20 / 100f);

			gunner_base_rect   	 	 = new Rect (Screen.width * 1.5f / 100, 	  	  Screen.height * 6 / 100f,  Screen.width *51   / 100f, Screen.height * 75 / 100f);
			
			blader_base_rect   	 	 = new Rect (Screen.width *  48 / 100f,	  	  Screen.height * 6 / 100f,  Screen.width *51   / 100f, Screen.height * 75 / 100f);
		
			gunner_msg_rect    		 = new Rect (Screen.width * 29 / 100f, 	 Screen.height * 18 / 100f, Screen.width *70 / 100f, Screen.height * 48 / 100f);
		
			blader_mes_rect    		 = new Rect (Screen.width *    2 / 100f, 	 Screen.height * 18 / 100f,	Screen.width *70 / 100f, Screen.height * 48 / 100f);
		
			gunner_cancel_rect 		 = new Rect (Screen.width *   55 / 100f, 	 Screen.height * 55 / 100f, Screen.width *16 / 100f, Screen.height *  8 / 100f);
		
			blader_cancel_rect 		 = new Rect (Screen.width *    7 / 100f, 	 Screen.height * 55 / 100f, Screen.width *16 / 100f, Screen.height *  8 / 100f);
		
			gunner_launch_rect 		 = new Rect (Screen.width *   75 / 100f, 	  Screen.height * 55 / 100f,Screen.width *16 / 100f, Screen.height *  8 / 100f);
		
			blader_launch_rect 		 = new Rect (Screen.width *   25 / 100f, 	  Screen.height * 55 / 100f,Screen.width *16 / 100f, Screen.height *  8 / 100f);

			select_ex_rect   		 = new Rect (Screen.width *   30 / 100f, 	 Screen.height * 75 / 100f,Screen.width *45 / 100f, Screen.height *  5 / 100f);
			
			// Integer arithmetic gives 5*1366/100 = 68 on a 1366-wide screen and 96 on a 1920-wide
			// one.
			select_style.fontSize                  = 5 * Screen.width / 100; 
		
		} else {
		
			blader_ui_pos 	 		 = new Rect (Screen.width * 48 / 100f, Screen.height * 20 / 100f,     Screen.width*52/100f,   Screen.height*70/100f);
			
			gunner_ui_pos 	 		 = new Rect (Screen.width * 0.8f/ 100, Screen.height * 20 / 100f,     Screen.width*52/100f,   Screen.height*70/100f);
			
			blader_msg_ui_pos	 	 = new Rect (Screen.width * 3.2f / 100,  Screen.height * 20 / 100f,  Screen.width*95/100f,   Screen.height*70/100f);
			
			gunner_msg_ui_pos 	 	 = new Rect (Screen.width * 1.5f / 100, Screen.height * 20 / 100f, Screen.width*95/100f,   Screen.height*70/100f);
			
			blader_cancel_button_pos = new Rect (Screen.width * 10/100f,     Screen.height * 75/100f,      Screen.width*20/100f, Screen.height*10/100f);
			
			blader_launch_button_pos = new Rect (Screen.width * 30/100f,     Screen.height * 75/100f,      Screen.width*20/100f, Screen.height*10/100f);
			
			gunner_cancel_button_pos = new Rect (Screen.width * 50/100f,     Screen.height * 75/100f,      Screen.width*20/100f, Screen.height*10/100f);
			
			gunner_launch_button_pos = new Rect (Screen.width * 70/100f,     Screen.height * 75/100f,      Screen.width*20/100f, Screen.height*10/100f);
			
			// In this layout the slots are 20% wide and start 24% apart (4, 28, 52, 76), so the
			// last one ends at 96% of the width.
			weapon_rect [0]          = new Rect (Screen.width *  4  / 100f,  Screen.height * 80/100f, Screen.width * 20/100f, Screen.height * 15/100f);
			
			weapon_rect [1]          = new Rect (Screen.width * 28  / 100f,  Screen.height * 80/100f, Screen.width * 20/100f, Screen.height * 15/100f);
			
			weapon_rect [2]          = new Rect (Screen.width * 52  / 100f,  Screen.height * 80/100f, Screen.width * 20/100f, Screen.height * 15/100f);
			
			weapon_rect [3]          = new Rect (Screen.width * 76 / 100f,  Screen.height * 80/100f, Screen.width * 20/100f, Screen.height * 15/100f);
			
			select_rect    		 	 = new Rect (Screen.width *71.5f / 100,  Screen.height * 80/100f,  Screen.width *22 / 100f, Screen.height *  7.9f / 100);
			
			disable_rect    		 = new Rect (Screen.width * 70 / 100f,  	 Screen.height * 60/100f, Screen.width *20 / 100f, Screen.height *  20 / 100f);
			
			gunner_base_rect   	 	 = new Rect (Screen.width * 1.5f / 100, 	  	  Screen.height * 10 / 100f,  Screen.width *51   / 100f, Screen.height * 66 / 100f);
			
			blader_base_rect   	 	 = new Rect (Screen.width *  48 / 100f,	  	  Screen.height * 10 / 100f,  Screen.width *51   / 100f, Screen.height * 66 / 100f);
			
			gunner_msg_rect    		 = new Rect (Screen.width * 29 / 100f, 	 Screen.height * 18 / 100f, Screen.width *70 / 100f, Screen.height * 48 / 100f);
			
			blader_mes_rect    		 = new Rect (Screen.width *    2 / 100f, 	 Screen.height * 18 / 100f,	Screen.width *70 / 100f, Screen.height * 48 / 100f);
			
			gunner_cancel_rect 		 = new Rect (Screen.width *   55 / 100f, 	 Screen.height * 56 / 100f, Screen.width *20 / 100f, Screen.height *  8 / 100f);
			
			blader_cancel_rect 		 = new Rect (Screen.width *    6 / 100f, 	 Screen.height * 56 / 100f, Screen.width *20 / 100f, Screen.height *  8 / 100f);
			
			gunner_launch_rect 		 = new Rect (Screen.width *   75 / 100f, 	  Screen.height * 56 / 100f,Screen.width *20 / 100f, Screen.height *  8 / 100f);
			
			blader_launch_rect 		 = new Rect (Screen.width *   26 / 100f, 	  Screen.height * 56 / 100f,Screen.width *20 / 100f, Screen.height *  8 / 100f);
			
			select_ex_rect   		 = new Rect (Screen.width * 29.5f / 100, 	 Screen.height * 72.5f / 100,Screen.width *45 / 100f, Screen.height *  5 / 100f);
			
			select_style.fontSize                  = 5 * Screen.width / 100; 
		
		}

	}
	




	void Update () {

		sceneUpdate ();

	}

	public override void mainUpdate () {

		// Slots are synced before the state checks, so those checks see this frame's
		// weapon_number.
		if (connected_type == 0 && one_play != 0) {

			server.update();

			server.setWeapon(ref weapon_number);

		} else if(connected_type == 1 && one_play != 0) {

			client.setWeapon(ref weapon_number);

		}

		if (scene_type == 1 ) {

			// The host sends only after every slot is settable and its own confirm button has set
			// end_flag. Since scene_type stays 1, sendChange is called again each frame until
			// enableSend reports true.
			if(server.enableWeaponSet() && end_flag == true) {
				
				server.sendChange();
				
				if(server.enableSend()) {
					
					end_effect_time       = Time.time + end_effect_add_time;
					
					scene_type = 3; 
					
				}
				
			}
			
		} else if( scene_type == 2) {
			
			// A client waits for its component to report that the next scene may start.
			if( client.enbleNextScene()) {
				
				end_effect_time        = Time.time + end_effect_add_time;
				
				scene_type             = 3; 
				
			}
			
		} else if (scene_type == 3 && Time.time > end_effect_time) {
			
			// With end_effect_add_time = 1 and state 3 entered at t = 10, the change starts on the
			// first frame after t = 11, and backGui may fade out from about t = 11.1.
			seUse();
			
			netChangeDelegate( next_scene );
			
			first_time = Time.time + first_add_time;
			
		}

	}

	public override void changedSceneUpdate() {}

	
	
	void OnGUI() {
		
		// The full-screen background is drawn first so every later GUI call paints over it.
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), background_img);
		
		textEnable ();	
		
		// The return-key handler runs only while both panels are shown, so it stops as soon as
		// either panel is opened.
		if (blader_UI_draw_flag == false || gunner_UI_draw_flag == false) {} else {

			returnkeyEable();
		
		}

		guiUpdate ();
		
	}

	/// <summary>
	/// Draws the two single-play panel images under the fade-in, whatever the play mode.
	/// </summary>
	public override void startGui () {

		GUI.DrawTexture (blader_ui_pos, blader_one_weapom_skin.normal.background);
		
		GUI.DrawTexture (gunner_ui_pos, gunner_one_weapom_skin.normal.background);

		useFadeIn ();	

	}



	public override void mainGui () {
		
		// The networked layout needs server or client to be assigned; the single-play layout
		// touches neither.
		if (one_play != 0) {
		
			ServerDraw ();
		
			Blader_UI ();
	
			Gunner_UI ();
		
		} else {
		
			OneBlader_UI ();
		
			OneGunner_UI ();
		
		}
		
	}

	public override void backSceneUdate() {

		// Only single play changes the destination; in the networked layout next_scene keeps its
		// current value.
		if (one_play == 0) {

			next_scene = one_play_back_scene_name;

		}

	}


	public override void backGui () {

		GUI.DrawTexture (blader_ui_pos, blader_one_weapom_skin.normal.background);
		
		GUI.DrawTexture (gunner_ui_pos, gunner_one_weapom_skin.normal.background);

		// The fade-out waits until first_time, which is set first_add_time seconds after a launch
		// or network change.
		if (Time.time > first_time) {

			useFadeOut ();

		}

	}


	public override void changedGui(){

		// Drawn back to front: panel, message, cancel, then the flickering launch button on top.
		// Fade-out begins once calculateFlicker returns true.
		GUI.DrawTexture (end_rect4, end_img4);

		GUI.DrawTexture (end_rect3, end_img3);

		GUI.DrawTexture (end_rect2, end_img2);

		ui_animation.drawFlicker (ref end_img1, ref end_rect1);
		
		if (ui_animation.calculateFlicker ()) {
			
			useFadeOut ();
			
		}

	}
	
	/// <summary>
	/// Single-play blader panel: the first click opens its message, and launch saves role 1 and
	/// calls changeDelegate with no network step.
	/// </summary>
	void OneBlader_UI () {
				
		if (blader_UI_draw_flag) {
			
			//base_button
			
			if(blader_UI_click_frag == false) {
				
				// pushButton only chooses the highlight tint; GUI.color is set back to white after
				// each button so the tint does not carry to the next widget.
				if(ui_animation.pushButton(blader_ui_pos)) {
					
					GUI.color = new Color(0,0.5f,1,1);
					
				}
				
				if (GUI.Button (blader_ui_pos,string.Empty,blader_one_weapom_skin)) {
					
					seUse ();
					
					blader_UI_click_frag = true;
					
					gunner_UI_draw_flag  = false;
					
				}
				
				GUI.color = new Color(1,1,1,1);
				
			} else {
				
				// While open, the panel is drawn as a plain texture, so it cannot be clicked
				// again.
				GUI.DrawTexture (blader_ui_pos, blader_one_weapom_skin.normal.background);
				
			}
			
			if (blader_UI_click_frag) {
				
				GUI.Box (blader_msg_ui_pos,string.Empty, blader_msg_Skin);

				if(ui_animation.pushButton(blader_cancel_button_pos)) {
					
					GUI.color = new Color(0,0.5f,1,1);
					
				}
				
				if (GUI.Button (blader_cancel_button_pos,string.Empty, cancel_button_Skin)) {
					
					seUse ();
					
					blader_UI_click_frag = false;
					
					gunner_UI_draw_flag  = true;
					
				}
				
				GUI.color = new Color(1,1,1,1);
				
				if(ui_animation.pushButton(blader_launch_button_pos)) {
					
					GUI.color = new Color(0,0.5f,1,1);
					
				}
				
				if (GUI.Button (blader_launch_button_pos,string.Empty, Launch_button_Skin)) {			

					// saveType takes 1 for blader and 0 for gunner, unlike the 1 and 2 slot codes
					// used on the network side.
					game_data.saveType(1);
					
					seUse ();
					
					changeDelegate(next_scene);
					
					first_time = Time.time + first_add_time;

					// These values are stored so changedGui can redraw the same four pieces, with
					// the launch button flickering.
					ui_animation.setFlicker();
					
					end_rect1 = blader_launch_button_pos;
					
					end_rect2 = blader_cancel_button_pos;
					
					end_rect3 = blader_msg_ui_pos;
					
					end_rect4 = blader_ui_pos;

					end_img1 = Launch_button_Skin.normal.background;

					end_img2 = cancel_button_Skin.normal.background;

					end_img3 = blader_msg_Skin.normal.background;

					end_img4 = blader_one_weapom_skin.normal.background;

				}
				
				GUI.color = new Color(1,1,1,1);
				
			}
			
		}		
		
	}
	/// <summary>
	/// Networked blader panel, used for any nonzero one_play. Launching hands the choice to the
	/// server or client component rather than changing scene here.
	/// </summary>
	void Blader_UI () {

		Debug.Log("Blader_UI");
		
		if (blader_UI_draw_flag) {

			if(ui_animation.pushButton(blader_base_rect)) {

				GUI.color = new Color(0,0.5f,1,1);

			}
			//base_button
			if (GUI.Button (blader_base_rect,string.Empty,blader_weapon_Skin) && scene_type != 3) {
				
				// GUI.Button is evaluated before the scene_type test, so in state 3 the panel is
				// still drawn but clicks do nothing. A click after a launch first withdraws it:
				// the host resets its own slot to 0, and a client calls disableWeapon.
				if (select_flag && one_play == 1) {

					if(connected_type == 0) {

						server.setServerWeapon(0);				

					} else {

						client.disableWeapon();
						
					}
					
					select_flag      = false;
					
					select_Img_flag  = false; 
					
				} 
				
				seUse ();
				
				blader_UI_click_frag = true;
				
				gunner_UI_draw_flag  = false;
				
			}

			GUI.color = new Color(1,1,1,1);
			
			if (blader_UI_click_frag) {
				
				GUI.Box (blader_mes_rect,string.Empty, blader_msg_Skin);

				if(ui_animation.pushButton(blader_cancel_rect)) {
					
					GUI.color = new Color(0,0.5f,1,1);
					
				}				

				if (GUI.Button (blader_cancel_rect,string.Empty, cancel_button_Skin)) {
					
					seUse ();
					
					blader_UI_click_frag = false;
					
					gunner_UI_draw_flag  = true;
					
					
				}

				GUI.color = new Color(1,1,1,1);
		
				if(ui_animation.pushButton(blader_launch_rect)) {
					
					GUI.color = new Color(0,0.5f,1,1);
					
				}
				
				if (GUI.Button (blader_launch_rect,string.Empty, Launch_button_Skin)) {

					// Host: record slot code 1, close both panels and enter state 1, where
					// mainUpdate waits for every slot. Client: send its player number with code 1,
					// show the completion text and enter state 2.
					if(connected_type == 0) {

						server.setServerWeapon(1);

						game_data.saveType(1);
						
						blader_UI_draw_flag          = true;
						
						blader_UI_click_frag         = false;
						
						gunner_UI_draw_flag          = true;
						
						gunner_UI_click_frag         = false;
						
						select_flag                  = true;

						scene_type                   = 1;

					} else {

						client.sendPlayerNumber(game_data.load_Player_number(),1);

						game_data.saveType(1);
						
						blader_UI_draw_flag  = true;
						
						blader_UI_click_frag = false;
						
						gunner_UI_draw_flag  = true;
						
						gunner_UI_click_frag = false;

						select_Img_flag      = true;
						
						select_flag          = true;
						
						scene_type           = 2;

					}

				}

				GUI.color = new Color(1,1,1,1);

			}
			
		}	
		
	}

	/// <summary>
	/// Gunner counterpart of OneBlader_UI; its launch saves role 0 and captures the gunner rects
	/// for changedGui.
	/// </summary>
	void OneGunner_UI () {
		
		if (gunner_UI_draw_flag) {
			
			//base_button
			if (gunner_UI_click_frag == false) {
				
				if(ui_animation.pushButton(gunner_ui_pos)) {
					
					GUI.color = new Color(0,0.5f,1,1);
					
				}
				
				if (GUI.Button (gunner_ui_pos,string.Empty,gunner_one_weapom_skin)) {
					
					seUse ();
					
					gunner_UI_click_frag = true;
					
					blader_UI_draw_flag  = false;
					
				}

				GUI.color = new Color(1,1,1,1);
				
			} else {
				
				GUI.DrawTexture (gunner_ui_pos, gunner_one_weapom_skin.normal.background);

			}	
			
			if (gunner_UI_click_frag) {
				
				GUI.Box (gunner_msg_ui_pos,string.Empty, gunner_msg_Skin);
				
				if(ui_animation.pushButton(gunner_cancel_button_pos)) {
					
					GUI.color = new Color(0,0.5f,1,1);
					
				}
				
				if (GUI.Button (gunner_cancel_button_pos,string.Empty, cancel_button_Skin)) {
					
					seUse ();
					
					gunner_UI_click_frag = false;
					
					blader_UI_draw_flag  = true;
					
				}
				
				GUI.color = new Color(1,1,1,1);
				
				if(ui_animation.pushButton(gunner_launch_button_pos)) {
					
					GUI.color = new Color(0,0.5f,1,1);
					
				}
				
				if (GUI.Button (gunner_launch_button_pos, string.Empty, Launch_button_Skin)) {
					
					game_data.saveType(0);
					
					seUse ();
					
					changeDelegate(next_scene);

					first_time = Time.time + first_add_time;

					ui_animation.setFlicker();
					
					end_rect1 = gunner_launch_button_pos;
					
					end_rect2 = gunner_cancel_button_pos;
					
					end_rect3 = gunner_msg_ui_pos;
					
					end_rect4 = gunner_ui_pos;
					
					end_img1 = Launch_button_Skin.normal.background;
					
					end_img2 = cancel_button_Skin.normal.background;
					
					end_img3 = gunner_msg_Skin.normal.background;
					
					end_img4 = gunner_one_weapom_skin.normal.background;
					
				}

				GUI.color = new Color(1,1,1,1);
				
			}
			
		}	
		
	}
	
	/// <summary>
	/// Gunner counterpart of Blader_UI using slot code 2; withdrawal, panel reset and state changes
	/// follow the same rules.
	/// </summary>
	void Gunner_UI () {
		
		if (gunner_UI_draw_flag) {
			
			//base_button
			if(ui_animation.pushButton(gunner_base_rect)) {
				
				GUI.color = new Color(0,0.5f,1,1);
				
			}
			if (GUI.Button (gunner_base_rect,string.Empty,gunner_weapon_Skin) && scene_type != 3) {
				
				if (select_flag && one_play == 1) {

				if(connected_type == 0) {
						
						server.setServerWeapon(0);				
						
					} else {
						
						client.disableWeapon();
						
					}
					
					select_flag      = false;
					
					select_Img_flag  = false; 	
					
				} 		
				
				seUse ();
				
				gunner_UI_click_frag = true;
				
				blader_UI_draw_flag  = false;
				
			}

			GUI.color = new Color(1,1,1,1);

			
			if (gunner_UI_click_frag) {
				
				GUI.Box (gunner_msg_rect,string.Empty, gunner_msg_Skin);

				if(ui_animation.pushButton(gunner_cancel_rect)) {
					
					GUI.color = new Color(0,0.5f,1,1);
					
				}
				
				if (GUI.Button (gunner_cancel_rect,string.Empty, cancel_button_Skin)) {
					
					seUse ();
					
					gunner_UI_click_frag = false;
					
					blader_UI_draw_flag  = true;
					
				}
				
				GUI.color = new Color(1,1,1,1);
				
				if(ui_animation.pushButton(gunner_launch_rect)) {
					
					GUI.color = new Color(0,0.5f,1,1);
					
				}
				
				if (GUI.Button (gunner_launch_rect,string.Empty, Launch_button_Skin)) {

				if(connected_type == 0) {
	
						game_data.saveType(0);
						
						server.setServerWeapon(2);
						
					    blader_UI_draw_flag  = true;
						
					    blader_UI_click_frag = false;
						
					    gunner_UI_draw_flag  = true;
						
					    gunner_UI_click_frag = false;
						
					    select_flag          = true;

						scene_type           = 1;

					} else {

						client.sendPlayerNumber(game_data.load_Player_number(),2);

						game_data.saveType(0);
						
						
						blader_UI_draw_flag  = true;
						
						blader_UI_click_frag = false;
						
						gunner_UI_draw_flag  = true;
						
						gunner_UI_click_frag = false;
						
						select_Img_flag      = true;

						scene_type           = 2;
						
						select_flag          = true;

					}

				}

				GUI.color = new Color(1,1,1,1);

			}
			
		}
		
	}		
	
	/// <summary>
	/// Takes the host component from server_object; this must run before any host path uses server.
	/// </summary>
	void setServer(){
		
		server = server_object.GetComponent<Server_Weapon_Select> ();

	}
	
	/// <summary>
	/// Takes the client component from the same server_object.
	/// </summary>
	void setClient(){
		
		client = server_object.GetComponent<Client_Weapon_Select> ();

	}
	
	/// <summary>
	/// Draws the four player slots and, for the host, the final confirm button. Because mainGui
	/// calls this only for nonzero one_play, the host always takes the first branch.
	/// </summary>
	void ServerDraw () {

		if (one_play != 0 && connected_type == 0) {

			// Some slot is not settable yet, so the slots are drawn plainly and the fade state is
			// reset so it plays again when readiness returns.
			if (server.enableWeaponSet () == false) {
			
				select_time_flag = false;

				alpha_z = 1;

				for (int i=0; i<4; i++) {
				
					if (weapon_number [i] == 0) {
					
						GUI.DrawTexture (weapon_rect[i], weapon_nomal [i]);
					
					} else if (weapon_number [i] == 1) {
					
						GUI.DrawTexture (weapon_rect[i], weapon_blader_tex [i]);
					
					} else {
					
						GUI.DrawTexture (weapon_rect[i], weapon_gunnner_tex [i]);
					
					}
				
				}
			
			} else {
			
				// With select_add_time = 1 and readiness first seen at t = 5, the slots fade from
				// 5 to 6 and the confirm button appears from 6. If readiness returns before an
				// earlier fade would have ended, no new fade starts and the button shows at once.
				if (select_time_flag == false && Time.time > select_time) {
				
					select_time_flag = true;
				 
					select_time = Time.time + select_add_time;
				
				}
			
				if (select_time_flag && Time.time < select_time) {
				
					for (int i=0; i<4; i++) {

						if (weapon_number [i] == 0) {

							// All four fade calls share alpha_z by reference.
							ui_animation.fadeDraw(weapon_rect[i],weapon_nomal [i],ref alpha_z);
						
						} else if (weapon_number [i] == 1) {

						ui_animation.fadeDraw(weapon_rect[i],weapon_blader_tex [i],ref alpha_z);
						
						} else {

							ui_animation.fadeDraw(weapon_rect[i],weapon_gunnner_tex [i],ref alpha_z);
						
						}
					
					}
				
				} else {

					if(ui_animation.pushButton(select_rect)) {
						
						GUI.color = new Color(0,0.5f,1,1);
						
					}
				
					// After it is pressed the button is no longer clickable; it fades from alpha 1
					// at the faster animation speed.
					if (end_flag == false) {
					
							if (GUI.Button (select_rect,string.Empty, Launch_button_Skin)) {
							
								end_flag = true;

								alpha_z = 1;

								ui_animation.setAnimationSpd(5);
							}

					} else {

						ui_animation.fadeDraw(select_rect,Launch_button_Skin.normal.background ,ref alpha_z);

					}

					GUI.color = new Color(1,1,1,1);
				
				}
			
			} 

		} else if(scene_type == 3) {

			// Reached only by non-host players: in state 3 their slots fade out during the end
			// effect.
			for (int i=0; i<4; i++) {
				
				if (weapon_number [i] == 0) {

					ui_animation.fadeDraw(weapon_rect[i],weapon_nomal [i],ref alpha_z);
					
				} else if (weapon_number [i] == 1) {
					
					ui_animation.fadeDraw(weapon_rect[i],weapon_blader_tex [i],ref alpha_z);
					
				} else {
					
					ui_animation.fadeDraw(weapon_rect[i],weapon_gunnner_tex [i],ref alpha_z);
					
				}
				
			}

		} else {
		
			for (int i=0; i<4; i++) {
			
				// select_Img_flag is set by a client launch and cleared when that client withdraws
				// its choice.
				if (select_Img_flag) {
					
					GUI.Box (select_ex_rect,"選択完了しました！",select_style);
				
				} 
			
				if (weapon_number [i] == 0) {
					
					GUI.DrawTexture (weapon_rect[i], weapon_nomal [i]);

				} else if (weapon_number [i] == 1) {
					
					GUI.DrawTexture (weapon_rect[i], weapon_blader_tex [i]);
					
				} else {
					
					GUI.DrawTexture (weapon_rect[i], weapon_gunnner_tex [i]);
					
				}
			
			}
		
		}

	}
	
}
