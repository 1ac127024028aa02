/*
 * Picks a weapon-select role at start: server when load_connected_type returns 0, client
 * otherwise, unless load_OnePlay returns 0.
 */
using UnityEngine;

public class SW_Select_Server : MonoBehaviour {

	GameData game_data;
	public GameObject base_object;
	public NetworkView view;

	public SW_Select_Server(){
	}

	// Use this for initialization
	void Start () {
		game_data = gameObject.AddComponent<GameData> ();
		if (game_data.load_OnePlay () == 0) {
			// Destroying the object means no select component gets added.
			Destroy (gameObject);
		} else {
			if(game_data.load_connected_type() == 0) {
				Server_Weapon_Select server_select = gameObject.AddComponent<Server_Weapon_Select>();
				// The network view serializes its observed component, so it must point at the one
				// just added.
				view.observed = server_select;
				base_object.SendMessage("setServer");
			} else {
				Client_Weapon_Select client_select = gameObject.AddComponent<Client_Weapon_Select>();
				view.observed = client_select;
				base_object.SendMessage("setClient");
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
