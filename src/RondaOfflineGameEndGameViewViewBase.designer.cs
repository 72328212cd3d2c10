using UnityEngine;

public class RondaOfflineGameEndGameViewViewBase : RondaOfflineGameManagerViewBase
{
    
    
    [UFToggleGroup("state")]
    [UFRequireInstanceMethod("stateChanged")]
    [HideInInspector()]
    public bool _Bindstate = true;
    
    /// <summary>
    /// Creates a view model for this view to bind to
    /// </summary>
    /// <returns></returns>
    public override ViewModel CreateModel()
    {
        
        return this.RequestViewModel(GameManager.Container.Resolve<RondaOfflineGameManagerController>());
    }
    
    /// <summary>
    /// Called when the source property changes.
    /// </summary>
    /// <param name="value"></param>
    public virtual void stateChanged(GameState value)
    {
    }
    
    /// <summary>
    /// Empty method called in awake to set up custom binding code.
    /// </summary>
    public override void Bind()
    {
        
        // Call base.Bind() to avoid breaking cross references and event subscriptions.
        base.Bind();
        if ((this._Bindstate == true))
        {
            ViewBindings.BindProperty<GameState>(this, () => RondaOfflineGameManager._stateProperty, this.stateChanged);
        }
    }
    
    /// <summary>
    /// This will be called each time Commit() is invoked on this View. By default
    /// this will be called in Update().
    /// </summary>
    protected override void Apply()
    {
        
        // Call base.Apply() to push data to subviews before
        // Setting the RondaOfflineGameManager.Dirty flag to false
        base.Apply();
        this.RondaOfflineGameManager.Dirty = false;
    }
}
