/*
 * Draws one of two image overlays with the immediate-mode GUI, chosen by UI_state: 0 draws
 * nothing, 1 draws the announce texture and 2 the game-over texture, both loaded from Resources in
 * Start.
 */
using UnityEngine;

public class Player_UI : MonoBehaviour
{
    int UI_state;
    Texture2D announce_img;
    Texture2D gameover_img;

    public float announce_img_xpos;
    public float announce_img_ypos;
    public float announce_img_width;
    public float announce_img_height;

    public float gameover_img_xpos;
    public float gameover_img_ypos;
    public float gameover_img_width;
    public float gameover_img_height;

	void Start ()
    {
        announce_img = Resources.Load("Texture/img_announce") as Texture2D;

        gameover_img = Resources.Load("Texture/img_gameoer") as Texture2D;
	}
	void Update ()
    {
	
	}
    void OnGUI()
    {
        switch (UI_state)
        {
            case 0:
                break;
            case 1:
                // Screen.width / 100 is integer division, so on a 1920-pixel-wide screen it gives
                // 19 and an xpos of 50 puts the left edge at 950; width and height are taken as
                // plain pixels, not percentages.
                GUI.DrawTexture(new Rect((Screen.width / 100) * announce_img_xpos, (Screen.height / 100) * announce_img_ypos, announce_img_width, announce_img_height ), announce_img);
                break;
            case 2:
                GUI.DrawTexture(new Rect((Screen.width / 100) * gameover_img_xpos, (Screen.height / 100) * gameover_img_ypos, gameover_img_width, gameover_img_height), gameover_img);
                break;
        }
    }
}
