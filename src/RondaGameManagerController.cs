/*
 * Drives the client side of a two-seat card game over a SmartFoxServer connection. It registers
 * event listeners, sends extension requests such as "ready", "startGame" and "distribute", and
 * applies each server command to the shared RondaGameManager view model. OnExtensionResponse is
 * the hub: it switches on the command name to update player slots, hand and board cards, points,
 * turn and game state, and to post chat lines. Player slots are matched by playerID, with -1
 * marking a free slot, and readySelf places the local player in slot 0. Logout and RoomQuited
 * strip every listener, re-add only the connection-lost handler and clear board and players.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Invert.uBehaviours;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Core;

public class RondaGameManagerController : RondaGameManagerControllerBase {

	string gameStatus;
    int player1Id;
    int player2Id;
    string player1Name;
    string player2Name;
    /// <summary>
    /// Set by StartGame; while it is false, OnUserExitRoom wipes a departing user's slot.
    /// </summary>
    bool gameStarted;
    /// <summary>
    /// Set from readySelf, compared with whoseTurn in StartGame and used to rotate the seat order
    /// so this player comes first.
    /// </summary>
    int myPlayerID;
    /// <summary>
    /// Guards the "ready" request so it is sent at most once, whether from initialization or from
    /// the "joined" command.
    /// </summary>
    bool _isReady;

    /// <summary>
    /// Kept so extension responses can set the announce text.
    /// </summary>
    RondaGameManagerViewModel _vm;

    string extensionName = "rondaExtension";
    /// <summary>
    /// Loop bound for player-slot searches. OnExtensionResponse resets it to the current player
    /// count on every response, so the initial 2 only applies to OnUserExitRoom before any response
    /// has arrived.
    /// </summary>
    int _maxPlayers = 2;

    /// <summary>
    /// Resets to a waiting state with no turn holder (-1) and subscribes to extension responses and
    /// room exits. If the client is already inside a game room, it sends "ready" right away.
    /// </summary>
    public override void InitializeRondaGameManager(RondaGameManagerViewModel rondaGameManager)
    {
        gameStarted = false;
        _vm = rondaGameManager;

        RondaGameManager.state = GameState.Waiting;
        
        RondaGameManager.whoseTurn = -1;

        SFSManagerController.smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
        SFSManagerController.smartFox.RemoveEventListener(SFSEvent.USER_COUNT_CHANGE, OnUserCountChange);
        SFSManagerController.smartFox.AddEventListener(SFSEvent.USER_EXIT_ROOM, OnUserExitRoom);

        gameStatus = string.Empty;
		Localization.language = "Francais";

		if (SFSManagerController.smartFox.MySelf != null)
        {
        }
		

        // Only a game room gets the request, and the _isReady flag stops the "joined" handler from
        // sending it a second time.
        if (!_isReady && SFSManagerController.smartFox.LastJoinedRoom != null && SFSManagerController.smartFox.LastJoinedRoom.IsGame)
        {
            _isReady = true;
            SFSManagerController.smartFox.Send(new ExtensionRequest("ready", new SFSObject(), SFSManagerController.smartFox.LastJoinedRoom));
        }
    }

    public override void Logout()
    {
        // The logout is sent first; base.Logout runs only later, from OnLogout, once the LOGOUT
        // event arrives.
        SFSManagerController.smartFox.Send(new LogoutRequest());
        // The CONNECTION_LOST and LOGOUT listeners have to be added after RemoveAllEventListeners,
        // or that call would remove them as well.
        SFSManagerController.smartFox.RemoveAllEventListeners();
        SFSManagerController.smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, SFSManagerController.OnConnectionLost);
        SFSManagerController.smartFox.AddEventListener(SFSEvent.LOGOUT, OnLogout);

        // Board and players are cleared at once, without waiting for the LOGOUT event.
        RondaGameManager.board.cards.Clear();
        RondaGameManager.players.Clear();
    }

    /// <summary>
    /// Handler attached in Logout. It unsubscribes itself, so it fires once per Logout call, then
    /// hands over to the base class.
    /// </summary>
    public void OnLogout(BaseEvent evt)
    {
        SFSManagerController.smartFox.RemoveEventListener(SFSEvent.LOGOUT, OnLogout);

        base.Logout();
    }

    /// <summary>
    /// Records the server-chosen first player and marks the game as started, which stops
    /// OnUserExitRoom from clearing a leaving user's slot.
    /// </summary>
    void StartGame(int whoseTurn)
    {
        RondaGameManager.whoseTurn = whoseTurn;
        Debug.Log("whoseTurn = " + whoseTurn);

        gameStarted = true;

        if (RondaGameManager.whoseTurn == myPlayerID)
        {
        }
        
    }

	public override void PlayAgainstAI ()
	{ 
         
        Debug.Log("PlayAgainstAI");
		// Asks the server extension for an AI opponent in the last joined room; nothing changes
		// locally until responses arrive.
		SFSManagerController.smartFox.Send(new ExtensionRequest ("createAI", new SFSObject (), SFSManagerController.smartFox.LastJoinedRoom));

	}

    public override void QuitRoom()
    {
        Debug.Log("QuitRoom!");

        TchatController.Finish();
        // The exit listener is attached before the leave request so this client's own
        // USER_EXIT_ROOM event reaches OnUserExitRoom, which then calls RoomQuited.
        SFSManagerController.smartFox.AddEventListener(SFSEvent.USER_EXIT_ROOM, OnUserExitRoom);
        SFSManagerController.smartFox.Send(new LeaveRoomRequest());

        base.QuitRoom();
    }

    public void OnUserExitRoom(BaseEvent evt)
    {
        Debug.Log("OnUserExitRoom!");

        User user = (User)evt.Params["user"];

        // When another user exits, their slot is freed only before the game starts; when this
        // client exits, the room session ends.
        if (user.Id != SFSManagerController.smartFox.MySelf.Id)
        {
            //receive player leave
            PlayerViewModel player = null;
            // The last slot whose playerID matches the user's PlayerId wins.
            for (int i = 0; i < _maxPlayers; ++i)
            {
                if (RondaGameManager.players.ElementAt(i).playerID == user.PlayerId)
                {
                    player = RondaGameManager.players.ElementAt(i);
                }
            }

            // After StartGame the slot is kept, so names and points stay visible.
            if (!gameStarted && player != null)
            {
                player.playerName = string.Empty;
                player.playerID = -1;
                player.points = 0;
            }
        }
        else
        {
            SFSManagerController.smartFox.RemoveEventListener(SFSEvent.USER_EXIT_ROOM, OnUserExitRoom);
            RoomQuited();
        }
    }

    /// <summary>
    /// Same teardown as Logout: every listener is removed and only the connection-lost handler is
    /// re-added. Board and players are emptied before the base class runs.
    /// </summary>
    public override void RoomQuited()
    {
        SFSManagerController.smartFox.RemoveAllEventListeners();
        SFSManagerController.smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, SFSManagerController.OnConnectionLost);
        RondaGameManager.board.cards.Clear();
        RondaGameManager.players.Clear();
        base.RoomQuited();
    }

    /// <summary>
    /// Runs the base behaviour and moves to Playing locally before the server answers, then sends
    /// the "distribute" request.
    /// </summary>
    public override void Distribute()
    {
        base.Distribute();
        RondaGameManager.state = GameState.Playing;
        SFSManagerController.smartFox.Send(new ExtensionRequest("distribute", new SFSObject(), SFSManagerController.smartFox.LastJoinedRoom));
    }

    void OnUserCountChange(BaseEvent evt)
    {
        Room room = (Room)evt.Params["room"];
        if(room.UserCount == 2)
        {

        }
    }

    /// <summary>
    /// Returns the index of the first board card with the same value and family, or -1; updateBoard
    /// only checks the result against -1.
    /// </summary>
    int BoardHasCard(int value, int family)
    {
        BoardViewModel b = RondaGameManager.board;
        for(int i = 0; i < b.cards.Count; ++i)
        {
            CardViewModel c = b.cards.ElementAt(i);
            if(c.value == value && c.family == family)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Cards match by value and family, not by reference, so a card rebuilt from server data finds
    /// its board counterpart. This overload takes the board's ICollection; the List overload serves
    /// the cardsToRemove copy.
    /// </summary>
    void removeCardFrom(ICollection<CardViewModel> cards, CardViewModel c)
    {
        for(int i = 0; i < cards.Count; ++i)
        {
            CardViewModel cv = cards.ElementAt(i);
            if(cv.value == c.value && cv.family == c.family)
            {
                cards.Remove(cv);
            }
        }
    }

    void removeCardFrom(List<CardViewModel> cards, CardViewModel c)
    {
        for (int i = 0; i < cards.Count; ++i)
        {
            CardViewModel cv = cards.ElementAt(i);
            if (cv.value == c.value && cv.family == c.family)
            {
                cards.Remove(cv);
            }
        }
    }

    /// <summary>
    /// Every server command lands here: cmd selects the case and params carries its data. Card
    /// arrays hold the family at index 0 and the value at index 1, both zero-based, which is why
    /// each is shifted by 1.
    /// </summary>
    public void OnExtensionResponse(BaseEvent evt)
	{
        string cmd = (string)evt.Params["cmd"];
		SFSObject sfsO = (SFSObject)evt.Params["params"];

		int cpt = 0;
		int id, points;
		string name;

        PlayerViewModel p = null;
        // Re-read on each response so that slot loops follow the real number of slots.
        _maxPlayers = RondaGameManager.players.Count;

        switch (cmd)
        {
            case "joined":
                if (!_isReady)
                {
                    _isReady = true;
                    SFSManagerController.smartFox.Send(new ExtensionRequest("ready", new SFSObject(), SFSManagerController.smartFox.LastJoinedRoom));
                }
                break;

            // Only a canStart that arrives while not Playing sends startGame; later ones find the
            // state already Playing.
            case "canStart":
                if (RondaGameManager.state != GameState.Playing)
                {
                    SFSManagerController.smartFox.Send(new ExtensionRequest("startGame", new SFSObject(), SFSManagerController.smartFox.LastJoinedRoom));
                }
                RondaGameManager.state = GameState.Playing;
                break;

            case "start":
                RondaGameManager.state = GameState.Playing;
                // The "t" key carries the id of the player who moves first.
                StartGame(sfsO.GetInt("t"));
                break;

            case "updateCards":
                // cpt counts from 1 because the card keys are named card1, card2 and so on.
                cpt = 1;
                id = sfsO.GetInt("player");
                Debug.Log("------------------------");
                Debug.Log("Start updateCards for id = " + id); 

                for (int i = 0; i < _maxPlayers; ++i)
                {
                    if (RondaGameManager.players.ElementAt(i).playerID == id)
                    {
                        p = RondaGameManager.players.ElementAt(i);
                    }
                }

                Debug.Log("p.cards.Count = " + p.cards.Count);

                // Each of the first four hand slots is switched off, and only those the server
                // lists are switched back on below.
                for(int i = 0; i < 4; ++i)
                {
                    Debug.Log("card = " + i);
                    if (i >= p.cards.Count)
                    {
                    }

                    CardViewModel c = p.cards.ElementAt(i);
                    c.isActive = false;
                }

                // Slots are filled in key order. With card1 to card3 present, slots 0 to 2 are
                // filled, cpt stops at 4, and totalCards becomes 3.
                while (sfsO.ContainsKey("card" + cpt))
                {
                    int[] card = sfsO.GetIntArray("card" + cpt);

                    CardViewModel c = p.cards.ElementAt(cpt - 1);
                    c.family = card[0] + 1;
                    c.value = card[1] + 1;
                    c.isActive = true;

                    Debug.Log("Recieved card of family " + card[0] + " with the value " + card[1]);
                    ++cpt;
                }
                Debug.Log("------------------------");

                p.totalCards = cpt - 1;
                p.isPlaying = false;
                break;

            case "playCard":
                break;

            case "playerCombo":
                name = sfsO.GetUtfString ("playerName");

                var scenario = string.Empty;
                 
                // combo values 1, 2 and 3 map to the announced names; any other value leaves the
                // announcement empty.
                if (sfsO.GetInt ("combo") == 1) {
                     
                    scenario = "Bouahed";
                }
                if (sfsO.GetInt ("combo") == 2) {
                     
                    scenario = "Bkhamsa";
                }
                if (sfsO.GetInt ("combo") == 3) {
                     
                    scenario = "Baachra";
                }
                // Clearing first means the assignment changes the value even when the same
                // announcement comes twice in a row.
                _vm.announce = string.Empty;
                _vm.announce = scenario;


                var tchatG = RondaGameManager.tchat.Controller as TchatController;
                tchatG.addGameMessage ("\n[f8ffaf]" + name + Localization.Get("PlayerDo") + scenario);

                break;

            case "missa":
                name = sfsO.GetUtfString ("playerName");
                var tchatM = RondaGameManager.tchat.Controller as TchatController;
                tchatM.addGameMessage ("\n[f8ffaf]" + name + Localization.Get("PlayerDo") + "Missa");
                _vm.announce = string.Empty;
                _vm.announce = "Missa";
                break;

            // Only builds a chat line: the cards here are new objects and are not added to any
            // hand.
            case "playerReceive":
                cpt = 1;
                id = sfsO.GetInt("player");
                name = sfsO.GetUtfString("playerName");

                string messageToSend = string.Empty;

                for (int i = 0; i < _maxPlayers; i++)
                {
                    Debug.Log("RondaGameManager.players.ElementAt(i).playerID = " + RondaGameManager.players.ElementAt(i).playerID);
                    if (RondaGameManager.players.ElementAt(i).playerID == id)
                    {
                        p = RondaGameManager.players.ElementAt(i);
                    }
                }

                messageToSend += "\n[f8ffaf]" + p.playerName + Localization.Get("PlayerGotCards");

                while (sfsO.ContainsKey("card" + cpt))
                {
                    int[] card = sfsO.GetIntArray("card" + cpt);

                    CardViewModel c = new CardViewModel();
                    c.family = card[0] + 1;
                    c.value = card[1] + 1;

                    // Values from 8 upward are raised by 2. For example, card[1] = 6 gives 7, but
                    // card[1] = 7 gives 8 and then 10.
                    if(c.value >= 8)
                    {
                        c.value += 2;
                    }

                    messageToSend += c.value.ToString() + "(" + c.family.ToString() + ")";
                    ++cpt;
                }

                // No message is posted if the payload held no card keys.
                if (cpt > 1)
                {
                    var tchat = RondaGameManager.tchat.Controller as TchatController;
                    tchat.addGameMessage(messageToSend);
                }

                break;

            // The payload lists the board after the last move, so the local board is reconciled
            // against it rather than appended to.
            case "updateBoard":
                cpt = 1;
                id = sfsO.GetInt("lastPlayer");
                name = sfsO.GetUtfString("playerName");

                for (int i = 0; i < _maxPlayers; ++i)
                {
                    if (RondaGameManager.players.ElementAt(i).playerID == id)
                    {
                        p = RondaGameManager.players.ElementAt(i);
                    }
                }

                var tchat2 = RondaGameManager.tchat.Controller as TchatController;
                if (p != null)
                {
                    int[] card = sfsO.GetIntArray("lastCard");
                    int valCard = card[1] + 1;

                    // Same shift as in playerReceive: a zero-based 7 becomes 8 and then 10.
                    if (valCard >= 8)
                        valCard += 2;

                    tchat2.addGameMessage("\n[f8ffaf]" + p.playerName + Localization.Get("PlayerPlayed") + valCard + "(" + (card[0] + 1) + ")");
                }

                BoardViewModel b = RondaGameManager.board;
                List<CardViewModel> cardsToRemove = new List<CardViewModel>();
                // Starts as a copy of every board card. Cards the server still lists are struck
                // off, and whatever remains is removed. With board {A, B} and server {B, C}, B is
                // struck off, C is added, and A stays in the list and is removed, leaving {B, C}.
                cardsToRemove = b.cards.ToList();

                RondaGameManager.turnsLeft = sfsO.GetInt("turnsLeft");

                while (sfsO.ContainsKey("card" + cpt))
                {
                    int[] card = sfsO.GetIntArray("card" + cpt);

                    CardViewModel c = new CardViewModel(new CardController());
                    c.family = card[0] + 1;
                    c.value = card[1] + 1;

                    c.isActive = true;

                    int pos = BoardHasCard(c.value, c.family);
                    if (pos != -1)
                    {
                        removeCardFrom(cardsToRemove, c);
                    }
                    else
                    {
                        // New cards get their own CardController and are active at once.
                        b.cards.Add(c);
                    }
                    
                    ++cpt;
                }

                for(int i = 0; i < cardsToRemove.Count; ++i)
                {
                    removeCardFrom(b.cards, cardsToRemove[i]);
                }

                RondaGameManager.isFirstTurn = false;
                RondaGameManager.state = GameState.Playing;
                break;

            // Updates a player's hand size and the hasRonda and hasTringa flags.
            case "updateNbCards":
                id = sfsO.GetInt("player");
                int nb = sfsO.GetInt("nbCards");

                for (int i = 0; i < _maxPlayers; ++i)
                {
                    if (RondaGameManager.players.ElementAt(i).playerID == id)
                    {
                        p = RondaGameManager.players.ElementAt(i);
                    }
                }
                
                p.totalCards = nb;
                p.hasRonda = sfsO.GetBool("hasRonda");
                p.hasTringa = sfsO.GetBool("hasTringa");
                
                break;

            case "updatePoints":
                id = sfsO.GetInt("player");
                points = sfsO.GetInt("points");
                // cpt is reused here to hold the cardsWin count.
                cpt = sfsO.GetInt("cardsWin");

                for (int i = 0; i < _maxPlayers; ++i)
                {
                    if (RondaGameManager.players.ElementAt(i).playerID == id)
                    {
                        p = RondaGameManager.players.ElementAt(i);
                    }
                }

                p.points = points;
                p.cardsWin = cpt;
                break;

            // Stores the turn number and clears isPlaying on every slot.
            case "newTurn":
                RondaGameManager.whoseTurn = sfsO.GetInt("turn");

                for (int i = 0; i < _maxPlayers; ++i)
                {
                    RondaGameManager.players.ElementAt(i).isPlaying = false;
                    if (RondaGameManager.players.ElementAt(i).playerID == RondaGameManager.whoseTurn)
                    {
                        p = RondaGameManager.players.ElementAt(i);
                    }
                }
                break;

            // Another player announced readiness. The slot already holding that id is reused, or
            // else the first free slot (playerID -1); it is then filled and its rank refreshed.
            case "ready":
                id = sfsO.GetInt("id");
                name = sfsO.GetUtfString("playerName");

			    RondaGameManager.whoseTurn = sfsO.GetInt("whoseTurn");

                for (int i = 0; i < _maxPlayers; ++i)
                {
                    Debug.Log("i = " + i + "  id = " + id);
                    if (RondaGameManager.players.ElementAt(i).playerID == id || RondaGameManager.players.ElementAt(i).playerID == -1)
                    {
                        p = RondaGameManager.players.ElementAt(i);
                        break;
                    }
                }
                p.playerName = name;
                p.playerID = id;
                p.isConnected = true;
                p.avatarIndex = sfsO.GetInt("avatar");
                p.UpdateRank.Execute();

                var tchatR = RondaGameManager.tchat.Controller as TchatController;
                tchatR.addInfoMessage("\n[db7232]" + p.playerName + Localization.Get("PlayerReady"));
                break;

            // Answer to this client's own ready. It stores myPlayerID and fills the slots from the
            // ids, names and avatars arrays in rotated order, so this player lands in slot 0.
            case "readySelf":
                id = sfsO.GetInt("id");
                name = sfsO.GetUtfString("playerName");
                RondaGameManager.whoseTurn = sfsO.GetInt("whoseTurn");

                int[] arrayIds = sfsO.GetIntArray("ids");
                string[] arrayNames = sfsO.GetUtfStringArray("names");
                int[] arrayImages = sfsO.GetIntArray("avatars");

                Debug.Log(name + " is ready !");
                RondaGameManager.players.ElementAt(0).playerID = id;
                myPlayerID = id;

                Debug.Log("ready = " + id);

                int firstElement = 0;

                for (int j = 0; j < arrayIds.Count(); j++)
                {
                    if (arrayIds[j] == myPlayerID)
                    {
                        firstElement = j;
                        break;
                    }
                }

                // For example, ids [5, 9] with myPlayerID 9 give firstElement 1, so slot 0 gets
                // index 1 (id 9) and slot 1 gets index (1 + 1) % 2 = 0 (id 5).
                for (int j = 0; j < arrayIds.Count(); j++)
                {
                    p = RondaGameManager.players.ElementAt(j);
                    p.playerName = arrayNames[(firstElement + j) % arrayIds.Count()];
                    p.playerID = arrayIds[(firstElement + j) % arrayIds.Count()];
                    p.avatarIndex = arrayImages[(firstElement + j) % arrayIds.Count()];
                }
                break;

            // Between rounds the board is emptied and isFirstTurn is set again; player data is not
            // touched here.
            case "endRound":
                RondaGameManager.whoseTurn = sfsO.GetInt("turn");
                RondaGameManager.board.cards.Clear();

                RondaGameManager.isFirstTurn = true;
                
                RondaGameManager.state = GameState.EndRound;
                break;

            // Like endRound, but with no next turn and the EndGame state.
            case "endGame":
                RondaGameManager.board.cards.Clear();
                RondaGameManager.isFirstTurn = true;
                RondaGameManager.state = GameState.EndGame;
                break;

            // Marks the player offline. A game in Playing becomes Disrupted; other states are left
            // as they are.
            case "stop":
                id = sfsO.GetInt("player");
                for (int i = 0; i < _maxPlayers; ++i)
                {
                    if (RondaGameManager.players.ElementAt(i).playerID == id)
                    {
                        p = RondaGameManager.players.ElementAt(i);
                    }
                }

                if (p != null)
                {
                    p.isConnected = false;
                }

                if (RondaGameManager.state == GameState.Playing)
                {
                    RondaGameManager.state = GameState.Disrupted;
                }
                break;

            // While Waiting, the seat is freed with playerID -1 so another player can take it
            // through "ready". In any other state only isConnected is cleared, so the player's
            // data stays shown.
            case "playerLeft":
                id = sfsO.GetInt("player");
                for (int i = 0; i < _maxPlayers; ++i)
                {
                    if (RondaGameManager.players.ElementAt(i).playerID == id)
                    {
                        p = RondaGameManager.players.ElementAt(i);
                    }
                }

                if (p != null && RondaGameManager.state == GameState.Waiting)
                {
                    Debug.Log("playerLeft = " + p.playerName);
                    Debug.Log("RondaGameManager.state = " + RondaGameManager.state);
                    p.isConnected = false;
                    p.playerName = string.Empty;
                    p.playerID = -1;
                }
                else if(p != null)
                {
                    p.isConnected = false;
                }

                break;

            // These commands, like playCard, change nothing here, and commands not listed in the
            // switch are ignored.
            case "move":
                break;
            case "win":
                break;
            case "tie":
                break;
        }
	}
}
