/*
 * Drives the SmartFox manager model from Unity's frame loop. It runs the ProcessEvents command
 * every frame and the QuitApplication command when the application quits.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Util;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Requests;
using Sfs2X.Exceptions;

public class SFSManagerView : SFSManagerViewViewBase {
	
	public UnityEngine.Vector2 CanvasSize;
	
	string user_id;
	string user_name;
	string mail;
	Dictionary<string, string> friends;
	
	
	public override void Start()
	{
        base.Start();
	}
	
	public void Update()
	{
		// Runs once per rendered frame, so queued events are handled at the frame rate.
		ExecuteProcessEvents();
		
			
		
	}
	
	void OnApplicationQuit() {
		Debug.Log("Quit Application");
		// Logs first, then runs the quit command while the application is shutting down.
		ExecuteQuitApplication();
	}
}
