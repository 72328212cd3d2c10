/*
 * Abstract controller base for OfflineTchatViewModel. Besides the usual CreateEmpty and
 * cast-and-forward Initialize, it exposes the view model registered in the container and an
 * AddMessage command.
 */
using Invert.Common;
using Invert.Core.GraphDesigner;
using Invert.MVVM;
using Invert.uFrame.Editor;
using Invert.uFrame.MVVM;
using UnityEngine;
using System.Xml.Serialization;
using uFrame.IOC;


public abstract class OfflineTchatControllerBase : Controller
{
    public abstract void InitializeOfflineTchat(OfflineTchatViewModel offlineTchat);

    [Inject]
    public RondaOfflineGameManagerController RondaOfflineGameManagerController { get; set; }
    
    public virtual OfflineTchatViewModel OfflineTchat
    {
        // Resolves on every read instead of caching, so it returns whatever instance is registered
        // at that moment.
        get { return(Container.Resolve<OfflineTchatViewModel>(null, false)); }
    }
    
    public override ViewModel CreateEmpty()
    {
        return new OfflineTchatViewModel();
    }

    public virtual OfflineTchatViewModel CreateOfflineTchat()
    {
        return (OfflineTchatViewModel)Create();
    }

    public override void Initialize(ViewModel viewModel)
    {
        InitializeOfflineTchat((OfflineTchatViewModel)viewModel);
    }

    /// <summary>
    /// Unlike the other commands, this one takes no view model, and it is empty unless overridden.
    /// </summary>
    public virtual void AddMessage( string arg )
    {
    }
}
