/*
 * Abstract controller base for LeaderboardViewModel: CreateEmpty supplies the concrete view model,
 * Initialize casts it and hands off to the subclass's InitializeLeaderboard, and two injected
 * controllers are available to subclasses.
 */
using Invert.Common;
using Invert.Core.GraphDesigner;
using Invert.MVVM;
using Invert.uFrame.Editor;
using Invert.uFrame.MVVM;
using UnityEngine;
using System.Xml.Serialization;
using uFrame.IOC;


public abstract class LeaderboardControllerBase : Controller
{
    public abstract void InitializeLeaderboard(LeaderboardViewModel leaderboard);

    [Inject]
    public LobbyManagerController LobbyManagerController { get; set; }
    
    [Inject]
    public LeaderboardPlayerController LeaderboardPlayerController { get; set; }
    
    public override ViewModel CreateEmpty()
    {
        return new LeaderboardViewModel();
    }

    public virtual LeaderboardViewModel CreateLeaderboard()
    {
        return (LeaderboardViewModel)Create();
    }

    public override void Initialize(ViewModel viewModel)
    {
        // A view model of any other type throws InvalidCastException at this cast.
        InitializeLeaderboard((LeaderboardViewModel)viewModel);
    }

    /// <summary>
    /// Does nothing unless overridden, and the same holds for Search.
    /// </summary>
    public virtual void GetLeaderboard(LeaderboardViewModel leaderboard)
    {
    }

    public virtual void Search(LeaderboardViewModel leaderboard,  string arg )
    {
    }
}
