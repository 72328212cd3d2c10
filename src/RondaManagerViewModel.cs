/*
 * Exposes a Ronda game manager's state, current turn index and first-turn flag as observable
 * properties, and its eight actions as commands that a view can bind to. The parameterless
 * constructor creates the P<T> wrappers, and the controller constructor chains to it. WireCommands
 * turns each controller method into a Command. FillProperties and FillCommands register the
 * wrappers and commands with the framework. Write and Read save and restore the three property
 * values under string keys.
 */
using System;
using System.Collections.Generic;
// ReSharper disable CheckNamespace
// ReSharper disable InconsistentNaming
#pragma warning disable 652
#pragma warning disable 169
[DiagramInfo(@"Ronda")]
public class RondaManagerViewModel : ViewModel
{
    public RondaManagerViewModel()
    {
	    // Each wrapper is created with this view model as owner and a string key. The same keys
	    // appear in Write and Read, so renaming one means renaming the others.
	    _stateProperty = new P<GameState>(this, "state");
		_whoseTurnProperty = new P<Int32>(this, "whoseTurn");
		_isFirstTurnProperty = new P<Boolean>(this, "isFirstTurn");
    }
    /// <summary>
    /// Chaining to this() builds the property wrappers before Controller is assigned, so they exist
    /// by the time the controller is set.
    /// </summary>
    public RondaManagerViewModel(RondaManagerControllerBase controller)
        : this()
    {
        Controller = controller;
		
    }
    
    #region Properties
    /// <summary>
    /// Associated State Data:
    ///
    /// - state (GameState)
    /// </summary>
    public readonly P<GameState> _stateProperty;
    /// <summary>
    /// Associated State Data:
    ///
    /// - whoseTurn (Int32)
    /// </summary>
    public readonly P<Int32> _whoseTurnProperty;
    /// <summary>
    /// Associated State Data:
    ///
    /// - isFirstTurn (Boolean)
    /// </summary>
    public readonly P<Boolean> _isFirstTurnProperty;
	
	
    /// <summary>
    /// Gets or sets the value of the state property
    /// </summary>
    public virtual GameState state {
        // Each property reads and writes through its wrapper's Value. The view model keeps no
        // separate copy of the value.
        get { return _stateProperty.Value;  }
        set { _stateProperty.Value = value; }
    }
    /// <summary>
    /// Gets or sets the value of the whoseTurn property
    /// </summary>
    public virtual Int32 whoseTurn {
        get { return _whoseTurnProperty.Value;  }
        set { _whoseTurnProperty.Value = value; }
    }
    /// <summary>
    /// Gets or sets the value of the isFirstTurn property
    /// </summary>
    public virtual Boolean isFirstTurn {
        get { return _isFirstTurnProperty.Value;  }
        set { _isFirstTurnProperty.Value = value; }
    }
    #endregion
			
    #region Commands 
    /// <summary>
    /// Each command field starts null and stays null until WireCommands assigns it.
    /// </summary>
    private ICommand _QuitRoom;
    public virtual ICommand QuitRoom
    {
        get { return _QuitRoom; }
        set { _QuitRoom = value; }
    }
    private ICommand _Distribute;
    public virtual ICommand Distribute
    {
        get { return _Distribute; }
        set { _Distribute = value; }
    }
    private ICommand _RoomQuited;
    public virtual ICommand RoomQuited
    {
        get { return _RoomQuited; }
        set { _RoomQuited = value; }
    }
    private ICommand _EndRound;
    public virtual ICommand EndRound
    {
        get { return _EndRound; }
        set { _EndRound = value; }
    }
    private ICommand _StartRound;
    public virtual ICommand StartRound
    {
        get { return _StartRound; }
        set { _StartRound = value; }
    }
    private ICommand _Restart;
    public virtual ICommand Restart
    {
        get { return _Restart; }
        set { _Restart = value; }
    }
    private ICommand _PlayAgainstAI;
    public virtual ICommand PlayAgainstAI
    {
        get { return _PlayAgainstAI; }
        set { _PlayAgainstAI = value; }
    }
    private ICommand _Logout;
    public virtual ICommand Logout
    {
        get { return _Logout; }
        set { _Logout = value; }
    }
    #endregion
    
    #region Framework
    protected override void WireCommands(Controller controller)
    {
        // The controller passed in must be a RondaManagerControllerBase. For any other type the
        // cast gives null, and the first Command construction below throws NullReferenceException.
        var convertedController = controller as RondaManagerControllerBase;
        QuitRoom = new Command(convertedController.QuitRoom);
        Distribute = new Command(convertedController.Distribute);
        RoomQuited = new Command(convertedController.RoomQuited);
        EndRound = new Command(convertedController.EndRound);
        StartRound = new Command(convertedController.StartRound);
        Restart = new Command(convertedController.Restart);
        PlayAgainstAI = new Command(convertedController.PlayAgainstAI);
        Logout = new Command(convertedController.Logout);
    }		
			
    public override void Unbind()
    {
        base.Unbind();
		
    }
    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
        base.FillProperties(list);
        // state is registered with a final flag of true, while whoseTurn and isFirstTurn pass
        // false.
        list.Add(new ViewModelPropertyInfo(_stateProperty, false, false, true));
        list.Add(new ViewModelPropertyInfo(_whoseTurnProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo(_isFirstTurnProperty, false, false, false));        
    }
    protected override void FillCommands(List<ViewModelCommandInfo> list)
    {
        base.FillCommands(list);
        // Each entry captures the command property's value at call time. If this runs before
        // WireCommands, the entries hold null.
        list.Add(new ViewModelCommandInfo(@"QuitRoom", QuitRoom));
        list.Add(new ViewModelCommandInfo(@"Distribute", Distribute));
        list.Add(new ViewModelCommandInfo(@"RoomQuited", RoomQuited));
        list.Add(new ViewModelCommandInfo(@"EndRound", EndRound));
        list.Add(new ViewModelCommandInfo(@"StartRound", StartRound));
        list.Add(new ViewModelCommandInfo(@"Restart", Restart));
        list.Add(new ViewModelCommandInfo(@"PlayAgainstAI", PlayAgainstAI));
        list.Add(new ViewModelCommandInfo(@"Logout", Logout));
    }    
    public override void Write(ISerializerStream stream)
    {
        base.Write(stream);
        // GameState is stored as its underlying int, and Read casts it back. For example, a member
        // with value 2 is written as 2 and restored as whichever member has value 2, so changing
        // the enum's values changes how saved data is read.
        stream.SerializeInt(@"state", (int)state);
        stream.SerializeInt(@"whoseTurn", whoseTurn);
        stream.SerializeBool(@"isFirstTurn", isFirstTurn);
    }
    public override void Read(ISerializerStream stream)
    {
        base.Read(stream);
        // Keys and types must match those in Write. A key that is renamed in one method and not
        // the other no longer reads back what was written.
        state = (GameState)stream.DeserializeInt(@"state");
        whoseTurn = stream.DeserializeInt(@"whoseTurn");
        isFirstTurn = stream.DeserializeBool(@"isFirstTurn");
    }
    #endregion
    
}
