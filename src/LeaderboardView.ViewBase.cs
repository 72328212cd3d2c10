/*
 * Declares the view base for the leaderboard as a whole. Its model comes from
 * LeaderboardController, and it exposes two commands, fetching the board and searching it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Invert.Data;
using Invert.MVC;
using Invert.UIToolkit;

[DiagramInfo("Ronda")]
public abstract class LeaderboardViewBase : ViewBase
{
    public override string DefaultIdentifier { get { return "Leaderboard"; } }
    

    public override Type ViewModelType { get { return typeof(LeaderboardViewModel); } }
    

    public override bool IsMultiInstance { get { return true; } }
    

    public LeaderboardViewModel Leaderboard { get { return (LeaderboardViewModel)ViewModelObject; } set { ViewModelObject = value; } }
    

    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<LeaderboardController>());
    }

    /// <summary>
    /// The model has no serialized view-model properties here, so there is nothing to copy.
    /// </summary>
    protected override void InitializeViewModel(ViewModel viewModel)
    {
    }

    public virtual void ExecuteGetLeaderboard()
    {
         this.ExecuteCommand(Leaderboard.GetLeaderboard);
    }
    

    /// <summary>
    /// The search text is passed through unchanged as the command argument.
    /// </summary>
    public virtual void ExecuteSearch(string arg)
    {
         this.ExecuteCommand(Leaderboard.Search, arg);
    }
    			
}
