/*
 * Base view for one room entry. Several can exist at once, each with its own view model from the
 * room controller. Initialization copies nine inspector values into that model, and its single
 * command asks the room to be joined.
 */
using UnityEngine;
using System;
using System.Linq;
 
[DiagramInfo("Ronda")]
public abstract class RoomViewBase : ViewBase
{
    [UFGroup("View Model Properties")]
    [HideInInspector]
public string _roomName;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public string _creatorName;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public int _nbPlayers;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public string _level;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public int _nbPlayersMax;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public int _points;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public string _type;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public bool _isPrivate;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public string _password;



    public override string DefaultIdentifier
    {
        get { return "Room"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(RoomViewModel); }
    }

    public override bool IsMultiInstance
    {
        // True, so each room entry in a list can hold its own RoomViewModel.
        get { return true; }
    }

    public RoomViewModel Room
    {
        get { return (RoomViewModel)ViewModelObject; }
        set { ViewModelObject = value; }
    }

    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<RoomController>(null, false));
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {

        var room = (RoomViewModel)viewModel;

        // Each value is copied unchanged; nothing here checks that _nbPlayers stays within
        // _nbPlayersMax or that _password is set when _isPrivate is true.
        room.roomName = _roomName;
        room.creatorName = _creatorName;
        room.nbPlayers = _nbPlayers;
        room.level = _level;
        room.nbPlayersMax = _nbPlayersMax;
        room.points = _points;
        room.type = _type;
        room.isPrivate = _isPrivate;
        room.password = _password;

    }

    public virtual void ExecuteJoin ()
    {
        this.ExecuteCommand(Room.Join);
    }
}
