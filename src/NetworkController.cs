/*
 * Keeps one game session connected and gives the local player its object. Until connected, Update
 * retries once per second, either as host (connected_type 0, Network.InitializeServer on port
 * 4221) or as a client to ip. After connected_add_time seconds without a connection it loads
 * backStage, unless first_connect is set. Once OnConnectedToServer or OnServerInitialized marks
 * the session connected, one Network.Instantiate spawns the prefab chosen in Start and names it by
 * player number. titleSend and clearSend set status, and Update keeps calling the matching scene
 * method while that status holds.
 */
using UnityEngine;

public class NetworkController : MonoBehaviour
{
	private GameObject	prefub;
	public 	string		ip			= "10.0.1.88";
	private string		port		= "4221";
	
	private bool		connected		= false;
	
	private int			connected_type	= 0;
	
	/// <summary>
	/// Deadline for connecting. Start and every disconnect set it connected_add_time (10 s) ahead.
	/// </summary>
	private float		connected_time;
	/// <summary>
	/// Earliest time of the next connection attempt, so attempts run at most once a second.
	/// </summary>
	private float		connected_one_time;
	private float		connected_add_time = 10;
	private string		backStage = "disconnected";
	
	
	/// <summary>
	/// Set once the player object is spawned. Nothing here clears it, so Update spawns one object.
	/// </summary>
	private bool		rename_enable;
	
	private GameData	game_data;
	/// <summary>
	/// Set by titleSend or clearSend. It blocks the fall back to backStage and makes later sends
	/// skip their scene change.
	/// </summary>
	private bool		first_connect;
	
	private GameObject	player_camera;
	
	public int status;
	
	public AI_Base		enemyAI;
	
	void CreatePlayer()
	{
		connected = true;
	}
	
	/// <summary>
	/// Marks the session lost and restarts the deadline, so Update retries and may later load
	/// backStage.
	/// </summary>
	void OnDisconnectedFromServer( NetworkDisconnection pl )
	{
		connected		 = false;
		connected_time	 = Time.time + connected_add_time;
	}
	
	public void OnPlayerDisconnected( NetworkPlayer pl )
	{
		Network.DestroyPlayerObjects( pl );
	}
	
	public void OnConnectedToServer()
	{
		CreatePlayer();
	}
	
	public void OnServerInitialized()
	{
		CreatePlayer();
	}
	
	public void OnGUI()
	{	
	}
	
	void Start () 
	{
		Network.sendRate = 24;
		
		game_data				= GameObject.FindWithTag( "GameData" ).GetComponent< GameData >();
		
		// load_type 0 selects the gunner prefab and any other value the blader.
		if( game_data.load_type() == 0 )
		{
			prefub 	= Resources.Load( "PreFab/Player/gunner_player" ) as GameObject;			
		}
		else
		{
			prefub 	= Resources.Load( "PreFab/Player/blader_player" ) as GameObject;						
		}
		
		connected_time			= Time.time + connected_add_time;
		
		connected_type			= game_data.connected_type;
		ip						= game_data.ip;
	}
	
	void Update()
	{
		if( status == (int)STATUS.STATUS_CLEAR )
		{
			ClearScene();
		}
		else if( status == (int)STATUS.STATUS_TITLE )
		{
			TitleScene();
		}
		
		if( !connected )
		{
			// Loads backStage once the deadline passes, unless a title or clear send has already
			// happened.
			if( Time.time > connected_time && first_connect == false )
			{
				Application.LoadLevel( backStage );
			}
			
			if( Time.time > connected_one_time )
			{
				if( connected_type == 0 )
				{
					Network.InitializeServer( 10 , int.Parse( port ) , false );
				}
				else
				{
					Network.Connect( ip , int.Parse( port ) );
				}
				
				connected_one_time	= Time.time + 1;	
			}
		}
		else if( rename_enable == false )
		{
			// Network.Instantiate with group 1 creates the object across the network. It also
			// becomes player_camera, which the scene methods below message.
			GameObject spawned_player = ( GameObject )Network.Instantiate( prefub , new Vector3( 0 , 0 , 0 ) , transform.rotation , 1 );
			int player_number = 0;
			
			if( enemyAI != null )
			{
				enemyAI.enabled = true;
			}
			
			player_number = game_data.load_Player_number();
			
			player_camera = spawned_player;
			
			// Player numbers 0, 1 and 2 map to names A, B, C and entry numbers 1, 2, 3. Any other
			// value gives D and 4.
			if( player_number == 0 )
			{
				spawned_player.name = "A";
				spawned_player.SendMessage( "setEntryNumber" , 1 );
			}
			else if( player_number == 1 )
			{
				spawned_player.name = "B";
				spawned_player.SendMessage( "setEntryNumber" , 2 );
			}
			else if( player_number == 2 )
			{
				spawned_player.name = "C";
				spawned_player.SendMessage( "setEntryNumber" , 3 );
			}
			else
			{
				spawned_player.name = "D";
				spawned_player.SendMessage( "setEntryNumber" , 4 );
			}
			
			rename_enable	= true;
		}
	}
	
	void titleSend()
	{
		status = (int)STATUS.STATUS_TITLE;
		
		// Only the first send acts. In one-player mode (load_OnePlay 0) the scene changes here;
		// otherwise getTitleClient is sent to the other peers. Either way, status is already set,
		// so Update calls TitleScene on later frames.
		if( first_connect == false )
		{
			if( game_data.load_OnePlay() == 0 )
			{
				TitleScene();
			}
			else
			{
				networkView.RPC( "getTitleClient" , RPCMode.Others );
			}
		}
		
		first_connect	= true;
	}
	
	void clearSend()
	{
		status = (int)STATUS.STATUS_CLEAR;
		
		// Same rule as titleSend, for the clear scene.
		if( first_connect == false )
		{
			if( game_data.load_OnePlay() == 0 )
			{
				ClearScene();
			}
			else
			{
				networkView.RPC( "getClearClient" , RPCMode.Others );
			}
		}
		first_connect	= true;
	}
	
	public void TitleScene()
	{
		// player_camera is only set after spawning, so this needs the player object to exist.
		player_camera.SendMessage( "stopCamera" );
		
		Application.LoadLevel( "TitleScene" );
		Network.Disconnect();
	}
	
	public void ClearScene()
	{
		player_camera.SendMessage( "stopCamera" );
		
		Application.LoadLevel( "Clear" );
		Network.Disconnect();
	}
	
	[RPC]
	void getClearClient()
	{
		ClearScene();
	}
	
	[RPC]
	void getTitleClient()
	{
		TitleScene();
	}
}
