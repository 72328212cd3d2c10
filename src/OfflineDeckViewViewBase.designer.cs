using UnityEngine;

public class OfflineDeckViewViewBase : OfflineDeckViewBase
{
    
    
    /// <summary>
    /// Creates a view model for this view to bind to
    /// </summary>
    /// <returns></returns>
    public override ViewModel CreateModel()
    {
        
        return this.RequestViewModel(GameManager.Container.Resolve<OfflineDeckController>());
    }
    
    /// <summary>
    /// Empty method called in awake to set up custom binding code.
    /// </summary>
    public override void Bind()
    {
        
        // Call base.Bind() to avoid breaking cross references and event subscriptions.
        base.Bind();
    }
    
    /// <summary>
    /// This will be called each time Commit() is invoked on this View. By default
    /// this will be called in Update().
    /// </summary>
    protected override void Apply()
    {
        
        // Call base.Apply() to push data to subviews before
        // Setting the OfflineDeck.Dirty flag to false
        base.Apply();
        this.OfflineDeck.Dirty = false;
    }
}
