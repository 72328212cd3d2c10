/*
 * Base view for the room list. It links the inspector's selected-room view and active flag into
 * its view model, and its only command asks the view model to fetch all rooms.
 */
using UnityEngine;
using System;
 
[DiagramInfo("Ronda")]
public abstract class RoomListViewBase : ViewBase
{
    [UFGroup("View Model Properties")]
    [HideInInspector]
public ViewBase _currentSelection;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public bool _isActive;



    public override string DefaultIdentifier
    {
        get { return "RoomList"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(RoomListViewModel); }
    }

    public override bool IsMultiInstance
    {
        get { return false; }
    }

    public RoomListViewModel RoomList
    {
        get { return (RoomListViewModel)ViewModelObject; }
        set { ViewModelObject = value; }
    }

    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<RoomListController>(null, false));
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {

        var roomList = (RoomListViewModel)viewModel;

        // Null when no view is set or when that view's view model is not a RoomViewModel.
        roomList.currentSelection = _currentSelection == null ? null : _currentSelection.ViewModelObject as global::RoomViewModel;
        // Copied once at initialization; later inspector edits do not reach the model through this
        // method.
        roomList.isActive = _isActive;

    }

    public virtual void ExecuteGetAllRooms ()
    {
        this.ExecuteCommand(RoomList.GetAllRooms);
    }
}
