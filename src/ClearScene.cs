/*
 * Shows the clear screen: Start loads a 16:9 or 4:3 image depending on Window_Ratio.Full_HD_flag
 * and places it. Each frame, a left click or the passing of next_scene_add_time seconds calls
 * seUse and hands next_scene to changeDelegate.
 */
using UnityEngine;

public class ClearScene : Scene2DBase
{
	private Texture2D main_img;
	
	private float	next_scene_time;
	private Rect	img_rect;
	
	public float next_scene_add_time = 5;
	
	void Start()
	{
		base.Start();
		
		next_scene_time = Time.time + next_scene_add_time;
		
		if( Window_Ratio.Full_HD_flag == true )
		{
			main_img = Resources.Load( "Texture/GUI/Clear/clear_UI_end" ) as Texture2D;
			
			// All values are percentages of the screen. The top edge is also taken from
			// Screen.width, so on a screen 1920 wide x is 76.8, y is 163.2 and the width is
			// 1766.4, while the height is 80% of Screen.height.
			img_rect = new Rect( 4 * ( Screen.width / 100.0f ), 8.5f * ( Screen.width / 100.0f ), 92 * ( Screen.width / 100.0f ), 80 * ( Screen.height / 100.0f ) );
		}
		else
		{
			main_img = Resources.Load( "Texture/GUI/Clear/clear_UI_end_4_3" ) as Texture2D;
			
			img_rect = new Rect( 4 * ( Screen.width / 100.0f ), 11.5f * ( Screen.width / 100.0f ), 92 * ( Screen.width / 100.0f ), 80 * ( Screen.height / 100.0f ) );
		}
	}
	
	void Update()
	{
		sceneUpdate();
	}
	
	public override void mainUpdate()
	{
		if( Input.GetMouseButtonDown( 0 ) )
		{
			seUse();
			
			changeDelegate( next_scene );
		}
		
		// Both checks run in the same frame, so a click made after the deadline triggers the pair
		// of calls twice.
		if( Time.time > next_scene_time )
		{
			seUse();
			
			changeDelegate( next_scene );
		}
	}
	
    void OnGUI()
    {
		GUI.DrawTexture( new Rect( 0 , 0 , Screen.width , Screen.height ) , background_img );

		GUI.DrawTexture( img_rect , main_img );

		//textDraw
		textEnable();
		
   }
	
}
