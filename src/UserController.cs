/*
 * Fetches the user's rank from an HTTP service and writes it into the user view model.
 * InitializeUser must run first, since it stores the view model and the host used to build the
 * URL.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections;
using Invert.StateMachine;
using Invert.Core;
using Invert.uBehaviours;
using System.Collections.Generic;
using Invert.Data;

public class UserController : UserControllerBase
{

	UserViewModel _vm;

	// serveur
	private string _host = string.Empty;


	public override void InitializeUser (UserViewModel user)
	{
		_vm = user;
		_host = SFSManagerController.HOST;
	}

	public override void UpdateRank ()
	{
		base.UpdateRank ();
		GetPlayerRank();
	}

	public void GetPlayerRank(){

		string url = _host+"get-player-rank.php?username="+WWW.EscapeURL(_vm.username);
		WWW www = new WWW(url);
		StartCoroutine(WaitForRequestRank(www));
		
		Debug.Log("WWW url = "+url);
	}
	
	IEnumerator WaitForRequestRank(WWW www){

		yield return www;
		// check for errors
		if (www.error == null)
		{
			Debug.Log("WWW Ok!: " + www.text);
			var node = JSON.Parse(www.text);
			Debug.Log("WWW node[0] = "+node[0]["rank"].Value);
			// Takes the rank field of the first JSON element; on a request error the rank is left
			// as it was.
			_vm.rank = node[0]["rank"].Value;
		}
		else
		{
			Debug.Log("WWW Error: "+ www.error);
		}    
	}

}
