/*
 * Holds one leaderboard entry: a username, a points total, a position and an avatar index. Each
 * value lives in its own P<T> property object, created with the same string key that Write and
 * Read use for it. The public properties only forward to each object's Value. ParentLeaderboard is
 * neither registered nor serialized; LeaderboardViewModel sets it when the entry is added to or
 * removed from its players or top3 collection.
 */
using Invert.Core.GraphDesigner;
using System.Collections.Generic;
using Invert.MVVM;

[DiagramInfo("Ronda")]
public class LeaderboardPlayerViewModel : ViewModel
{
    /// <summary>
    /// Created once in the parameterless constructor and readonly, so they are never replaced;
    /// every other constructor must chain to that one or these stay null.
    /// </summary>
    public readonly P<string> _usernameProperty;
    public readonly P<int> _pointsProperty;
    public readonly P<int> _positionProperty;
    public readonly P<int> _avatarIndexProperty;
	/// <summary>
	/// Back-reference kept out of FillProperties and Write/Read, so after a read it is set again
	/// only by a containing leaderboard's collection handlers.
	/// </summary>
	private LeaderboardViewModel _ParentLeaderboard;
	
    public LeaderboardPlayerViewModel()
    {
        _usernameProperty = new P<string>( this, "username" );
        _pointsProperty = new P<int>( this, "points" );
        _positionProperty = new P<int>( this, "position" );
        _avatarIndexProperty = new P<int>( this, "avatarIndex" );
    }

    /// <summary>
    /// Chaining to this() builds the property objects before the controller is attached.
    /// </summary>
    public LeaderboardPlayerViewModel(LeaderboardPlayerControllerBase controller)
        : this()
    {
        this.Controller = controller;
    }
	
	public virtual string username
	{
		get
		{
			return _usernameProperty.Value;
		}
		set
		{
		    _usernameProperty.Value = value;
		}
	}


	public virtual int points
	{
		get
		{
			return _pointsProperty.Value;
		}
		set
		{
		    _pointsProperty.Value = value;
		}
	}


	public virtual int position
	{
		get
		{
			return _positionProperty.Value;
		}
		set
		{
		    _positionProperty.Value = value;
		}
	}


	public virtual int avatarIndex
	{
		get
		{
			return _avatarIndexProperty.Value;
		}
		set
		{
		    _avatarIndexProperty.Value = value;
		}
	}

	public virtual LeaderboardViewModel ParentLeaderboard
	{
		get
		{
			return _ParentLeaderboard;
		}
		set
		{
			_ParentLeaderboard = value;
		}
	}
	
	/// <summary>
	/// No commands are declared for an entry, so there is nothing to bind to the controller.
	/// </summary>
	protected override void WireCommands( Controller controller  )
	{
	}
	
	public override void Unbind()
	{
		base.Unbind();
	}

    protected override void FillProperties(List<ViewModelPropertyInfo> list)
    {
		base.FillProperties( list );
        // Registered in the same order in which Write and Read handle the values.
        list.Add(new ViewModelPropertyInfo( _usernameProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo( _pointsProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo( _positionProperty, false, false, false));
        list.Add(new ViewModelPropertyInfo( _avatarIndexProperty, false, false, false));
    }
	
	protected override void FillCommands( List<ViewModelCommandInfo> list )
    {
		base.FillCommands( list );
    }

    public override void Write(ISerializerStream stream)
    {
		base.Write( stream );
        // These keys match the names given to the property objects in the constructor, and each
        // must match its counterpart in Read.
        stream.SerializeString( "username", username );
        stream.SerializeInt( "points", points );
        stream.SerializeInt( "position", position );
        stream.SerializeInt( "avatarIndex", avatarIndex );
    }

    public override void Read(ISerializerStream stream)
    {
		base.Read( stream );
        // Assigning through the public setters stores each value into its property object just as
        // an ordinary set does; base.Read runs first.
        username = stream.DeserializeString( "username" );
        points = stream.DeserializeInt( "points" );
        position = stream.DeserializeInt( "position" );
        avatarIndex = stream.DeserializeInt( "avatarIndex" );
    }
}
