/*
 * Declares the view base for one leaderboard player entry. On creation it resolves
 * LeaderboardPlayerController from GameManager.Container and asks it for a view model. It then
 * copies the four inspector-serialized values (username, points, position, avatar index) onto that
 * model.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Invert.Data;
using Invert.MVC;
using Invert.UIToolkit;

[DiagramInfo("Ronda")]
public abstract class LeaderboardPlayerViewBase : ViewBase
{
    public override string DefaultIdentifier { get { return "LeaderboardPlayer"; } }
    

    public override Type ViewModelType { get { return typeof(LeaderboardPlayerViewModel); } }
    

    /// <summary>
    /// Returning true marks this view as multi-instance, which fits a leaderboard that shows many
    /// player rows at once.
    /// </summary>
    public override bool IsMultiInstance { get { return true; } }
    

    /// <summary>
    /// Typed access to ViewModelObject. The getter casts, so it throws if the attached model is not
    /// a LeaderboardPlayerViewModel.
    /// </summary>
    public LeaderboardPlayerViewModel LeaderboardPlayer { get { return (LeaderboardPlayerViewModel)ViewModelObject; } set { ViewModelObject = value; } }
    
    [UnityEngine.HideInInspector]        [UFGroup("View Model Properties")]
public string _username;

    [UnityEngine.HideInInspector]        [UFGroup("View Model Properties")]
public int _points;

    [UFGroup("View Model Properties")]        [UnityEngine.HideInInspector]
public int _position;

    [UnityEngine.HideInInspector]        [UFGroup("View Model Properties")]
public int _avatarIndex;    

    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<LeaderboardPlayerController>());
    }

    /// <summary>
    /// Runs on the model from CreateModel. The hidden fields below become its starting values, so a
    /// scene-placed row shows its serialized data before any controller updates it.
    /// </summary>
    protected override void InitializeViewModel(ViewModel viewModel)
    {
            var item = (LeaderboardPlayerViewModel)viewModel;
            
            item.username = _username;
            
            item.points = _points;
            
            item.position = _position;
            
            item.avatarIndex = _avatarIndex;
            

    }

    				
}
