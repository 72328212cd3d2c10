/*
 * Keeps the chat history and builds the visible chat text from it. Every message is stored with
 * its kind, game, info or human, and appended to Tchat.text at once only if the matching show flag
 * is on; rebuildText rebuilds the text from the full history when the flags change. Public
 * messages arrive from the shared SmartFox client through OnPublicMessage, registered by
 * InitializeTchat and removed by Finish.
 */
using UnityEngine;
using Invert.StateMachine;
using Invert.Core;
using Invert.uBehaviours;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using Sfs2X.Entities.Variables;
using Sfs2X.Requests;


public class TchatController : TchatControllerBase
{

	// List containing all the chatMessages from server
	List<Message> _allMessages;

	public enum MessageType {Game, Info, Human}

	public struct Message
	{
		public MessageType type;
		public string text;
	}

	public override void InitializeTchat (TchatViewModel tchat)
	{
		SFSManagerController.smartFox.AddEventListener(SFSEvent.PUBLIC_MESSAGE, OnPublicMessage);
		_allMessages = new List<Message>();


	}

	public void Finish ()
	{
		SFSManagerController.smartFox.RemoveEventListener(SFSEvent.PUBLIC_MESSAGE, OnPublicMessage);
	}

	public override void addGameMessage (string arg)
	{
		base.addGameMessage (arg);
		Message m = new Message();
		m.type = MessageType.Game;
		m.text = arg;
		_allMessages.Add(m);
		if (Tchat.showGame)
		{
			// No separator is added here; callers supply their own line break, as OnPublicMessage
			// does.
			Tchat.text += arg;
		}
	}
	
	public override void addInfoMessage (string arg)
	{
		base.addInfoMessage (arg);
		Message m = new Message();
		m.type = MessageType.Info;
		m.text = arg;
		_allMessages.Add(m);
		if (Tchat.showInfo)
		{
			Tchat.text += arg;
		}
	}

	public override void addHumanMessage (string arg)
	{
		base.addHumanMessage (arg);
	    Message m = new Message();
		m.type = MessageType.Human;
		m.text = arg;
		_allMessages.Add(m);
		if (Tchat.showTchat)
		{
			Tchat.text += arg;
		}
	}

	public override void rebuildText ()
	{
		base.rebuildText ();
		string newChatText = string.Empty;
		Tchat.text = string.Empty;
		// Example: history Game "a", Human "b", Info "c", with showGame off and showTchat and
		// showInfo on, yields "bc" in arrival order.
		for(int i = 0; i < _allMessages.Count;i ++){
						
			if(_allMessages[i].type == MessageType.Game && Tchat.showGame){
				newChatText += _allMessages[i].text;
			}
			if(_allMessages[i].type == MessageType.Info && Tchat.showInfo){
				newChatText += _allMessages[i].text;
			}
			if(_allMessages[i].type == MessageType.Human && Tchat.showTchat){
				newChatText += _allMessages[i].text;
			}
		}
		Tchat.text = newChatText;
		
	}
	
	private void OnPublicMessage(BaseEvent evt)
	{
		string message = (string)evt.Params["message"];
		User sender = (User)evt.Params["sender"];
		
		// Show message
		if(_allMessages.Count != 0){
			// The line break is added only when earlier messages of any kind exist, so the first
			// line has none.
			addHumanMessage("\n[b82b91]" + sender.Name + ": [000000]"+ message);
		}else{
			addHumanMessage("[b82b91]" + sender.Name + ": [000000]"+ message);
		}
	}

	public override void submitMessage (string arg)
	{
		base.submitMessage (arg);
		Debug.Log("submitMessage = "+arg);
		// Sent to the last joined room; it comes back through PUBLIC_MESSAGE like any other public
		// message.
		SFSManagerController.smartFox.Send(new PublicMessageRequest(arg,null, SFSManagerController.smartFox.LastJoinedRoom));
	}


}
