/*
 * Holds one card: integer family and value, plus isActive and isOnBoard flags, each kept in a P<T>
 * property object whose key matches its serialized key. It has three parent references, to a
 * player, a board and a deck, and none of them is registered or serialized. WireCommands builds
 * the Play command from an OfflineCardControllerBase, with the card as sender. Write and Read
 * handle the four values in the same key order.
 */
using Invert.Core.GraphDesigner;
using System.Collections.Generic;
using Invert.MVVM;

[DiagramInfo("Ronda")]
public class OfflineCardViewModel : ViewModel
{
    public readonly P<int> _familyProperty;
    public readonly P<int> _valueProperty;
    public readonly P<bool> _isActiveProperty;
	public readonly P<bool> _isOnBoardProperty;
	/// <summary>
	/// Set only in WireCommands, and FillCommands registers whatever it holds.
	/// </summary>
	private ICommand _Play;
	/// <summary>
	/// Three independent back-references; nothing in this class keeps them consistent with one
	/// another, so a card can point at a player, a board and a deck at once.
	/// </summary>
	private OfflinePlayerViewModel _ParentOfflinePlayer;
	private OfflineBoardViewModel _ParentOfflineBoard;
	private OfflineDeckViewModel _ParentOfflineDeck;
	
    public OfflineCardViewModel()
    {
        _familyProperty = new P<int>( this, "family" );
        _valueProperty = new P<int>( this, "value" );
        _isActiveProperty = new P<bool>( this, "isActive" );
        _isOnBoardProperty = new P<bool>( this, "isOnBoard" );
    }

    /// <summary>
    /// Chaining to this() creates the four property objects before the controller is attached.
    /// </summary>
    public OfflineCardViewModel(OfflineCardControllerBase controller)
        : this()
    {
        this.Controller = controller;
    }
	
	public virtual int family
	{
		get
		{
			return _familyProperty.Value;
		}
		set
		{
		    _familyProperty.Value = value;
		}
	}


	/// <summary>
	/// The property is named value, so inside its setter "value" means the incoming argument; that
	/// setter stores the argument just as the other setters do.
	/// </summary>
	public virtual int value
	{
		get
		{
			return _valueProperty.Value;
		}
		set
		{
		    _valueProperty.Value = value;
		}
	}


    public virtual bool isActive
    {
        get
        {
            return _isActiveProperty.Value;
        }
        set
        {
            _isActiveProperty.Value = value;
        }
    }

	public virtual bool isOnBoard
	{
		get
		{
			return _isOnBoardProperty.Value;
		}
		set
		{
			_isOnBoardProperty.Value = value;
		}
	}

	public virtual ICommand Play
	{
		get
		{
			return _Play;
		}
		set
		{
			_Play = value;
		}
	}

	public virtual OfflinePlayerViewModel ParentOfflinePlayer
	{
		get
		{
			return _ParentOfflinePlayer;
		}
		set
		{
			_ParentOfflinePlayer = value;
		}
	}

	public virtual OfflineBoardViewModel ParentOfflineBoard
	{
		get
		{
			return _ParentOfflineBoard;
		}
		set
		{
			_ParentOfflineBoard = value;
		}
	}

	public virtual OfflineDeckViewModel ParentOfflineDeck
	{
		get
		{
			return _ParentOfflineDeck;
		}
		set
		{
			_ParentOfflineDeck = value;
		}
	}
	
	protected override void WireCommands( Controller controller  )
	{
		// The controller must be an OfflineCardControllerBase, since c is dereferenced immediately
		// to get Play.
		var c = controller as OfflineCardControllerBase;
		// The card passes itself as sender, so the controller's Play receives the played card
		// without needing a separate argument.
		Play = new CommandWithSender<OfflineCardViewModel>(this, c.Play, null );
	}
	
	public override void Unbind()
	{
		base.Unbind();
	}

    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
		base.FillProperties( list );
        list.Add(new ViewModelPropertyInfo( _familyProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo( _valueProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo( _isActiveProperty, false, false, false));
		list.Add(new ViewModelPropertyInfo( _isOnBoardProperty, false, false, false));
    }
	
	protected override void FillCommands( List<ViewModelCommandInfo> list )
    {
		base.FillCommands( list );
        list.Add(new ViewModelCommandInfo("Play", this.Play ));
    }

    public override void Write(ISerializerStream stream)
    {
		base.Write( stream );
        stream.SerializeInt( "family", family );
        // Here value is the card's property, not the setter keyword, so the card's own value is
        // written.
        stream.SerializeInt( "value", value );
        stream.SerializeBool( "isActive", isActive );
        stream.SerializeBool( "isOnBoard", isOnBoard );
    }

    public override void Read(ISerializerStream stream)
    {
		base.Read( stream );
        // Assigned through the setters in the same key order that Write uses.
        family = stream.DeserializeInt( "family" );
        value = stream.DeserializeInt( "value" );
        isActive = stream.DeserializeBool( "isActive" );
        isOnBoard = stream.DeserializeBool( "isOnBoard" );
    }
}
