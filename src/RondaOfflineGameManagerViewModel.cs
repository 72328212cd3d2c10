using System;
using System.Collections.Generic;
using System.Linq;
// ReSharper disable CheckNamespace
// ReSharper disable InconsistentNaming
#pragma warning disable 652
#pragma warning disable 169
[DiagramInfo(@"Ronda")]
public class RondaOfflineGameManagerViewModel : ViewModel
{
    public RondaOfflineGameManagerViewModel()
    {
	    _boardProperty = new P<OfflineBoardViewModel>(this, "board");
		_deckProperty = new P<OfflineDeckViewModel>(this, "deck");
		_whoseTurnProperty = new P<OfflinePlayerViewModel>(this, "whoseTurn");
		_stateProperty = new P<GameState>(this, "state");
		_turnsLeftProperty = new P<Int32>(this, "turnsLeft");
		_pointsToWinProperty = new P<Int32>(this, "pointsToWin");
		_isComplexProperty = new P<Boolean>(this, "isComplex");
		_firstTurnProperty = new P<Boolean>(this, "firstTurn");
		_maxPlayersProperty = new P<Int32>(this, "maxPlayers");
		_cardLimitProperty = new P<Int32>(this, "cardLimit");
		_whoDistributeRoundProperty = new P<OfflinePlayerViewModel>(this, "whoDistributeRound");
		_gameStartedProperty = new P<Boolean>(this, "gameStarted");
		_TchatProperty = new P<OfflineTchatViewModel>(this, "Tchat");
		_winnerProperty = new P<OfflinePlayerViewModel>(this, "winner");
		_announceProperty = new P<String>(this, "announce");
		_playersProperty = new ModelCollection<OfflinePlayerViewModel>(this, "players");
		_playersProperty.CollectionChangedWith += playersCollectionChanged;
    }
    public RondaOfflineGameManagerViewModel(RondaOfflineGameManagerControllerBase controller)
        : this()
    {
        Controller = controller;
		
    }
    
    #region Properties
    /// <summary>
    /// Associated State Data:
    ///
    /// - board (OfflineBoardViewModel)
    /// </summary>
    public readonly P<OfflineBoardViewModel> _boardProperty;
    /// <summary>
    /// Associated State Data:
    ///
    /// - deck (OfflineDeckViewModel)
    /// </summary>
    public readonly P<OfflineDeckViewModel> _deckProperty;
    /// <summary>
    /// Associated State Data:
    ///
    /// - whoseTurn (OfflinePlayerViewModel)
    /// </summary>
    public readonly P<OfflinePlayerViewModel> _whoseTurnProperty;
    /// <summary>
    /// Associated State Data:
    ///
    /// - state (GameState)
    /// </summary>
    public readonly P<GameState> _stateProperty;
    /// <summary>
    /// Associated State Data:
    ///
    /// - turnsLeft (Int32)
    /// </summary>
    public readonly P<Int32> _turnsLeftProperty;
    /// <summary>
    /// Associated State Data:
    ///
    /// - pointsToWin (Int32)
    /// </summary>
    public readonly P<Int32> _pointsToWinProperty;
    /// <summary>
    /// Associated State Data:
    ///
    /// - isComplex (Boolean)
    /// </summary>
    public readonly P<Boolean> _isComplexProperty;
    /// <summary>
    /// Associated State Data:
    ///
    /// - firstTurn (Boolean)
    /// </summary>
    public readonly P<Boolean> _firstTurnProperty;
    /// <summary>
    /// Associated State Data:
    ///
    /// - maxPlayers (Int32)
    /// </summary>
    public readonly P<Int32> _maxPlayersProperty;
    /// <summary>
    /// Associated State Data:
    ///
    /// - cardLimit (Int32)
    /// </summary>
    public readonly P<Int32> _cardLimitProperty;
    /// <summary>
    /// Associated State Data:
    ///
    /// - whoDistributeRound (OfflinePlayerViewModel)
    /// </summary>
    public readonly P<OfflinePlayerViewModel> _whoDistributeRoundProperty;
    /// <summary>
    /// Associated State Data:
    ///
    /// - gameStarted (Boolean)
    /// </summary>
    public readonly P<Boolean> _gameStartedProperty;
    /// <summary>
    /// Associated State Data:
    ///
    /// - Tchat (OfflineTchatViewModel)
    /// </summary>
    public readonly P<OfflineTchatViewModel> _TchatProperty;
    /// <summary>
    /// Associated State Data:
    ///
    /// - winner (OfflinePlayerViewModel)
    /// </summary>
    public readonly P<OfflinePlayerViewModel> _winnerProperty;
    /// <summary>
    /// Associated State Data:
    ///
    /// - announce (String)
    /// </summary>
    public readonly P<String> _announceProperty;
    /// <summary>
    /// Associated State Data:
    ///
    /// - players (OfflinePlayerViewModel)
    /// </summary>
    public readonly ModelCollection<OfflinePlayerViewModel> _playersProperty;
	
	
    /// <summary>
    /// Gets or sets the value of the board property
    /// </summary>
    public virtual OfflineBoardViewModel board {
        get { return _boardProperty.Value;  }
        set { _boardProperty.Value = value;
            if (value != null) {value.ParentRondaOfflineGameManager = this; }
        }
    }
    /// <summary>
    /// Gets or sets the value of the deck property
    /// </summary>
    public virtual OfflineDeckViewModel deck {
        get { return _deckProperty.Value;  }
        set { _deckProperty.Value = value;
            if (value != null) {value.ParentRondaOfflineGameManager = this; }
        }
    }
    /// <summary>
    /// Gets or sets the value of the whoseTurn property
    /// </summary>
    public virtual OfflinePlayerViewModel whoseTurn {
        get { return _whoseTurnProperty.Value;  }
        set { _whoseTurnProperty.Value = value;
            if (value != null) {value.ParentRondaOfflineGameManager = this; }
        }
    }
    /// <summary>
    /// Gets or sets the value of the state property
    /// </summary>
    public virtual GameState state {
        get { return _stateProperty.Value;  }
        set { _stateProperty.Value = value; }
    }
    /// <summary>
    /// Gets or sets the value of the turnsLeft property
    /// </summary>
    public virtual Int32 turnsLeft {
        get { return _turnsLeftProperty.Value;  }
        set { _turnsLeftProperty.Value = value; }
    }
    /// <summary>
    /// Gets or sets the value of the pointsToWin property
    /// </summary>
    public virtual Int32 pointsToWin {
        get { return _pointsToWinProperty.Value;  }
        set { _pointsToWinProperty.Value = value; }
    }
    /// <summary>
    /// Gets or sets the value of the isComplex property
    /// </summary>
    public virtual Boolean isComplex {
        get { return _isComplexProperty.Value;  }
        set { _isComplexProperty.Value = value; }
    }
    /// <summary>
    /// Gets or sets the value of the firstTurn property
    /// </summary>
    public virtual Boolean firstTurn {
        get { return _firstTurnProperty.Value;  }
        set { _firstTurnProperty.Value = value; }
    }
    /// <summary>
    /// Gets or sets the value of the maxPlayers property
    /// </summary>
    public virtual Int32 maxPlayers {
        get { return _maxPlayersProperty.Value;  }
        set { _maxPlayersProperty.Value = value; }
    }
    /// <summary>
    /// Gets or sets the value of the cardLimit property
    /// </summary>
    public virtual Int32 cardLimit {
        get { return _cardLimitProperty.Value;  }
        set { _cardLimitProperty.Value = value; }
    }
    /// <summary>
    /// Gets or sets the value of the whoDistributeRound property
    /// </summary>
    public virtual OfflinePlayerViewModel whoDistributeRound {
        get { return _whoDistributeRoundProperty.Value;  }
        set { _whoDistributeRoundProperty.Value = value;
            if (value != null) {value.ParentRondaOfflineGameManager = this; }
        }
    }
    /// <summary>
    /// Gets or sets the value of the gameStarted property
    /// </summary>
    public virtual Boolean gameStarted {
        get { return _gameStartedProperty.Value;  }
        set { _gameStartedProperty.Value = value; }
    }
    /// <summary>
    /// Gets or sets the value of the Tchat property
    /// </summary>
    public virtual OfflineTchatViewModel Tchat {
        get { return _TchatProperty.Value;  }
        set { _TchatProperty.Value = value;
            if (value != null) {value.ParentRondaOfflineGameManager = this; }
        }
    }
    /// <summary>
    /// Gets or sets the value of the winner property
    /// </summary>
    public virtual OfflinePlayerViewModel winner {
        get { return _winnerProperty.Value;  }
        set { _winnerProperty.Value = value;
            if (value != null) {value.ParentRondaOfflineGameManager = this; }
        }
    }
    /// <summary>
    /// Gets or sets the value of the announce property
    /// </summary>
    public virtual String announce {
        get { return _announceProperty.Value;  }
        set { _announceProperty.Value = value; }
    }
    /// <summary>
    /// Gets or sets the players collection
    /// </summary>
    public virtual ICollection<OfflinePlayerViewModel> players {
        get { return _playersProperty; }
        set { _playersProperty.Clear();
            _playersProperty.AddRange(value); }
    }
    #endregion
    
    #region Commands 
    private ICommand _QuitGame;
    public virtual ICommand QuitGame
    {
        get { return _QuitGame; }
        set { _QuitGame = value; }
    }
    private ICommand _Distribute;
    public virtual ICommand Distribute
    {
        get { return _Distribute; }
        set { _Distribute = value; }
    }
    private ICommand _StartGame;
    public virtual ICommand StartGame
    {
        get { return _StartGame; }
        set { _StartGame = value; }
    }
    private ICommand _ResetGame;
    public virtual ICommand ResetGame
    {
        get { return _ResetGame; }
        set { _ResetGame = value; }
    }
    #endregion
    
    #region Framework
    protected override void WireCommands(Controller controller)
    {
        var convertedController = controller as RondaOfflineGameManagerControllerBase;
        QuitGame = new Command(convertedController.QuitGame);
        Distribute = new Command(convertedController.Distribute);
        StartGame = new Command(convertedController.StartGame);
        ResetGame = new Command(convertedController.ResetGame);
    }		
			
    public override void Unbind()
    {
        base.Unbind();
		
        _playersProperty.CollectionChangedWith -= playersCollectionChanged;
    }
    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
        base.FillProperties(list);
        list.Add(new ViewModelPropertyInfo(_boardProperty, true, false, false));
        list.Add(new ViewModelPropertyInfo(_deckProperty, true, false, false));
        list.Add(new ViewModelPropertyInfo(_whoseTurnProperty, true, false, false));
        list.Add(new ViewModelPropertyInfo(_stateProperty, false, false, true));
        list.Add(new ViewModelPropertyInfo(_turnsLeftProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_pointsToWinProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_isComplexProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_firstTurnProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_maxPlayersProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_cardLimitProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_whoDistributeRoundProperty, true, false, false));
        list.Add(new ViewModelPropertyInfo(_gameStartedProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_TchatProperty, true, false, false));
        list.Add(new ViewModelPropertyInfo(_winnerProperty, true, false, false));
        list.Add(new ViewModelPropertyInfo(_announceProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_playersProperty, true, true, false));        
    }
    protected override void FillCommands(List<ViewModelCommandInfo> list)
    {
        base.FillCommands(list);
        list.Add(new ViewModelCommandInfo(@"QuitGame", QuitGame));
        list.Add(new ViewModelCommandInfo(@"Distribute", Distribute));
        list.Add(new ViewModelCommandInfo(@"StartGame", StartGame));
        list.Add(new ViewModelCommandInfo(@"ResetGame", ResetGame));
    }    
    private void playersCollectionChanged(ModelCollectionChangeEventWith<OfflinePlayerViewModel> args)
    {
        foreach (var item in args.OldItemsOfT) {
            item.ParentRondaOfflineGameManager = null;
        }
        foreach (var item in args.NewItemsOfT) {
            item.ParentRondaOfflineGameManager = this;
        }
    }

    public override void Write(ISerializerStream stream)
    {
        base.Write(stream);
        stream.SerializeObject(@"board", board);
        stream.SerializeObject(@"deck", deck);
        stream.SerializeObject(@"whoseTurn", whoseTurn);
        stream.SerializeInt(@"state", (int)state);
        stream.SerializeInt(@"turnsLeft", turnsLeft);
        stream.SerializeInt(@"pointsToWin", pointsToWin);
        stream.SerializeBool(@"isComplex", isComplex);
        stream.SerializeBool(@"firstTurn", firstTurn);
        stream.SerializeInt(@"maxPlayers", maxPlayers);
        stream.SerializeInt(@"cardLimit", cardLimit);
        stream.SerializeObject(@"whoDistributeRound", whoDistributeRound);
        stream.SerializeBool(@"gameStarted", gameStarted);
        stream.SerializeObject(@"Tchat", Tchat);
        stream.SerializeObject(@"winner", winner);
        stream.SerializeString(@"announce", announce);
        stream.SerializeArray<OfflinePlayerViewModel>(@"players", players);
    }
    public override void Read(ISerializerStream stream)
    {
        base.Read(stream);
        board = stream.DeserializeObject<OfflineBoardViewModel>(@"board");
        deck = stream.DeserializeObject<OfflineDeckViewModel>(@"deck");
        whoseTurn = stream.DeserializeObject<OfflinePlayerViewModel>(@"whoseTurn");
        state = (GameState)stream.DeserializeInt(@"state");
        turnsLeft = stream.DeserializeInt(@"turnsLeft");
        pointsToWin = stream.DeserializeInt(@"pointsToWin");
        isComplex = stream.DeserializeBool(@"isComplex");
        firstTurn = stream.DeserializeBool(@"firstTurn");
        maxPlayers = stream.DeserializeInt(@"maxPlayers");
        cardLimit = stream.DeserializeInt(@"cardLimit");
        whoDistributeRound = stream.DeserializeObject<OfflinePlayerViewModel>(@"whoDistributeRound");
        gameStarted = stream.DeserializeBool(@"gameStarted");
        Tchat = stream.DeserializeObject<OfflineTchatViewModel>(@"Tchat");
        winner = stream.DeserializeObject<OfflinePlayerViewModel>(@"winner");
        announce = stream.DeserializeString(@"announce");
        players = stream.DeserializeObjectArray<OfflinePlayerViewModel>(@"players").ToList();
    }
    #endregion
    
}
