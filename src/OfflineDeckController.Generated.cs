/*
 * Abstract controller base for OfflineDeckViewModel: CreateEmpty supplies the concrete type,
 * CreateOfflineDeck casts what Create returns, and Initialize casts then hands off to the
 * subclass's InitializeOfflineDeck.
 */
using Invert.Common;
using Invert.Core.GraphDesigner;
using Invert.MVVM;
using Invert.uFrame.Editor;
using Invert.uFrame.MVVM;
using UnityEngine;
using System.Xml.Serialization;
using uFrame.IOC;


public abstract class OfflineDeckControllerBase : Controller
{
    public abstract void InitializeOfflineDeck(OfflineDeckViewModel offlineDeck);

    [Inject]
    public RondaOfflineGameManagerController RondaOfflineGameManagerController { get; set; }
    
    [Inject]
    public OfflineCardController OfflineCardController { get; set; }
    
    public override ViewModel CreateEmpty()
    {
        return new OfflineDeckViewModel();
    }

    public virtual OfflineDeckViewModel CreateOfflineDeck()
    {
        return (OfflineDeckViewModel)Create();
    }

    public override void Initialize(ViewModel viewModel)
    {
        // Passing a view model of any other type throws InvalidCastException at this cast.
        InitializeOfflineDeck((OfflineDeckViewModel)viewModel);
    }
}
