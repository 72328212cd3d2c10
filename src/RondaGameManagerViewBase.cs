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
        base.InitializeViewModel(viewModel);

        var view = (RondaGameManagerViewModel)viewModel;

        view.sfsManager = _sfsManager == null ? null : _sfsManager.ViewModelObject as global::SFSManagerViewModel;
        view.board = _board == null ? null : _board.ViewModelObject as global::BoardViewModel;
        view.tchat = _tchat == null ? null : _tchat.ViewModelObject as global::TchatViewModel;
        view.turnsLeft = _turnsLeft;
        view.PointsToWin = _PointsToWin;
        view.announce = _announce;

    }



}
