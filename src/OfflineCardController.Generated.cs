/*
 * Abstract controller base for OfflineCardViewModel, wired to the player, board and deck
 * controllers through injection. CreateEmpty, CreateOfflineCard and Initialize follow the same
 * create-then-cast pattern as the other offline controllers, with Initialize forwarding to the
 * subclass's InitializeOfflineCard.
 */
using Invert.Common;
using Invert.Core.GraphDesigner;
using Invert.MVVM;
using Invert.uFrame.Editor;
using Invert.uFrame.MVVM;
using UnityEngine;
using System.Xml.Serialization;
using uFrame.IOC;


public abstract class OfflineCardControllerBase : Controller
{
    public abstract void InitializeOfflineCard(OfflineCardViewModel offlineCard);

    [Inject]
    public OfflinePlayerController OfflinePlayerController { get; set; }
    
    [Inject]
    public OfflineBoardController OfflineBoardController { get; set; }
    
    [Inject]
    public OfflineDeckController OfflineDeckController { get; set; }
    
    public override ViewModel CreateEmpty()
    {
        return new OfflineCardViewModel();
    }

    public virtual OfflineCardViewModel CreateOfflineCard()
    {
        return (OfflineCardViewModel)Create();
    }

    public override void Initialize(ViewModel viewModel)
    {
        InitializeOfflineCard((OfflineCardViewModel)viewModel);
    }

    /// <summary>
    /// Takes only the card view model and does nothing unless overridden.
    /// </summary>
    public virtual void Play(OfflineCardViewModel offlineCard)
    {
    }
}
