/*
 * Manages the one SmartFoxServer client: it creates or reuses a connection, logs into a zone,
 * connects again when a connect fails or the connection drops, and sends room, room-creation and
 * Recover extension requests. The client lives in the static smartFox field, which TchatController
 * and other classes read directly, so InitializeSFSManager must run before they use it. Client
 * events reach the handlers here when ProcessEvents forwards to the client's own event dispatch.
 */
using UnityEngine;
using Invert.StateMachine;
using Invert.Core;
using Invert.uBehaviours;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Requests;
using System.Collections.Generic;
using Invert.Data;

public class SFSManagerController  : SFSManagerControllerBase
{

	private const string extensionId = "ronda2015Extension";
	private const string extensionClass = "sfs2x.extensions.games.ronda2015.Ronda2PlayersExtension";

	/// <summary>
	/// Static, so one client is shared with every class that sends through
	/// SFSManagerController.smartFox; it is null until InitializeSFSManager or reconnect assigns
	/// it.
	/// </summary>
	public static SmartFox smartFox;
	public bool debug = false;

	public string serverName = "203.0.113.10";
	public int serverPort = 9933;
	public string zone = "SignUp";


	public static string HOST = "http://games.example/mobile/services/";

	public override void InitializeSFSManager (SFSManagerViewModel sFSManager)
	{

		Application.runInBackground = true;
		
		// si smartFox est détruit alors qu'on revient au main menu
		// alors que la connection est set
		if (SmartFoxConnection.IsInitialized && smartFox != null)
		{
			// With a client already in place, a repeated call changes nothing: listeners, error
			// messages and the ProcessEvents command are all skipped.
			return;
		}
		
		// On web and editor, we need a security policy file prefetch
		if (Application.isWebPlayer || Application.isEditor)
		{
			// The timeout is 3000 milliseconds; a failed prefetch is only logged and setup
			// continues.
			if (!Security.PrefetchSocketPolicy(serverName, serverPort, 3000))
			{
				Debug.LogError("Security Exception. Policy file load failed!");
			}
		}

		// A shared connection exists but no local client: it is reused without connecting again,
		// and a login is sent only if no zone is joined yet.
		if(SmartFoxConnection.IsInitialized && smartFox == null)
		{
			// Initialize client
			smartFox = SmartFoxConnection.Connection;
			
			// Register event listeners
			smartFox.AddEventListener(SFSEvent.CONNECTION, OnConnection);
			smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
			smartFox.AddLogListener(Sfs2X.Logging.LogLevel.DEBUG, OnDebugMessage);
			
			// Login
			Debug.Log("smartFox.CurrentZone = "+(smartFox.CurrentZone == null));
			if(smartFox.CurrentZone == null)
				smartFox.Send(new LoginRequest(string.Empty, string.Empty, this.zone));
		}
		else
		{
			// Initialize client
			smartFox = new SmartFox(debug);
			
			// Register event listeners
			smartFox.AddEventListener(SFSEvent.CONNECTION, OnConnection);
			smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
			smartFox.AddLogListener(Sfs2X.Logging.LogLevel.DEBUG, OnDebugMessage);
			
			// Connect to SmartFoxServer 2X
			smartFox.Connect(serverName, serverPort);
		}

		// Replaces the client's text for error codes 2, 3, 12 and 21, code 12 from localization;
		// the client fills {0} when formatting.
		Sfs2X.Util.SFSErrorCodes.SetErrorMessage(2, "Le login {0} n'est pas reconnu.");
		Sfs2X.Util.SFSErrorCodes.SetErrorMessage(3, "Mauvais mot de passe pour l'utilisateur {0}.");
		Sfs2X.Util.SFSErrorCodes.SetErrorMessage(12, Localization.Get("SFSError12"));
		Sfs2X.Util.SFSErrorCodes.SetErrorMessage(21, "Mauvais mot de passe pour la table {0}.");

		ExecuteCommand (sFSManager.ProcessEvents);
	}

	public override void QuitApplication ()
	{
		base.QuitApplication ();
		// Listeners go first so OnConnectionLost cannot start a reconnect during Disconnect.
		smartFox.RemoveAllEventListeners ();
		smartFox.Disconnect ();
	}

	public void sendMail(List<string> mails){
	}

	public static void Recover(string username){
		ISFSObject outData = new SFSObject();
		outData.PutUtfString("username", username);
		smartFox.Send(new ExtensionRequest("$SignUp.Recover", outData));
	}
	
	public override void JoinGameRoom(string roomName)
	{
		base.JoinGameRoom(roomName);
		Debug.Log(smartFox);
		Debug.Log(smartFox.LastJoinedRoom + string.Empty);
		Debug.Log(roomName);

		if (smartFox.LastJoinedRoom!= null)
		{
			// Passing LastJoinedRoom.Id as the room to leave makes the join also leave the current
			// room; with no previous room a plain join is sent.
			smartFox.Send(new JoinRoomRequest(roomName, null, smartFox.LastJoinedRoom.Id));
		}
		else
		{
			smartFox.Send(new JoinRoomRequest(roomName));
		}
	}
	
	public void JoinPrivateRoom(string roomName, string password)
	{
		if (smartFox.LastJoinedRoom!= null)
		{
			smartFox.Send(new JoinRoomRequest(roomName, password, smartFox.LastJoinedRoom.Id));
		}
		else
			smartFox.Send(new JoinRoomRequest(roomName, password));
	}

	public void JoinRoom(string roomName)
	{
		Debug.Log(smartFox);
		Debug.Log(smartFox.LastJoinedRoom + string.Empty);
		Debug.Log(roomName);

		if (smartFox.LastJoinedRoom!= null)
		{
			smartFox.Send(new JoinRoomRequest(roomName, null, smartFox.LastJoinedRoom.Id));
		}
		else
		{
			smartFox.Send(new JoinRoomRequest(roomName));
		}
	}

	/// <summary>
	/// Removes itself from ROOM_JOIN_ERROR, so each registration handles one join failure at most.
	/// </summary>
	public void onCannotJoin(BaseEvent evt)
	{
		// Remove specific callbacks
		smartFox.RemoveEventListener(SFSEvent.ROOM_JOIN_ERROR, onCannotJoin);
	}
	
	public void CreateGameRoom(string gameName, int nbPlayers, bool isComplexe, int pointsToWin, string password)
	{	 
		RoomSettings _settings = new RoomSettings(gameName);
		_settings.GroupId = "games";
		_settings.IsGame = true;
		_settings.Events = new RoomEvents();
		_settings.Events.AllowUserCountChange = true;
		_settings.Events.AllowUserExit = true;
		_settings.Events.AllowUserEnter = true;
		// For example nbPlayers 4 gives a four-user room, and MaxSpectators 0 below allows no
		// spectators.
		_settings.MaxUsers = (short)nbPlayers;
		if (password != string.Empty) {
			_settings.Password = password;
		}
		_settings.MaxSpectators = 0;
		
		//PUT ROOM CREATOR
		SFSRoomVariable rmVar = new SFSRoomVariable("creator", smartFox.MySelf.Name);
		rmVar.IsPrivate = false;      //it's NOT a private variable, anyone can read it
		_settings.Variables.Add(rmVar);
    //END PUT ROOM CREATOR
		
		SFSRoomVariable cVar = new SFSRoomVariable("isComplexe", isComplexe);
		_settings.Variables.Add(cVar);
		
		SFSRoomVariable ptVar = new SFSRoomVariable("pointsToWin", pointsToWin);
		_settings.Variables.Add(ptVar);

		SFSRoomVariable gsVar = new SFSRoomVariable("gameStarted", false);
		_settings.Variables.Add(gsVar);
		
		_settings.Extension = new RoomExtension(extensionId, extensionClass); // AJOUT UN EXTENSION
		
		// The server is asked to join the creator into the new room, leaving LastJoinedRoom.
		smartFox.Send(new CreateRoomRequest(_settings, true, smartFox.LastJoinedRoom));
	}

	public void OnRoomAdded (BaseEvent evt)
	{
		this.LobbyManagerController.RoomListController.SetupRoomList ();
	}
	
	private void UnregisterSFSSceneCallbacks()
	{
		smartFox.RemoveAllEventListeners();
	}
	
	// =============================================================================
	// SmartFoxServer event listeners
	// =============================================================================
	
	public void OnConnection(BaseEvent evt)
	{
		bool success = (bool)evt.Params["success"];
		string error = (string)evt.Params["error"];
		Debug.Log("On Connection callback got: " + success + " (error : <" + error + ">)");

		if (success)
		{
			// Publishing the client lets a later InitializeSFSManager reuse it instead of opening
			// a new connection.
			SmartFoxConnection.Connection = smartFox;
			smartFox.Send(new LoginRequest(string.Empty , string.Empty, this.zone));
		}
		else
		{
			// reconnect registers OnConnection again, so each failed attempt starts another one.
			reconnect();
		}
	}

	public void reconnect(){

		// Every listener is dropped first, then both branches re-add the same three, so no handler
		// stays registered twice.
		smartFox.RemoveAllEventListeners();
		if (SmartFoxConnection.IsInitialized)
		{
			// Initialize client
			smartFox = SmartFoxConnection.Connection;
			
			// Register event listeners
			smartFox.AddEventListener(SFSEvent.CONNECTION, OnConnection);
			smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
			smartFox.AddLogListener(Sfs2X.Logging.LogLevel.DEBUG, OnDebugMessage);
			
			// Connect to SmartFoxServer 2X
			smartFox.Connect(this.serverName, this.serverPort);
		}
		else
		{
			// Initialize client
			smartFox = new SmartFox(debug);
			
			// Register event listeners
			smartFox.AddEventListener(SFSEvent.CONNECTION, OnConnection);
			smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
			smartFox.AddLogListener(Sfs2X.Logging.LogLevel.DEBUG, OnDebugMessage);
			
			// Connect to SmartFoxServer 2X
			smartFox.Connect(this.serverName, this.serverPort);
		}
		
	}

	public void OnConnectionLost(BaseEvent evt)
	{
		string reason = (string)evt.Params["error"];
		Debug.Log("OnConnectionLost !!!!  (error : <" + reason + ">)");
		this.UnregisterSFSSceneCallbacks();
		reconnect();
		this.LostConnection();

	}
	
	// Trace messages
	public void OnDebugMessage(BaseEvent evt)
	{
		string message = (string)evt.Params["message"];
		Debug.Log("[SFS DEBUG] " + message);
	}
	
	public override void ProcessEvents()
	{
		base.ProcessEvents ();
		// Forwards to the client so its queued events reach the handlers registered above.
		smartFox.ProcessEvents ();
	}


}
