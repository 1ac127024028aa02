/*
 * Keeps the session settings in PlayerPrefs: Awake copies each stored value into the public
 * fields, and the save methods each write a single key. Because Awake runs before any Start, other
 * scripts can read the fields in their Start. A save changes only PlayerPrefs, so the fields
 * reflect it only after a later Awake.
 */
using UnityEngine;

public class GameData : MonoBehaviour {
	public int stage;
	public int type;
	public int connected_type;
	public string ip = string.Empty;
	public int player_number = 1;
	public int memberCount;
	public int one_play;


	// Use this for initialization
	void Awake () {

		stage = load_stage();
		type = load_type();
		connected_type = load_connected_type();
		ip = load_ip();
		one_play = load_OnePlay();
		// A missing int key reads as 0 and a missing string key as empty, so without a saved value
		// player_number loses its initializer of 1.
		player_number = load_Player_number();
		memberCount = load_MemberCount();
	
	}
	void Start () {
	
	}
	void Update () {
	
	}

	// save PlayerPrefs
	public void saveStage( int arg_stage )
	{
		PlayerPrefs.SetInt("stage",arg_stage);
	}

	public void saveType( int arg_type )
	{
		PlayerPrefs.SetInt("type",arg_type);
	}

	public void saveConnected( int arg_connected )
	{
		PlayerPrefs.SetInt("connected",arg_connected);
	}

	public void saveIP( string arg_ip )
	{
		PlayerPrefs.SetString("ip",arg_ip);
	}

	/// <summary>
	/// ip1 to ip4 are kept only in PlayerPrefs; Awake loads none of them, so callers read them
	/// through load_ip1 to load_ip4.
	/// </summary>
	public void saveIP1( string arg_ip )
	{
		PlayerPrefs.SetString("ip1",arg_ip);
	}
	public void saveIP2( string arg_ip )
	{
		PlayerPrefs.SetString("ip2",arg_ip);
	}

	public void saveIP3( string arg_ip )
	{
		PlayerPrefs.SetString("ip3",arg_ip);
	}
	public void saveIP4( string arg_ip )
	{
		PlayerPrefs.SetString("ip4",arg_ip);
	}

	public void saveMemberCount( int arg_member )
	{
		PlayerPrefs.SetInt("memberCount",arg_member);
	}

	public void saveOnePlay( int arg_member )
	{
		PlayerPrefs.SetInt("OnePlay",arg_member);
	}

	public void savePlayer_number( int arg_number )
	{
		PlayerPrefs.SetInt("Player_number",arg_number);
	}


	//load PlayerPrefs
	public int load_type()
	{
		return PlayerPrefs.GetInt("type");
	}

	public int load_stage()
	{
		return PlayerPrefs.GetInt("stage");
	}

	/// <summary>
	/// connected_type is stored under the key connected.
	/// </summary>
	public int load_connected_type()
	{
		return PlayerPrefs.GetInt("connected");
	}
	public string load_ip()
	{
		return PlayerPrefs.GetString("ip");
	}
	public string load_ip1()
	{
		return PlayerPrefs.GetString("ip1");
	}

	public string load_ip2()
	{
		return PlayerPrefs.GetString("ip2");
	}

	public string load_ip3()
	{
		return PlayerPrefs.GetString("ip3");
	}

	public string load_ip4()
	{
		return PlayerPrefs.GetString("ip4");
	}

	public int load_MemberCount( )
	{
		return PlayerPrefs.GetInt("memberCount");
	}

	public int load_OnePlay( )
	{
		return PlayerPrefs.GetInt("OnePlay");
	}

	public int load_Player_number( )
	{
		return PlayerPrefs.GetInt("Player_number");
	}

}
