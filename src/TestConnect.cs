/*
 * Connects a client to a fixed port with legacy Unity networking through one on-screen button.
 * Pressing it plays a sound and calls Network.Connect at most once per second; if the first
 * attempt has not connected after that second, Update swaps the button image. When a connection or
 * a server start succeeds, CreatePlayer marks connected and network-instantiates the prefab. After
 * that, OnGUI shows the connected image and Update messages the GUI object every frame.
 */
using UnityEngine;

public class TestConnect : MonoBehaviour
{
    public bool connected;
	
    public string ip = "";
    private string port = "4211";
    /// <summary>
    /// Earliest time a new attempt is allowed; each attempt sets it one second ahead, e.g. a press
    /// at 5.0 s lets the next press count only after 6.0 s.
    /// </summary>
    private float connected_one_time = 0.0f;
    private float connected_one_add_time = 1.0f;
    private Texture2D disconnected_img;
    private Texture2D connected_img;

    public GameObject prefub;
    private GUIStyle connect_style = new GUIStyle();
    private bool first_check = false;
    private bool gui_change = false;
	void Start () {
        Network.sendRate = 30;
        connected_img = Resources.Load("Texture/GUI/Ip/IP_window_connecting_button") as Texture2D;
        disconnected_img = Resources.Load("Texture/GUI/Ip/IP_window_reconnect_button") as Texture2D;
        connect_style.normal.background = Resources.Load("Texture/GUI/Ip/IP_window_connect_button") as Texture2D;
	}
	
	// Update is called once per frame
	void Update () {
	    if(!connected){
            // The retry image appears only after one attempt has been made and its second has
            // passed without success; nothing here sets gui_change back to false.
            if(first_check == true && Time.time > connected_one_time){
                gui_change = true;
                connect_style.normal.background = disconnected_img;
            }

        }
        else{
            // Requires an object named GUI; the message is sent every frame while connected.
            GameObject.Find("GUI").SendMessage("setNextScene");
        }
    }

    void CreatePlayer()
    {
        connected = true;
        // Spawns at the origin in network group 1.
        Network.Instantiate(prefub, new Vector3(0,0,0), transform.rotation, 1);
    }

    public void OnGUI()
    {
        if (!connected){
            if (gui_change == false)
            {
                if(GUI.Button(new Rect(7f * Screen.width / 100f, 68f * Screen.height / 100f, 57f * Screen.width / 100f, 25f * Screen.height / 100f), "", connect_style))
                {
                    GameObject obj = GameObject.FindWithTag("selectAudioSE");
                    if (obj != null)
                    {
                        obj.SendMessage("sePlay");
                    }
                    if (Time.time > connected_one_time)
                    {
                        connected_one_time = Time.time + connected_one_add_time;
                        first_check = true;
                        // port is parsed from its string on each attempt.
                        Network.Connect(ip, int.Parse(port));
                        //Connect to the server

                    }
                }
            }
            else {
                if (GUI.Button(new Rect(7f * Screen.width / 100f, 68f * Screen.height / 100f, 57f * Screen.width / 100f, 25f * Screen.height / 100f), "", connect_style))
                {

                    GameObject obj = GameObject.FindWithTag("selectAudioSE");
                    if (obj != null)
                    {
                        obj.SendMessage("sePlay");
                    }
                    if (Time.time > connected_one_time)
                    {
                        connected_one_time = Time.time + connected_one_add_time;
                        Network.Connect(ip, int.Parse(port));
                        //Connect to the server
                    }
                }
            }
        }
        else{
            GUI.DrawTexture(new Rect(7f * Screen.width / 100f, 68f * Screen.height / 100f, 57f * Screen.width / 100f, 25f * Screen.height / 100f), connected_img);
        }
    }

    void OnDisconnectedFromServer(NetworkDisconnection pl)
    {
        connected = false;
    }

    /// <summary>
    /// Removes every object the leaving player network-instantiated.
    /// </summary>
    public void OnPlayerDisconnected(NetworkPlayer pl){
	    Network.DestroyPlayerObjects(pl);
	}

	public void OnConnectedToServer()
	{
		CreatePlayer();
	}

	public  void OnServerInitialized()
	{
		CreatePlayer();
	}
    void setIP(string argIP)
    {
        ip = argIP;
    }
}
