/*
 * Abstract controller base for OfflineBoardViewModel: CreateEmpty yields the concrete view model,
 * and Initialize casts it and defers to the subclass's InitializeOfflineBoard. Injected
 * game-manager and card controllers are available to subclasses.
 */
using Invert.Common;
using Invert.Core.GraphDesigner;
using Invert.MVVM;
using Invert.uFrame.Editor;
using Invert.uFrame.MVVM;
using UnityEngine;
using System.Xml.Serialization;
using uFrame.IOC;


public abstract class OfflineBoardControllerBase : Controller
{
    public abstract void InitializeOfflineBoard(OfflineBoardViewModel offlineBoard);

    [Inject]
    public RondaOfflineGameManagerController RondaOfflineGameManagerController { get; set; }
    
    [Inject]
    public OfflineCardController OfflineCardController { get; set; }
    
    public override ViewModel CreateEmpty()
    {
        return new OfflineBoardViewModel();
    }

    public virtual OfflineBoardViewModel CreateOfflineBoard()
    {
        return (OfflineBoardViewModel)Create();
    }

    public override void Initialize(ViewModel viewModel)
    {
        InitializeOfflineBoard((OfflineBoardViewModel)viewModel);
    }

    /// <summary>
    /// Does nothing unless overridden; the card view model arrives as arg alongside the board it
    /// targets.
    /// </summary>
    public virtual void AddCard(OfflineBoardViewModel offlineBoard, OfflineCardViewModel arg )
    {
    }
}
