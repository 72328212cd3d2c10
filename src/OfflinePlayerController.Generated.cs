/*
 * Abstract controller base for OfflinePlayerViewModel with injected game-manager and card
 * controllers. Initialize casts the view model and forwards it to the subclass's
 * InitializeOfflinePlayer, and two virtual commands give subclasses entry points.
 */
using Invert.Common;
using Invert.Core.GraphDesigner;
using Invert.MVVM;
using Invert.uFrame.Editor;
using Invert.uFrame.MVVM;
using UnityEngine;
using System.Xml.Serialization;
using uFrame.IOC;


public abstract class OfflinePlayerControllerBase : Controller
{
    public abstract void InitializeOfflinePlayer(OfflinePlayerViewModel offlinePlayer);

    [Inject]
    public RondaOfflineGameManagerController RondaOfflineGameManagerController { get; set; }
    
    [Inject]
    public OfflineCardController OfflineCardController { get; set; }
    
    public override ViewModel CreateEmpty()
    {
        return new OfflinePlayerViewModel();
    }

    public virtual OfflinePlayerViewModel CreateOfflinePlayer()
    {
        return (OfflinePlayerViewModel)Create();
    }

    public override void Initialize(ViewModel viewModel)
    {
        InitializeOfflinePlayer((OfflinePlayerViewModel)viewModel);
    }

    /// <summary>
    /// Does nothing unless overridden; it receives the player and the card view model as arg.
    /// </summary>
    public virtual void PlayCard(OfflinePlayerViewModel offlinePlayer, OfflineCardViewModel arg )
    {
    }

    /// <summary>
    /// An empty hook that takes only the player view model.
    /// </summary>
    public virtual void UpdateCards(OfflinePlayerViewModel offlinePlayer)
    {
    }
}
