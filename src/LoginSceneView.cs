/*
 * Adds SmartFox startup behaviour and player-count routing for offline play to the login scene.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Util;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public class LoginSceneView : LoginSceneViewViewBase {
	
	public override ViewBase CreatescreensView(MenuScreenViewModel value) { return base.CreatescreensView(value); }
		
	public override void Start()
	{
		base.Start();
		if(SFSManagerController.smartFox != null)
		{
			// Only runs when a SmartFox client exists. It sends a LoginRequest with an empty user
			// name and password and "SignUp" as the zone argument.
			SFSManagerController.smartFox.Send(new LoginRequest("", "", "SignUp"));
		}
	}
	
	public override void ExecutePlayOffline()
	{
		base.ExecutePlayOffline();
		// Each check calls at most one variant; for example, NB_PLAYERS of 3 runs only
		// ExecutePlayOffline3P. A count other than 2, 3 or 4 runs only the base command.
		if (RondaOfflineGameManagerController.NB_PLAYERS == 2) {ExecutePlayOffline2P();}
		if (RondaOfflineGameManagerController.NB_PLAYERS == 3) {ExecutePlayOffline3P();}
		if (RondaOfflineGameManagerController.NB_PLAYERS == 4) {ExecutePlayOffline4P();}
	}

}
