/*
 * Base view for the online Ronda game manager, built on RondaManagerViewBase. CreateModel resolves
 * the game manager controller that GameSceneManagerBase registers and requests a view model from
 * it. InitializeViewModel lets the base class set its properties first, then links the inspector's
 * connection, board and chat views and copies the turn, score and announce values. This view
 * declares no commands of its own.
 */
using UnityEngine;
using System;
 
[DiagramInfo("Ronda")]
public abstract class RondaGameManagerViewBase : RondaManagerViewBase
{
    [UFGroup("View Model Properties")]
    [HideInInspector]
public ViewBase _sfsManager;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public ViewBase _board;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public ViewBase _tchat;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public int _turnsLeft;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public int _PointsToWin;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public string _announce;



    public override string DefaultIdentifier
    {
        get { return "RondaGameManager"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(RondaGameManagerViewModel); }
    }

    public override bool IsMultiInstance
    {
        get { return false; }
    }

    public RondaGameManagerViewModel RondaGameManager
    {
        get { return (RondaGameManagerViewModel)ViewModelObject; }
        set { ViewModelObject = value; }
    }

    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<RondaGameManagerController>(null, false));
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        // Runs the base initializer first so inherited properties are set before the ones below.
        base.InitializeViewModel(viewModel);

        var rondaGameManager = (RondaGameManagerViewModel)viewModel;

        // A null reference or a view model of another type gives null, because of the as cast.
        rondaGameManager.sfsManager = _sfsManager == null ? null : _sfsManager.ViewModelObject as global::SFSManagerViewModel;
        rondaGameManager.board = _board == null ? null : _board.ViewModelObject as global::BoardViewModel;
        rondaGameManager.tchat = _tchat == null ? null : _tchat.ViewModelObject as global::TchatViewModel;
        // The ints and string are copied as set in the inspector, with no range check.
        rondaGameManager.turnsLeft = _turnsLeft;
        rondaGameManager.PointsToWin = _PointsToWin;
        rondaGameManager.announce = _announce;

    }



}
