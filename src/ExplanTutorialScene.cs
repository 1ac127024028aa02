/*
 * Runs a swipeable carousel of four full-screen tutorial images on three sliding slots. Start
 * picks 4:3 or 16:9 textures from the screen ratio and places the slots at 0, +100 and -100
 * percent of the screen width. Update turns a drag longer than flick_dis pixels into a step
 * forward or back. This moves pos_count, which slot is centred, and draw_img_count, which image is
 * shown there. It then eases the slots toward their targets for move_add_time seconds while
 * ignoring input. OnGUI reads the same counters to hand each slot its texture.
 */
using UnityEngine;

public class ExplanTutorialScene : Scene2DBase {
	
    private bool flag;
	private float	move_time;	
	private Vector3	touch_start_point;
	private Vector3	touch_end_point;
	/// <summary>
	/// Index of the slot whose target is 0, the centre. It cycles through 0..pos_count_max.
	/// </summary>
	public int pos_count;
	/// <summary>
	/// Index into enemy_img of the centred image. It cycles through 0..draw_img_count_max.
	/// </summary>
	public int draw_img_count;

	private bool	imgType;

	/// <summary>
	/// Minimum drag length, in screen pixels, before a swipe counts.
	/// </summary>
	private	float	flick_dis = 100;
	
	public Texture2D[] enemy_img = new Texture2D[ 4 ];

	public	float	move_add_time = 1;
	
	private int pos_count_max = 2;
	
	/// <summary>
	/// Current x offset of each slot as a percent of screen width. OnGUI multiplies it by
	/// Screen.width / 100, so 100 is exactly one screen to the right.
	/// </summary>
	public float[]	draw_img_pos = new float[ 3 ];
	
	/// <summary>
	/// Targets the slots ease toward. Each pos_count has one layout: the centred slot at 0, the
	/// next slot at +100 and the previous at -100.
	/// </summary>
	private	float[]	draw_img_pos_next = new float[ 3 ];
	
	/// <summary>
	/// Highest valid index of enemy_img, which holds four textures.
	/// </summary>
	public int draw_img_count_max = 3;
	
	/// <summary>
	/// drawCount[0] is the image after draw_img_count and drawCount[1] the one before, both wrapped
	/// into 0..draw_img_count_max. A count of 3 gives 0 and 2.
	/// </summary>
	private int[] drawCount = new int[ 2 ];

    void Start()
    {
        base.Start();

        setFadeIn();
		
	    // Held as a float so the width/height division below is floating point rather than integer
	    // division, which would give 1 on most screens.
	    float hight		= Screen.height;
	
	    // A ratio strictly between 1.2 and 1.4 counts as 4:3, as with 1024/768 = 1.33. Anything
	    // else, such as 1920/1080 = 1.78, takes the 16:9 set.
	    if( Screen.width / hight < 1.4f && Screen.width / hight > 1.2f )
	    {
	        imgType = true;
	        
		    enemy_img[ 0 ]	= Resources.Load( "Texture/ExplanTutorial/inzvlenimda_4_3"			) as Texture2D;
		    enemy_img[ 1 ]	= Resources.Load( "Texture/ExplanTutorial/inzvlepanda_4_3"			) as Texture2D;
		    enemy_img[ 2 ]	= Resources.Load( "Texture/ExplanTutorial/inzvlelove_4_3"	) as Texture2D;
		    enemy_img[ 3 ]	= Resources.Load( "Texture/ExplanTutorial/inzvleikatako_4_3" ) as Texture2D;
		    
		    Debug.Log( "4-3" );
	    }
	    else
	    {
		    enemy_img[ 0 ]	= Resources.Load( "Texture/ExplanTutorial/inzvlenimda_16_9"			) as Texture2D;
		    enemy_img[ 1 ]	= Resources.Load( "Texture/ExplanTutorial/inzvlepanda_16_9"			) as Texture2D;
		    enemy_img[ 2 ]	= Resources.Load( "Texture/ExplanTutorial/inzvlelove_16_9"	) as Texture2D;
		    enemy_img[ 3 ]	= Resources.Load( "Texture/ExplanTutorial/inzvleikatako_16_9" ) as Texture2D;
		    
		    Debug.Log( "16-9" );
		}
		
		// Layout for pos_count 0: slot 0 centred, slot 1 off the right edge, slot 2 off the left
		// edge.
		draw_img_pos[ 0 ] = 0;
		draw_img_pos[ 1 ] = 100;
		draw_img_pos[ 2 ] = -100;
		
		draw_img_pos_next[ 0 ] = 0;
		draw_img_pos_next[ 1 ] = 100;
		draw_img_pos_next[ 2 ] = -100;
	}
	
	void Update()
	{
		// Swipes are read only after the previous slide's move_add_time has passed. Until then the
		// else branch animates the slots.
		if( Time.time > move_time )
		{
			if( Input.GetMouseButtonDown( 0 ) )
			{
				touch_start_point	= Input.mousePosition;
				
				touch_end_point		= touch_start_point;
			}
			else if( Input.GetMouseButton( 0 ) )
			{
				touch_end_point		= Input.mousePosition;
			}
			
			// Distance counts both axes, but only x picks the direction. A drag past flick_dis
			// whose start x is not greater than its end x steps back.
			if( Vector3.Distance( touch_start_point , touch_end_point ) > flick_dis )
			{
				// Dragging leftward advances, so the image waiting on the right slides to the
				// centre.
				if( touch_start_point.x > touch_end_point.x )
				{
					pos_count++;
					
					// Wrapping from 2 to 0. In each forward case, the slot that must move from
					// -100 to +100 has draw_img_pos set directly, so it appears at once on the
					// right instead of sliding across the screen. Here that slot is slot 1.
					if( pos_count > pos_count_max )
					{
						pos_count = 0;
						
						draw_img_pos_next[ 0 ] = 0;
						draw_img_pos_next[ 1 ] = 100;
						draw_img_pos[ 1 ] = 100;
						draw_img_pos_next[ 2 ] = -100;
					}
					else if( pos_count == 1 )
					{
						// pos_count 1: slot 2 jumps from -100 to +100.
						draw_img_pos_next[ 0 ] = -100;
						draw_img_pos_next[ 1 ] = 0;
						draw_img_pos[ 2 ] = 100;
						draw_img_pos_next[ 2 ] = 100;
					}
					else
					{
						// pos_count 2: slot 0 jumps from -100 to +100.
						draw_img_pos_next[ 0 ] = 100;
						draw_img_pos[ 0 ] = 100;
						draw_img_pos_next[ 1 ] = -100;
						draw_img_pos_next[ 2 ] = 0;
					}
					
					// The image index advances in step with pos_count, wrapping past
					// draw_img_count_max to 0.
					draw_img_count++;
					
					if( draw_img_count > draw_img_count_max )
					{
						draw_img_count = 0;
					}
				}
				else
				{
					// Dragging rightward steps back. By the mirror rule, the slot moving from +100
					// to -100 is snapped.
					pos_count--;
					
					// Wrapping from 0 to 2: slot 1 is snapped to -100.
					if( pos_count < 0 )
					{
						pos_count = pos_count_max;
						
						draw_img_pos_next[ 0 ] = 100;
						draw_img_pos_next[ 1 ] = -100;
						draw_img_pos[ 1 ] = -100;
						draw_img_pos_next[ 2 ] = 0;
					}
					else if( pos_count == 0 )
					{
						// Back to pos_count 0: slot 2 is snapped from +100 to -100.
						draw_img_pos_next[ 0 ] = 0;
						draw_img_pos_next[ 1 ] = 100;
						draw_img_pos[ 2 ] = -100;
						draw_img_pos_next[ 2 ] = -100;
					}
					else
					{
						// From pos_count 2 to 1: slot 0 is snapped from +100 to -100.
						draw_img_pos[ 0 ] = -100;
						draw_img_pos_next[ 0 ] = -100;
						draw_img_pos_next[ 1 ] = 0;
						draw_img_pos_next[ 2 ] = 100;
					}
					
					// Steps the image back, wrapping below 0 to draw_img_count_max.
					draw_img_count--;
					
					if( draw_img_count < 0 )
					{
						draw_img_count = draw_img_count_max;
					}
				}
				
				// Resetting both points keeps the same drag from firing again on the next frame.
				touch_start_point	= Input.mousePosition;
				
				touch_end_point		= Input.mousePosition;
				
				// Opens the animation window during which slots ease and swipes are ignored.
				move_time = Time.time + move_add_time;
			}
			
			// Recomputed on every idle frame, including the one that just stepped, so OnGUI sees
			// neighbours that match the new draw_img_count.
			drawCount[ 0 ]	= draw_img_count + 1;
			
			drawCount[ 1 ]	= draw_img_count - 1;
			
			if( drawCount[ 0 ] > draw_img_count_max )
			{
				drawCount[ 0 ]	= 0;
			}
		
			if( drawCount[ 1 ] < 0 )
			{
				drawCount[ 1 ]	= draw_img_count_max;
			}
		}
		else
		{
			for( int i = 0; i <= pos_count_max; ++i )
			{
				// Lerp by 10 * deltaTime closes that share of the remaining gap each frame, about
				// a sixth at 60 fps. Slots approach their targets smoothly without a fixed end
				// time.
				draw_img_pos[ i ] = Mathf.Lerp( draw_img_pos[ i ] , draw_img_pos_next[ i ] , 10 * Time.deltaTime );
			}
			
			// Pins the touch points to the pointer, so a drag made during the animation doesn't
			// count once input resumes.
			touch_start_point	= Input.mousePosition;
				
			touch_end_point		= Input.mousePosition;
		}
		
		sceneUpdate();
	}

    void OnGUI()
    {
		// 16:9 textures are cropped to the vertical band 0.22..0.78. The 4:3 branch below uses
		// 0.11..0.89.
		if( imgType == false )
		{
			// The centred slot for this pos_count gets draw_img_count, the slot at +100 gets
			// drawCount[0] and the slot at -100 gets drawCount[1]. Each slot is drawn full screen,
			// shifted by its offset.
			if( pos_count == 0 )
			{
				GUI.DrawTextureWithTexCoords(
								new Rect( draw_img_pos[ 0 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
								enemy_img[ draw_img_count ] , 
								new Rect( 0 , 0.22f , 1 , 0.56f ) );
					
				GUI.DrawTextureWithTexCoords(
									new Rect( draw_img_pos[ 1 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
									enemy_img[ drawCount[ 0 ] ] , 
									new Rect( 0 , 0.22f , 1 , 0.56f ) );
									
				GUI.DrawTextureWithTexCoords(
									new Rect( draw_img_pos[ 2 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
									enemy_img[ drawCount[ 1 ] ] , 
									new Rect( 0 , 0.22f , 1 , 0.56f ) );
			}
			else if( pos_count == 1 )
			{	
				GUI.DrawTextureWithTexCoords(
									new Rect( draw_img_pos[ 0 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
									enemy_img[ drawCount[ 1 ] ] , 
									new Rect( 0 , 0.22f , 1 , 0.56f ) );
					
				GUI.DrawTextureWithTexCoords(
									new Rect( draw_img_pos[ 1 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
									enemy_img[ draw_img_count ] , 
									new Rect( 0 , 0.22f , 1 , 0.56f ) );
									
				GUI.DrawTextureWithTexCoords(
									new Rect( draw_img_pos[ 2 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
									enemy_img[ drawCount[ 0 ] ] , 
									new Rect( 0 , 0.22f , 1 , 0.56f ) );
			}
			else
			{
				GUI.DrawTextureWithTexCoords(
									new Rect( draw_img_pos[ 0 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
									enemy_img[ drawCount[ 0 ] ] , 
									new Rect( 0 , 0.22f , 1 , 0.56f ) );
					
				GUI.DrawTextureWithTexCoords(
									new Rect( draw_img_pos[ 1 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
									enemy_img[ drawCount[ 1 ] ] , 
									new Rect( 0 , 0.22f , 1 , 0.56f ) );
									
				GUI.DrawTextureWithTexCoords(
									new Rect( draw_img_pos[ 2 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
									enemy_img[ draw_img_count ] , 
									new Rect( 0 , 0.22f , 1 , 0.56f ) );
			}
		}
		else
		{
			// Same slot-to-image mapping as above, with the 4:3 crop band.
			if( pos_count == 0 )
			{
				GUI.DrawTextureWithTexCoords(
								new Rect( draw_img_pos[ 0 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
								enemy_img[ draw_img_count ] , 
								new Rect( 0 , 0.11f , 1 , 0.78f ) );
					
				GUI.DrawTextureWithTexCoords(
									new Rect( draw_img_pos[ 1 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
									enemy_img[ drawCount[ 0 ] ] , 
									new Rect( 0 , 0.11f , 1 , 0.78f ) );
									
				GUI.DrawTextureWithTexCoords(
									new Rect( draw_img_pos[ 2 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
									enemy_img[ drawCount[ 1 ] ] , 
									new Rect( 0 , 0.11f , 1 , 0.78f ) );
			}
			else if( pos_count == 1 )
			{	
				GUI.DrawTextureWithTexCoords(
									new Rect( draw_img_pos[ 0 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
									enemy_img[ drawCount[ 1 ] ] , 
									new Rect( 0 , 0.11f , 1 , 0.78f ) );
					
				GUI.DrawTextureWithTexCoords(
									new Rect( draw_img_pos[ 1 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
									enemy_img[ draw_img_count ] , 
									new Rect( 0 , 0.11f , 1 , 0.78f ) );
									
				GUI.DrawTextureWithTexCoords(
									new Rect( draw_img_pos[ 2 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
									enemy_img[ drawCount[ 0 ] ] , 
									new Rect( 0 , 0.11f , 1 , 0.78f ) );
			}
			else
			{
				GUI.DrawTextureWithTexCoords(
									new Rect( draw_img_pos[ 0 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
									enemy_img[ drawCount[ 0 ] ] , 
									new Rect( 0 , 0.11f , 1 , 0.78f ) );
					
				GUI.DrawTextureWithTexCoords(
									new Rect( draw_img_pos[ 1 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
									enemy_img[ drawCount[ 1 ] ] , 
									new Rect( 0 , 0.11f , 1 , 0.78f ) );
									
				GUI.DrawTextureWithTexCoords(
									new Rect( draw_img_pos[ 2 ] * Screen.width / 100.0f , 0 , ( float )Screen.width , ( float )Screen.height ),
									enemy_img[ draw_img_count ] , 
									new Rect( 0 , 0.11f , 1 , 0.78f ) );
			}
		}
		
		returnkeyEable();
		
		guiUpdate();
    }
	
	public override void startGui()
	{
		useFadeIn();
	}
	
	/// <summary>
	/// Fade-out starts only when fadeOutStartFlag returns true. startGui calls useFadeIn with no
	/// condition.
	/// </summary>
	public override void backGui()
	{
		if( fadeOutStartFlag() )
		{
			useFadeOut();
		}
	}
}
