/*
 * Runs the client side of a four-seat card game room over the SmartFoxServer client. It subscribes
 * to extension responses and user-exit events, sends the "ready", "startGame" and "distribute"
 * requests, and turns each server command into changes on the game view model's players, board,
 * turn and state. "readySelf" and StartGame both seat players so the local player sits in slot 0
 * and the others follow the server's order cyclically. Leaving a room is two steps: QuitRoom sends
 * the leave request, and teardown happens in RoomQuited only when the server reports the local
 * user's own exit.
 */
using UnityEngine;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using Sfs2X.Core;
using Invert.uBehaviours;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Collections.Generic;

public class Ronda4PGameManagerController : Ronda4PGameManagerControllerBase
{
	
	string extensionName = "rondaExtension";
	string gameStatus;
	/// <summary>
	/// Player ids and names in the order the server sends them, filled by StartGame.
	/// </summary>
	int player1Id, player2Id, player3Id, player4Id;
	string player1Name, player2Name, player3Name, player4Name;
	bool gameStarted;
	/// <summary>
	/// Set by "readySelf"; StartGame looks this id up in the server-ordered ids to find the local
	/// seat.
	/// </summary>
	int myPlayerID;
	/// <summary>
	/// Makes sure "ready" is sent at most once, whether from InitializeRonda4PGameManager or from
	/// the "joined" response.
	/// </summary>
	bool _isReady;
	
	public Ronda4PGameManagerController ()
	{

	}
	/// <summary>
	/// whoseTurn -1 means no turn yet. "ready" is sent here only if the last joined room is already
	/// a game room; otherwise the "joined" response sends it.
	/// </summary>
	public override void InitializeRonda4PGameManager (Ronda4PGameManagerViewModel ronda4PGameManager)
	{
		gameStarted = false;
		Ronda4PGameManager.state = GameState.Waiting;
		Ronda4PGameManager.whoseTurn = -1;
		
		SFSManagerController.smartFox.AddEventListener (SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		SFSManagerController.smartFox.RemoveEventListener (SFSEvent.USER_COUNT_CHANGE, OnUserCountChange);
		SFSManagerController.smartFox.AddEventListener (SFSEvent.USER_EXIT_ROOM, OnUserExitRoom);
		
		
		gameStatus = string.Empty;
		
		if (!_isReady && SFSManagerController.smartFox.LastJoinedRoom != null && SFSManagerController.smartFox.LastJoinedRoom.IsGame) {
			_isReady = true;
			SFSManagerController.smartFox.Send (new ExtensionRequest ("ready", new SFSObject (), SFSManagerController.smartFox.LastJoinedRoom));
		}
	}
		
	//===============================================================================
	
	
	void StartGame(int whoseTurn, int p1Id, int p2Id, int p3Id, int p4Id, string p1Name, string p2Name, string p3Name, string p4Name)
	{
		// Keeps the server-ordered players, then rotates them into the view slots so the local
		// player is slot 0.
		player1Id = p1Id;
		player2Id = p2Id;
		player3Id = p3Id;
		player4Id = p4Id;
		
		player1Name = p1Name;
		player2Name = p2Name;
		player3Name = p3Name;
		player4Name = p4Name;		
		
		List<int> playersId = new List<int>();
		playersId.Add(player1Id);
		playersId.Add(player2Id);
		playersId.Add(player3Id);
		playersId.Add(player4Id);
		
		List<string> playersName = new List<string>();
		playersName.Add(p1Name);
		playersName.Add(p2Name);
		playersName.Add(p3Name);
		playersName.Add(p4Name);
		
		// Needs at least four player view models, because ElementAt throws on a shorter
		// collection.
		PlayerViewModel p1 = Ronda4PGameManager.players.ElementAt(0);
		PlayerViewModel p2 = Ronda4PGameManager.players.ElementAt(1);
		PlayerViewModel p3 = Ronda4PGameManager.players.ElementAt(2);
		PlayerViewModel p4 = Ronda4PGameManager.players.ElementAt(3);
		
		p1.isConnected = true;
		p2.isConnected = true;
		p3.isConnected = true;
		p4.isConnected = true;
		
		p1.playerID = myPlayerID;
		// Worked example: with ids [10,20,30,40] and myPlayerID 30, mySelfIndex is 2, so slot 1
		// gets 40, slot 2 gets 10 ((2+2)%4 = 0) and slot 3 gets 20.
		int mySelfIndex = playersId.IndexOf(myPlayerID);
		p1.playerName = playersName[mySelfIndex];
		
		p2.playerID = playersId[(mySelfIndex + 1)%playersId.Count];
		p2.playerName = playersName[(mySelfIndex + 1)%playersId.Count];
		p3.playerID = playersId[(mySelfIndex + 2)%playersId.Count];
		p3.playerName = playersName[(mySelfIndex + 2)%playersId.Count];
		p4.playerID = playersId[(mySelfIndex + 3)%playersId.Count];
		p4.playerName = playersName[(mySelfIndex + 3)%playersId.Count];
		
		Debug.Log ("p.playerID" + p1.playerID);
		Debug.Log ("p2.playerID" + p2.playerID);
		
		Ronda4PGameManager.whoseTurn = whoseTurn;
		
		gameStarted = true;
	}
	
	public override void QuitRoom ()
	{
		// Teardown waits for the server to confirm the leave; OnUserExitRoom then calls
		// RoomQuited.
		Debug.Log ("QuitRoom!");
		this.TchatController.Finish ();
		SFSManagerController.smartFox.AddEventListener (SFSEvent.USER_EXIT_ROOM, OnUserExitRoom);
		SFSManagerController.smartFox.Send (new LeaveRoomRequest ());
		
		base.QuitRoom ();
	}

	public void OnUserExitRoom (BaseEvent evt)
	{

		Debug.Log ("OnUserExitRoom!");
		User user = (User)evt.Params ["user"];
		// This event fires for any user who leaves the room; only the local user's own exit leads
		// to teardown.
		if (user.Id != SFSManagerController.smartFox.MySelf.Id)
			return;

		SFSManagerController.smartFox.RemoveEventListener (SFSEvent.USER_EXIT_ROOM, OnUserExitRoom);

		RoomQuited ();
	}
		
	public override void RoomQuited ()
	{
		// Removes every handler on the shared client, including ones added elsewhere. The
		// connection-lost handler is added back so a disconnect is still handled after leaving.
		SFSManagerController.smartFox.RemoveAllEventListeners();
		SFSManagerController.smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, SFSManagerController.OnConnectionLost);
		Ronda4PGameManager.board.cards.Clear();
		Ronda4PGameManager.players.Clear();
		
		base.RoomQuited ();
	}
	
	//=============================================
	//============= Game Functions ================
	//=============================================
	public override void Distribute() {
		// Marks the game as playing, then asks the server to deal. It is also called from
		// "newTurn" when the current player's hand is empty.
		base.Distribute();
		Ronda4PGameManager.state = GameState.Playing;
		Debug.Log("Distribute!");
		SFSManagerController.smartFox.Send(new ExtensionRequest("distribute", new SFSObject(), SFSManagerController.smartFox.LastJoinedRoom));
	}
	
	void OnUserCountChange (BaseEvent evt)
	{
		Room cRoom = (Room)evt.Params ["room"];
	}
	
	/// <summary>
	/// Linear search that matches on value and family and returns the board index, or -1 if there
	/// is no match.
	/// </summary>
	int BoardHasCard(int value, int family) {
		BoardViewModel b = Ronda4PGameManager.board;
		for(int i = 0; i < b.cards.Count; ++i) {
			CardViewModel c = b.cards.ElementAt(i);
			if(c.value == value && c.family == family) return i;
		}
		return -1;
	}
	
	/// <summary>
	/// Matches by value and family, not by reference, because the board cards built from server
	/// data are new CardViewModel instances.
	/// </summary>
	void removeCardFrom(ICollection<CardViewModel> cards, CardViewModel c) {
		for(int i = 0; i < cards.Count; ++i) {
			CardViewModel c2 = cards.ElementAt(i);
			if(c2.value == c.value && c2.family == c.family) {
				cards.Remove(c2);			
			}
		}
	}
	
	void removeCardFrom(List<CardViewModel> cards, CardViewModel c) {
		for(int i = 0; i < cards.Count; ++i) {
			CardViewModel c2 = cards.ElementAt(i);
			if(c2.value == c.value && c2.family == c.family) {
				cards.Remove(c2);			
			}
		}
	}
	
	// Manage Extensions events
	public void OnExtensionResponse (BaseEvent evt)
	{
		// "params" carries the command's payload; each case reads its own keys from it.
		string cmd = (string)evt.Params ["cmd"];
		SFSObject dataObj = (SFSObject)evt.Params ["params"];
		int p = 0;
		int id, playerCurrentScore;
		string playerName;
		PlayerViewModel player = null;
		switch (cmd) {
			case "joined":
				if (!_isReady) {
					_isReady = true;
					SFSManagerController.smartFox.Send (new ExtensionRequest ("ready", new SFSObject (), SFSManagerController.smartFox.LastJoinedRoom));
				}
				break;
				
			case "canStart":
				Debug.Log("!! canStart !!");
				// Sends startGame only if the game is not already playing, then sets playing so a
				// repeated "canStart" does not send it again.
				if(Ronda4PGameManager.state != GameState.Playing) {
					SFSManagerController.smartFox.Send(new ExtensionRequest("startGame", new SFSObject(), SFSManagerController.smartFox.LastJoinedRoom));
				}
				Ronda4PGameManager.state = GameState.Playing;
	
			break;
			
			case "start":
				Ronda4PGameManager.state = GameState.Playing;
				// Keys: "t" is whose turn, "p1i".."p4i" are the ids and "p1n".."p4n" the names,
				// all in server order.
				StartGame(dataObj.GetInt("t"),dataObj.GetInt("p1i"),dataObj.GetInt("p2i"),dataObj.GetInt("p3i"),dataObj.GetInt("p4i"),dataObj.GetUtfString("p1n"),dataObj.GetUtfString("p2n"),dataObj.GetUtfString("p3n"),dataObj.GetUtfString("p4n"));
			break;
			
			case "updateCards":
				// Card keys start at "card1", so p counts from 1 and slot p-1 receives card p.
				p = 1;
				id = dataObj.GetInt("player");
				Debug.Log("id = " + id);
				for(int i = 0; i < 4; i++) {
					Debug.Log("Ronda4PGameManager.players.ElementAt(i).playerID = " + Ronda4PGameManager.players.ElementAt(i).playerID);
					if(Ronda4PGameManager.players.ElementAt(i).playerID == id) {
						player = Ronda4PGameManager.players.ElementAt(i);
					}
				}
				
				
				// All four hand slots are turned off first so that slots beyond the received count
				// stay hidden; with card1 to card3 present, slots 0 to 2 become active, slot 3
				// stays off, and totalCards is 3.
				for(int i = 0; i < 4; i++) {
					CardViewModel c = player.cards.ElementAt(i);
					c.isActive = false;
				}
				while(dataObj.ContainsKey("card" + p)){
					int[] card = dataObj.GetIntArray("card" + p);
					
					CardViewModel c = player.cards.ElementAt(p-1);
					// The server sends zero-based family and value; the view uses one-based
					// numbers.
					c.family = card[0] + 1;
					c.value = card[1] + 1;
					c.isActive = true;
					
					Debug.Log("Recieved card of family " + card[0] + " with the value " + card[1]);
					p++;
				}
				player.totalCards = p-1;
				
			break;
				
			case "playCard":
				break;
						
			case "updateBoard":
				p = 1;
				id = dataObj.GetInt("lastPlayer");
				for(int i = 0; i < 4; i++) {
					if(Ronda4PGameManager.players.ElementAt(i).playerID == id) {
						player = Ronda4PGameManager.players.ElementAt(i);
					}
				}
				
				// Posts the last played card to the chat only when lastPlayer matches a seated
				// player.
				if(player != null) {
					int[] lastCard = dataObj.GetIntArray("lastCard");
					int value = lastCard[1] + 1;
					// Worked example: lastCard[1] = 6 is shown as 7, while lastCard[1] = 7 becomes
					// 8 and is shown as 10.
					if(value >= 8) value+=2;
					TchatController tchatController = Ronda4PGameManager.tchat.Controller as TchatController;
					tchatController.addGameMessage("\n[f8ffaf]" + player.playerName + 
						" a joué " + 
						value + "(" + (lastCard[0] + 1) +
						")");
				}
				
				Debug.Log("updateBoard!");
				BoardViewModel b = Ronda4PGameManager.board;
				// The copy starts as the whole current board. An incoming card already on the
				// board is struck from the copy, and a new card is added to the board. Whatever is
				// left in the copy was not in the server's list and is removed from the board. For
				// board {A,B} and server {B,C}, the board becomes {B,C}.
				List<CardViewModel> cardsEffacées = new List<CardViewModel>();
				cardsEffacées = b.cards.ToList();
				Ronda4PGameManager.turnsLeft = dataObj.GetInt ("turnsLeft");
				while(dataObj.ContainsKey("card" + p)){
					int[] card = dataObj.GetIntArray("card" + p);
					CardViewModel c = new CardViewModel(new CardController());
					c.family = card[0] + 1;
					c.value = card[1] + 1;
					c.isActive = true;
					int index = BoardHasCard(c.value, c.family);
					if(index != -1) {
						removeCardFrom(cardsEffacées, c);
					} else {
						b.cards.Add(c);
					}
					
					p++;
				}
				for(int i = 0; i < cardsEffacées.Count; ++i) {
					removeCardFrom(b.cards, cardsEffacées[i]);
				}
				

				// After the first board update, an empty hand on "newTurn" triggers a new deal.
				Ronda4PGameManager.isFirstTurn = false;

				break;
			
			case "updateNbCards":
				id = dataObj.GetInt("player");
				int nCards = dataObj.GetInt("nbCards");
				for(int i = 0; i < 4; i++) {
					if(Ronda4PGameManager.players.ElementAt(i).playerID == id) {
						player = Ronda4PGameManager.players.ElementAt(i);
					}
				}
				
				// Also carries the server's ronda and tringa flags for that player.
				player.totalCards = nCards;
				player.hasRonda = dataObj.GetBool("hasRonda");
				player.hasTringa = dataObj.GetBool("hasTringa");
				break;
				
			case "updatePoints":
				id = dataObj.GetInt("player");
				playerCurrentScore = dataObj.GetInt("points");
				int cWin = dataObj.GetInt("cardsWin");
				for(int i = 0; i < 4; i++) {
					if(Ronda4PGameManager.players.ElementAt(i).playerID == id) {
						player = Ronda4PGameManager.players.ElementAt(i);
					}
				}
				// Overwrites the score and won-card count with the server's totals; it does not
				// add to them.
				player.points = playerCurrentScore;
				player.cardsWin = cWin;
				break;
				
			case "newTurn":
				// The turn value is a player id, compared against each seat's playerID.
				Ronda4PGameManager.whoseTurn = dataObj.GetInt("turn");
				for(int i = 0; i < 4; ++i) {
					Ronda4PGameManager.players.ElementAt(i).isPlaying = false;
					if(Ronda4PGameManager.players.ElementAt(i).playerID == Ronda4PGameManager.whoseTurn) {
						player = Ronda4PGameManager.players.ElementAt(i);
					}
				}
				
				// A new deal is requested only when it is not the round's first turn and the
				// player whose turn it is holds zero cards.
				if(!Ronda4PGameManager.isFirstTurn && player.totalCards == 0) {
					Distribute();
				}
				

				break;
			
			case "ready":
				id = dataObj.GetInt("id");
				playerName = dataObj.GetUtfString("playerName");
				for(int i = 0; i < 4; ++i) {
					// Takes the first seat that already has this id or is free (-1), so a known
					// player keeps its seat and a new one fills the first free seat.
					if(Ronda4PGameManager.players.ElementAt(i).playerID == id || Ronda4PGameManager.players.ElementAt(i).playerID == -1) {
						player = Ronda4PGameManager.players.ElementAt(i);
						break;
					}
				}
				player.playerName = playerName;
				player.playerID = id;
				break;
			
			case "readySelf":
				id = dataObj.GetInt("id");
				playerName = dataObj.GetUtfString("playerName");
				int[] ids = dataObj.GetIntArray("ids");
				string[] names = dataObj.GetUtfStringArray("names");
				Debug.Log(playerName + " is ready !");
				// Slot 0 is always the local player. Then, for example, ids [5,8,3] with
				// myPlayerID 8 give myIndex 1, so slots 0, 1 and 2 get 8, 3 and 5; slots past
				// ids.Count() are left as they were.
				Ronda4PGameManager.players.ElementAt(0).playerID = id;
				myPlayerID = id;
				Debug.Log("ready = " + id);
				int myIndex = 0;
				int j = 0;
				for(j = 0; j < ids.Count(); j++) {
					if(ids[j] == myPlayerID) {
						myIndex = j;
						break;
					}
				}
				for(j = 0; j < ids.Count(); j++) {
					player = Ronda4PGameManager.players.ElementAt(j);
					player.playerName = names[(myIndex + j)%ids.Count()];
					player.playerID = ids[(myIndex + j)%ids.Count()];
				}
				break;
			
			case "endRound":
				Ronda4PGameManager.whoseTurn = dataObj.GetInt("turn");
				Ronda4PGameManager.board.cards.Clear();
				// Setting isFirstTurn again stops the next "newTurn" from asking for another deal
				// before cards come in.
				Ronda4PGameManager.isFirstTurn = true;
				Ronda4PGameManager.state = GameState.EndRound;
			break;
				
			case "endGame":
				Ronda4PGameManager.board.cards.Clear();
				Ronda4PGameManager.isFirstTurn = true;
				// Same reset as "endRound", but with no new turn value.
				Ronda4PGameManager.state = GameState.EndGame;
			break;
			
			case "stop":
				id = dataObj.GetInt("player");
				for(int i = 0; i < 4; i++) {
					if(Ronda4PGameManager.players.ElementAt(i).playerID == id) {
						player = Ronda4PGameManager.players.ElementAt(i);
					}
				}
				
				// During play, a stopped player marks the game Disrupted and keeps its name;
				// otherwise its name is cleared.
				if (player != null)
				{
					player.isConnected = false;
				}
				
				if(Ronda4PGameManager.state == GameState.Playing) 
				{
					Ronda4PGameManager.state = GameState.Disrupted;
				}
				else if (player != null)
				{
					player.playerName = string.Empty;
				}
			
			break;
			
			case "playerLeft":
				id = dataObj.GetInt("player");
				for(int i = 0; i < 4; i++) {
					if(Ronda4PGameManager.players.ElementAt(i).playerID == id) {
						player = Ronda4PGameManager.players.ElementAt(i);
					}
				}
				
				if (player != null)
				{
					// Resets the seat's id to -1 so that a later "ready" can reuse it.
					player.isConnected = false;
					player.playerName = string.Empty;
					player.playerID = -1;
				}
			
			break;
			
			// These commands, like "playCard", are accepted and change nothing.
			case "move":
			break;
			
			case "win":
				break;
			
			case "tie":
				break;
		}		
	}	
}
