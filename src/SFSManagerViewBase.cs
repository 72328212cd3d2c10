/*
 * Base view for the server connection manager. It exposes no inspector properties, so
 * initialization sets nothing, and its Execute methods forward login, event, room and quit actions
 * to commands on the view model resolved from the registered controller.
 */
using UnityEngine;
using System;
 
[DiagramInfo("Ronda")]
public abstract class SFSManagerViewBase : ViewBase
{




    public override string DefaultIdentifier
    {
        get { return "SFSManager"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(SFSManagerViewModel); }
    }

    public override bool IsMultiInstance
    {
        get { return false; }
    }

    public SFSManagerViewModel SFSManager
    {
        get { return (SFSManagerViewModel)ViewModelObject; }
        set { ViewModelObject = value; }
    }

    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<SFSManagerController>(null, false));
    }

    /// <summary>
    /// Empty because this view has no inspector-bound properties to copy.
    /// </summary>
    protected override void InitializeViewModel(ViewModel viewModel)
    {

    }

    public virtual void ExecuteLoginRequest ()
    {
        this.ExecuteCommand(SFSManager.LoginRequest);
    }

    public virtual void ExecuteProcessEvents ()
    {
        this.ExecuteCommand(SFSManager.ProcessEvents);
    }

    public virtual void ExecutegetRoomList ()
    {
        this.ExecuteCommand(SFSManager.getRoomList);
    }

    /// <summary>
    /// The string argument reaches the view model's JoinGameRoom command unchanged.
    /// </summary>
    public virtual void ExecuteJoinGameRoom (String arg)
    {
        this.ExecuteCommand(SFSManager.JoinGameRoom, arg);
    }

    public virtual void ExecuteLostConnection ()
    {
        this.ExecuteCommand(SFSManager.LostConnection);
    }

    public virtual void ExecuteQuitApplication ()
    {
        this.ExecuteCommand(SFSManager.QuitApplication);
    }
}
