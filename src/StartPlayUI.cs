/*
 * Plays a short intro sequence and then destroys its GameObject. Update advances explain_state
 * every explain_add_time seconds and eases alpha_point and gigantic for the current state. OnGUI
 * uses those values to draw start_img in states 0 and 1 and ledy_img in states 2 and 3, and draws
 * nothing in state 4. When the state passes 4 the object is destroyed, about five intervals after
 * Start.
 */
using UnityEngine;

public class StartPlayUI : MonoBehaviour
{

    Texture2D start_img;
    Texture2D ledy_img;

    float explain_time;
    public float explain_add_time = 1.0f;
    public int explain_state;

    public float alpha_point;
    public float gigantic;
    public float giganticPoint = 20f;

    public UiAnimation ui_animation;

    void Start ()
    {
        explain_time = Time.time + explain_add_time;

        ui_animation = this.gameObject.GetComponent<UiAnimation>();

        start_img       = Resources.Load("Texture/Score/ScoreWindow") as Texture2D;
        ledy_img        = Resources.Load("Texture/GUI/return")       as Texture2D;
    }
	void Update ()
    {
        // On the frame a state ends, only the state and the timer change; easing runs on the other
        // frames.
        if (Time.time > explain_time)
        {
            explain_state++;
            explain_time = Time.time + explain_add_time;

            if (explain_state > 4)
            {
                Destroy(this.gameObject);
            }
        }
        else
        {
            // State 0 fades in and grows at rate 5, and state 1 fades and shrinks at rate 10.
            // State 2 repeats the rise, while state 3 fades without shrinking, so the second image
            // stays full size as it vanishes.
            if (explain_state == 0)
            {
                alpha_point = Mathf.Lerp(alpha_point, 1, 5 * Time.deltaTime);

                gigantic = Mathf.Lerp(gigantic, 1, 5 * Time.deltaTime);
            }
            else if (explain_state == 1)
            {
                alpha_point = Mathf.Lerp(alpha_point, 0, 10 * Time.deltaTime);

                gigantic = Mathf.Lerp(gigantic, 0, 10 * Time.deltaTime);
            }

            if (explain_state == 2)
            {
                alpha_point = Mathf.Lerp(alpha_point, 1, 5 * Time.deltaTime);

                gigantic = Mathf.Lerp(gigantic, 1, 5 * Time.deltaTime);
            }
            else if (explain_state == 3)
            {
                alpha_point = Mathf.Lerp(alpha_point, 0, 10 * Time.deltaTime);
            }
        }
	}

    void OnGUI()
    {
        if (explain_state == 0 || explain_state == 1)
        {
            GUI.color = new Color(1, 1, 1, alpha_point);

            // Coordinates are screen percentages and the rect stays centred: with gigantic 1 and
            // giganticPoint 20 it spans 10% to 90% of each axis, and with gigantic 0 it spans 30%
            // to 70%.
            GUI.DrawTexture(new Rect((30 - (gigantic * giganticPoint)) * Screen.width / 100,
                                     (30 - (gigantic * giganticPoint)) * Screen.height / 100,
                                     (40 + (gigantic * giganticPoint * 2)) * Screen.width / 100,
                                     (40 + (gigantic * giganticPoint * 2)) * Screen.height / 100), start_img);

            // Resetting the colour keeps the fade from carrying over to GUI drawn later.
            GUI.color = new Color(1, 1, 1, 1);
        }

        if (explain_state == 2 || explain_state == 3)
        {
            GUI.color = new Color(1, 1, 1, alpha_point);

            GUI.DrawTexture(new Rect((30 - (gigantic * giganticPoint)) * Screen.width / 100,
                                     (30 - (gigantic * giganticPoint)) * Screen.height / 100,
                                     (40 + (gigantic * giganticPoint * 2)) * Screen.width / 100,
                                     (40 + (gigantic * giganticPoint * 2)) * Screen.height / 100), ledy_img);

            GUI.color = new Color(1, 1, 1, 1);
        }
    }
}
