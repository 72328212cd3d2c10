using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;
using System.Collections;

// A Controller contains ViewModel commands and methods much like 
// traditional controller classes, however these operate on a view-model
// instead of directly with the view itself.
//
//
// IMPORTANT!
// - This artifact was generated, control of the OverWrite property belongs to the user
// - Changes made to this file WILL not be overwritten unless OverWrite is enabled
public class PlayerController : PlayerControllerBase
{
	private PlayerViewModel _vm;
	private string _host = "http://game.example/services/";
	
	
	// Called When Initializing a View for the first time
	public override void InitializePlayer(PlayerViewModel player)
	{
		_vm = player;

		player.playerID = -1;
		player.isPlaying = false;
	}

	// Implement commands that are bound to view model actions here
	//
	// If you make changes to the view model, they will be overwritten
	// the next time you generate the code.
	public override void UpdateRank(PlayerViewModel player)
	{
		base.UpdateRank(player);
		
		GetPlayerRank(player);
	}

	public void GetPlayerRank(PlayerViewModel player)
	{
		_vm = player;
	}

	public override void PlayCard(PlayerViewModel player, CardViewModel arg)
	{
		base.PlayCard(player, arg);
		Debug.Log ("------ PlayCard");
		Debug.Log ("------ player.isPlaying = " + player.isPlaying);
		if (player.isPlaying)
			return;

		// We are playing so disable button right away
		player.isPlaying = true;
		SFSObject data = new SFSObject();
		data.PutInt("family", arg.family - 1);
		data.PutInt("value", arg.value - 1);
		
		SFSManagerController.smartFox.Send (new ExtensionRequest("playCard", data, SFSManagerController.smartFox.LastJoinedRoom));
	}


	private IEnumerator WaitForRequestRank(WWW www)
	{
		yield return www;

		// check for errors
		if (www.error == null)
		{
			Debug.Log("WWW Ok!: " + www.text);
			JSONNode node = JSON.Parse(www.text);
			Debug.Log("WWW node[0] = " + node[0]["rank"].Value);
			_vm.rank = node[0]["rank"].Value;
		} else {
			Debug.Log("WWW Error: "+ www.error);
		}  
	}
}
