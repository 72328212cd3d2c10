/*
 * Abstract controller base for LeaderboardPlayerViewModel, built like the leaderboard base:
 * CreateEmpty gives the concrete type, and Initialize casts then hands off to the subclass's
 * InitializeLeaderboardPlayer.
 */
using Invert.Common;
using Invert.Core.GraphDesigner;
using Invert.MVVM;
using Invert.uFrame.Editor;
using Invert.uFrame.MVVM;
using UnityEngine;
using System.Xml.Serialization;
using uFrame.IOC;


public abstract class LeaderboardPlayerControllerBase : Controller
{
    public abstract void InitializeLeaderboardPlayer(LeaderboardPlayerViewModel leaderboardPlayer);

    [Inject]
    public LeaderboardController LeaderboardController { get; set; }
    
    public override ViewModel CreateEmpty()
    {
        return new LeaderboardPlayerViewModel();
    }

    public virtual LeaderboardPlayerViewModel CreateLeaderboardPlayer()
    {
        // Throws InvalidCastException if Create returns anything other than a
        // LeaderboardPlayerViewModel.
        return (LeaderboardPlayerViewModel)Create();
    }

    public override void Initialize(ViewModel viewModel)
    {
        InitializeLeaderboardPlayer((LeaderboardPlayerViewModel)viewModel);
    }
}
