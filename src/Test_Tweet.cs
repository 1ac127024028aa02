using UnityEngine;

public class Test_Tweet : MonoBehaviour{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if ( Input.GetKeyDown(KeyCode.Z)){
            Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(""));
        }
    }
}
