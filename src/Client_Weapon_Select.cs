/*
 * Client side of weapon selection. It calls connectServer every frame, sends its own pick to the
 * server as one packed int, and fills weapon_number with the other players' picks that the server
 * broadcasts. pick_sent allows one pick at a time until disableWeapon withdraws it.
 * next_scene_flag turns true when the server calls enableScene.
 */
using UnityEngine;

public class Client_Weapon_Select : NetWorkClientBase
{
	private GameData game_data;
	
	public bool next_scene_flag = false;
	
	int send_type;
	int player_number;
	int my_number;
	bool pick_sent = false;
	int[] weapon_number = new int[ 4 ];
	
	void Start()
	{
		Network.sendRate = 30;
		
		game_data = gameObject.GetComponent< GameData >();
		
		ip = game_data.load_ip();
	}
	
	void Update()
	{
		connectServer();
	}
	
	public bool enbleNextScene()
	{
		return next_scene_flag;
	}
	
	/// <summary>
	/// Packs player and weapon as number * 10 + type, so player 2 with type 3 sends 23. The packing
	/// only round-trips while type stays within 0..9.
	/// </summary>
	public void sendPlayerNumber( int argNumber , int argType )
	{
		if( pick_sent == false )
		{
			my_number = argNumber * 10;
			
			send_type = argType;
			
			send_type += argNumber * 10;
			
			networkView.RPC( "setType" , RPCMode.Server , send_type );
			
			pick_sent = true;
		}
	}
	
	public void disableWeapon()
	{
		if( pick_sent == true )
		{
			networkView.RPC( "sendDisableType" , RPCMode.Server , my_number );
			pick_sent = false;
		}
	}
	
	/// <summary>
	/// Stores the caller's array reference itself, so setOtherPlayer writes straight into the
	/// caller's array.
	/// </summary>
	public void setWeapon( ref int[] argWeapon )
	{
		weapon_number = argWeapon;
	}
	
	/// <summary>
	/// Resends the stored pick when the server's setPlayerNumber asks for it.
	/// </summary>
	[RPC]
	void sendPlayType()
	{
		networkView.RPC( "setType" , RPCMode.Server , send_type );
	}
	
	[RPC]
	void enableScene()
	{
		// Only the first enableScene reports back, so the server's now_member counts this client
		// once.
		if( next_scene_flag == false )
		{
			networkView.RPC( "sendEnableChange" , RPCMode.Server );
		}
		
		next_scene_flag = true;
	}
	
	[RPC]
	void setOtherPlayer( int argOtherNumber )
	{
		// Unpacks 23 into slot 2 = 3. Player indexes outside the array are dropped.
		player_number = argOtherNumber / 10;
		
		if( player_number < 0 || player_number >= weapon_number.Length )
		{
			return;
		}
		
		weapon_number[ player_number ] = argOtherNumber - player_number * 10;
	}
	
	////////////////////RPC/////////////////////
	
	[RPC]
	void setPlayerNumber( int argInt )
	{
	}
	
	/// <summary>
	/// These methods have empty bodies on this side. Server_Weapon_Select holds the handlers that
	/// act on setType, sendEnableChange and sendDisableType.
	/// </summary>
	[RPC]
	void setType( int argType )
	{
	}
	
	[RPC]
	void enabledConnect()
	{
	}
	
	[RPC]
	void sendEnableChange()
	{
	}
	
	
	[RPC]
	void sendDisableType( int number )
	{
	}
}
