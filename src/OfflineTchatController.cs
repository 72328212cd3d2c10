using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using UnityEngine.UI;

// A Controller contains ViewModel commands and methods much like 
// traditional controller classes, however these operate on a view-model
// instead of directly with the view itself.
//
//
// IMPORTANT!
// - This artifact was generated, control of the OverWrite property belongs to the user
// - Changes made to this file WILL not be overwritten unless OverWrite is enabled
public class OfflineTchatController : OfflineTchatControllerBase
{
	// Stores all our messages in an array, along with corresponding color definition.
	private List<Message> _allMessages;
	
	// Called When Initializing a View for the first time
	public override void InitializeOfflineTchat(OfflineTchatViewModel offlineTchat)
	{
		_allMessages = new List<Message>();
	}

	// Implement commands that are bound to view model actions here
	//
	// If you make changes to the view model, they will be overwritten
	// the next time you generate the code.
	public override void AddMessage(string arg)
	{
		base.AddMessage(arg);

		Message newMessage = new Message();
		newMessage.type = MessageType.Game;
		newMessage.text = arg;
		// Store this new message into the all messages queue...
		_allMessages.Add(newMessage);
		// And finaly display it in the tchat.
		if (OfflineTchat.showMessages)
			OfflineTchat.text += arg;
	}

	// Store our message information into a structure
	public struct Message
	{
		public MessageType type;
		public string text;
	}
	
	// Usefull for writing our message color buffer message
	public enum MessageType
	{
		Game,
		Info,
		Human
	}
}
