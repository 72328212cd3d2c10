/*
 * Holds a leaderboard made of two collections of LeaderboardPlayerViewModel entries, players and
 * top3, plus GetLeaderboard and Search commands. The constructor subscribes a handler to each
 * collection that points added entries' ParentLeaderboard at this object and clears it on removed
 * entries; Unbind detaches both handlers. WireCommands builds the two commands from a
 * LeaderboardControllerBase. Write stores both collections as arrays, and Read refills them
 * through the setters, which re-links every read entry to this leaderboard.
 */
using Invert.Core.GraphDesigner;
using System.Collections;
using System.Collections.Generic;
using Invert.MVVM;
using System.Linq;

[DiagramInfo("Ronda")]
public class LeaderboardViewModel : ViewModel
{
    /// <summary>
    /// Readonly, so the setters replace contents rather than the collection object, and the
    /// handlers attached in the constructor stay attached.
    /// </summary>
    public readonly ModelCollection<LeaderboardPlayerViewModel> _playersProperty;
    public readonly ModelCollection<LeaderboardPlayerViewModel> _top3Property;
	private ICommand _GetLeaderboard;
	private ICommand _Search;
	private LobbyManagerViewModel _ParentLobbyManager;
	
    public LeaderboardViewModel()
    {
        _playersProperty = new ModelCollection<LeaderboardPlayerViewModel>( this, "players" );
        // Subscribed right after creation, so every later change, including those made by the
        // setters and by Read, updates the entries' parent link.
        _playersProperty.CollectionChangedWith += playersCollectionChanged;
        _top3Property = new ModelCollection<LeaderboardPlayerViewModel>( this, "top3" );
        _top3Property.CollectionChangedWith += top3CollectionChanged;
    }

    public LeaderboardViewModel(LeaderboardControllerBase controller)
        : this()
    {
        this.Controller = controller;
    }

    public virtual ICollection<LeaderboardPlayerViewModel> players
    {
        get
        {
            return _playersProperty;
        }
        set
        {
            // Clear then AddRange keeps the same collection object; removed entries lose their
            // parent link and the supplied ones gain it through the change handler.
            _playersProperty.Clear();
            _playersProperty.AddRange( value );
        }
    }

    public virtual ICollection<LeaderboardPlayerViewModel> top3
    {
        get
        {
            return _top3Property;
        }
        set
        {
            _top3Property.Clear();
            _top3Property.AddRange( value );
        }
    }

	public virtual ICommand GetLeaderboard
	{
		get
		{
			return _GetLeaderboard;
		}
		set
		{
			_GetLeaderboard = value;
		}
	}

	public virtual ICommand Search
	{
		get
		{
			return _Search;
		}
		set
		{
			_Search = value;
		}
	}

	public virtual LobbyManagerViewModel ParentLobbyManager
	{
		get
		{
			return _ParentLobbyManager;
		}
		set
		{
			_ParentLobbyManager = value;
		}
	}
	
	protected override void WireCommands( Controller controller  )
	{
		// The controller must be a LeaderboardControllerBase, because c is dereferenced at once
		// when both commands are built.
		var c = controller as LeaderboardControllerBase;
		GetLeaderboard = new CommandWithSender<LeaderboardViewModel>(this, c.GetLeaderboard, null );
		// Like GetLeaderboard, Search passes this view model as sender, and it also carries a
		// string argument to c.Search.
		Search = new CommandWithSenderAndArgument<LeaderboardViewModel, string >(this, c.Search );
	}
	
	public override void Unbind()
	{
		base.Unbind();
        // Detaching after base.Unbind means later collection changes no longer touch the entries'
        // ParentLeaderboard.
        _playersProperty.CollectionChangedWith -= playersCollectionChanged;
        _top3Property.CollectionChangedWith -= top3CollectionChanged;
	}

    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
		base.FillProperties( list );
        // The two true flags set these collections apart from the plain-value properties, which
        // are registered with false throughout.
        list.Add(new ViewModelPropertyInfo( _playersProperty, true, true, false));
        list.Add(new ViewModelPropertyInfo( _top3Property, true, true, false));
    }
	
	protected override void FillCommands( List<ViewModelCommandInfo> list )
    {
		base.FillCommands( list );
        list.Add(new ViewModelCommandInfo("GetLeaderboard", this.GetLeaderboard ));
        list.Add(new ViewModelCommandInfo("Search", this.Search ));
    }

	
    /// <summary>
    /// Old items are unlinked before new ones are linked, so an entry that is both removed and
    /// added in one change ends up pointing at this leaderboard.
    /// </summary>
    private void playersCollectionChanged(ModelCollectionChangeEventWith<LeaderboardPlayerViewModel> args)
    {
        foreach (var item in args.OldItemsOfT)
        {
            item.ParentLeaderboard = null;
        }
        foreach (var item in args.NewItemsOfT)
        {
            item.ParentLeaderboard = this;
        }
    }

    /// <summary>
    /// Same linking as for players. An entry held by both collections has a single
    /// ParentLeaderboard field, so removing it from either collection sets the link to null even
    /// while the entry stays in the other.
    /// </summary>
    private void top3CollectionChanged(ModelCollectionChangeEventWith<LeaderboardPlayerViewModel> args)
    {
        foreach (var item in args.OldItemsOfT)
        {
            item.ParentLeaderboard = null;
        }
        foreach (var item in args.NewItemsOfT)
        {
            item.ParentLeaderboard = this;
        }
    }

    public override void Write(ISerializerStream stream)
    {
		base.Write( stream );
        // Written after base.Write in the order Read expects: players first, then top3.
        stream.SerializeArray<LeaderboardPlayerViewModel>( "players", players );
        stream.SerializeArray<LeaderboardPlayerViewModel>( "top3", top3 );
    }

    public override void Read(ISerializerStream stream)
    {
		base.Read( stream );
        // ToList materializes the read sequence before the setter clears and refills the
        // collection, and the refill sets each read entry's ParentLeaderboard to this.
        players = stream.DeserializeObjectArray<LeaderboardPlayerViewModel>( "players" ).ToList();
        top3 = stream.DeserializeObjectArray<LeaderboardPlayerViewModel>( "top3" ).ToList();
    }
}
