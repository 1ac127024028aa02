/*
 * At Awake, sets the static Full_HD_flag to false when width/height lies strictly between 1.2 and
 * 1.4 (4:3 ≈ 1.33), and to true otherwise, as for 16:9 ≈ 1.78.
 */
using UnityEngine;

public class Window_Ratio : MonoBehaviour {

    public static bool Full_HD_flag;
	void Awake () {
        init();
	}
	
	void Start () {

	}
	
	void Update () {
	
	}

    public static void init(){

        float y;

        y = Screen.height;

        if ((Screen.width / y < 1.4f)  && (Screen.width/y > 1.2f)){

            Full_HD_flag = false;
            Debug.Log("4-3");
        }else{

            Full_HD_flag = true;
            Debug.Log("16-9");
        }
    
    }

}
