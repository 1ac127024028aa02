/*
 * Server side of weapon selection. It stores each player's pick in weapon_number, with slot 0 set
 * by setServerWeapon. It counts picks in weapon_member and reported clients in now_member, and
 * rebroadcasts all four slots whenever update is called. nead_member comes from GameData.
 * enableWeaponSet and enableSend compare the counters against it, and sendChange tells clients to
 * enable their next scene.
 */
using UnityEngine;

public class Server_Weapon_Select : NetWorkServerBase
{
	private int	now_member		= 0;
	
	private int	weapon_member	= 0;
	private int nead_member		= 0;
	
	private GameData	game_data;
	
	int		sendOtherWeaponnumber;
	int		player_number;
	
	public int[] weapon_number = new int[ 4 ];
	
	void Start()
	{
		setServer();
		
		game_data = gameObject.AddComponent< GameData >();
		
		nead_member = game_data.load_MemberCount();
	}
	
	void Update()
	{
		
	}
	
	public void update()
	{
		// Sends each slot packed as i * 10 + weapon, so slot 3 holding 2 goes out as 32, which the
		// client's setOtherPlayer unpacks.
		for ( int i = 0; i < 4; i++ )
		{
			sendOtherWeaponnumber = i * 10 + weapon_number[ i ];
			
			networkView.RPC( "setOtherPlayer" , RPCMode.Others , sendOtherWeaponnumber );
		}
	}
	
	public bool enableWeaponSet()
	{
		// Requires exactly nead_member + 1 picks. setServerWeapon changes the count as well as
		// client picks do.
		if( weapon_member == nead_member + 1 )
		{
			return true;
		}
		
		return false;
	}
	
	public bool enableSend()
	{
		if( now_member == nead_member )
		{
			return true;
		}
		
		return false;
	}
	
	public void sendChange()
	{
		networkView.RPC( "enableScene" , RPCMode.Others );
	}
	
	public void OnPlayerDisconnected( NetworkPlayer pl )
	{
		// Any disconnect resets the ready count to zero, so enableSend stays false until
		// now_member climbs back to nead_member.
		now_member = 0;
		Network.RemoveRPCs( pl );
		Network.DestroyPlayerObjects( pl );
	}
	
	public void setWeapon( ref int[] argWeapon )
	{
		// Points the caller's variable at this array, so later writes are seen through both.
		argWeapon = weapon_number;
	}
	
	public void setServerWeapon( int type )
	{
		// Type 0 withdraws the server's pick and any other type adds one.
		if( type == 0 )
		{
			weapon_member--;
		}
		else
		{
			weapon_member++;
		}
		
		weapon_number[ 0 ] = type;
	}
	
	[RPC]
	void setType( int type )
	{
		// Unpacks 23 as player 2, weapon 3.
		int player_num	= type / 10;
		int weap_num	= type - player_num * 10;
		
		if( player_num < 0 || player_num >= weapon_number.Length )
		{
			return;
		}
		
		weapon_number[ player_num ] = weap_num;
		
		weapon_member++;
	}
	
	[RPC]
	void sendDisableType( int number)
	{
		int player_num	= number / 10;
		
		// Only the player part of number is used, and that slot is reset to 0.
		if( player_num < 0 || player_num >= weapon_number.Length )
		{
			return;
		}
		
		weapon_number[ player_num ] = 0;
		
		weapon_member--;
	}
	
	[RPC]
	void setPlayerNumber( int number)
	{
		// number is 1-based, so 1 targets Network.connections[0], which sendPlayType asks to
		// resend its pick.
		player_number = number - 1;
		
		NetworkPlayer[] all_play = Network.connections;
		
		if( player_number < 0 || player_number >= all_play.Length )
		{
			return;
		}
		
		networkView.RPC( "sendPlayType" , all_play[ player_number ] );
	}
	
	[RPC]
	void sendEnableChange()
	{
		now_member++;
	}
	
	////////////////////////////////////////////////
	////////////////////RPC/////////////////////
	
	[RPC]
	void enableScene()
	{
	}
	
	[RPC]
	void sendPlayType()
	{
	}
	
	[RPC]
	void setOtherPlayer( int argNumber )
	{
	}
}
