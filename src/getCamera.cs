/*
 * Builds a webcam backdrop on demand. setCamera instantiates the cube prefab 138 units ahead of
 * this object and parents it, streams a webcam into its material when a device exists, and aims
 * the tagged light at it. stopCamera halts the stream if one was started.
 */
using UnityEngine;

public class getCamera : MonoBehaviour {

    WebCamTexture webcamTexture;
    private bool set_falg;
    private GameObject camera_cube_pre;

    // Use this for initialization
    void Start () {
	
	}

    public void setCamera(){
        camera_cube_pre = Resources.Load("PreFab/Player/Cameara_Cube") as GameObject;

        GameObject camera_cube = (GameObject)Instantiate(camera_cube_pre, gameObject.transform.position, gameObject.transform.rotation);
        camera_cube.transform.Translate(new Vector3(0, 0, 138));
        camera_cube.transform.parent = gameObject.transform;
        camera_cube.transform.localEulerAngles = new Vector3(0,0,0);
        // Requests 480x270 at 30 fps; unlike Slide_Script, the cube keeps its prefab scale.
        if (WebCamTexture.devices.Length > 0){
            webcamTexture = new WebCamTexture(480, 270, 30);
            camera_cube.renderer.material.mainTexture = webcamTexture;
            webcamTexture.Play();
        }
        else{
            Debug.Log("notCamera");
        }

        // Requires an object tagged Light; it is parented so it follows this object.
        GameObject light = GameObject.FindWithTag("Light");
        light.transform.rotation = gameObject.transform.rotation;
        light.transform.position = gameObject.transform.position;
        light.transform.Translate(new Vector3(0, 30, -30));
        light.transform.LookAt(camera_cube.transform.position);
        light.transform.parent = transform;
    }
    // Update is called once per frame
    void Update () {
    }


    //カメラ停止
    void stopCamera() {
        if (webcamTexture != null) {
            webcamTexture.Stop();
        }
    }
}
