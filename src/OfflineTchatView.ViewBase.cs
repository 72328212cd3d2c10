/*
 * Declares the offline chat view base, a single-instance view whose model comes from
 * OfflineTchatController. It seeds the model's text and showMessages from serialized fields and
 * exposes an AddMessage command that takes a string.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Invert.Data;
using Invert.MVC;
using Invert.UIToolkit;

[DiagramInfo("Ronda")]
public abstract class OfflineTchatViewBase : ViewBase
{
    public override string DefaultIdentifier { get { return "OfflineTchat"; } }
    

    public override Type ViewModelType { get { return typeof(OfflineTchatViewModel); } }
    

    /// <summary>
    /// Returns false, so this view is single-instance, unlike the leaderboard views.
    /// </summary>
    public override bool IsMultiInstance { get { return false; } }
    

    public OfflineTchatViewModel OfflineTchat { get { return (OfflineTchatViewModel)ViewModelObject; } set { ViewModelObject = value; } }
    
    [UFGroup("View Model Properties")]        [UnityEngine.HideInInspector]
public string _text;

    [UnityEngine.HideInInspector]        [UFGroup("View Model Properties")]
public bool _showMessages;    

    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<OfflineTchatController>());
    }

    /// <summary>
    /// Copies the serialized text and showMessages flag onto the new model. No base call is made
    /// here.
    /// </summary>
    protected override void InitializeViewModel(ViewModel viewModel)
    {
            var item = (OfflineTchatViewModel)viewModel;
            
            item.text = _text;
            
            item.showMessages = _showMessages;
            

    }

    /// <summary>
    /// Passes the message string as the argument of the AddMessage command.
    /// </summary>
    public virtual void ExecuteAddMessage(string arg)
    {
         this.ExecuteCommand(OfflineTchat.AddMessage, arg);
    }
    			
}
