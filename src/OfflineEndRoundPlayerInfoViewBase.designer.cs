using UnityEngine;

public class OfflineEndRoundPlayerInfoViewBase : OfflinePlayerViewBase
{
    
    
    [UFRequireInstanceMethod("pointsChanged")]
    [UFToggleGroup("points")]
    [HideInInspector()]
    public bool _Bindpoints = true;
    
    [UFToggleGroup("avatarIndex")]
    [UFRequireInstanceMethod("avatarIndexChanged")]
    [HideInInspector()]
    public bool _BindavatarIndex = true;
    
    /// <summary>
    /// Creates a view model for this view to bind to
    /// </summary>
    /// <returns></returns>
    public override ViewModel CreateModel()
    {
        
        return this.RequestViewModel(GameManager.Container.Resolve<OfflinePlayerController>());
    }
    
    /// <summary>
    /// Called when the source property changes.
    /// </summary>
    /// <param name="value"></param>
    public virtual void pointsChanged(int value)
    {
    }
    
    /// <summary>
    /// Called when the source property changes.
    /// </summary>
    /// <param name="value"></param>
    public virtual void avatarIndexChanged(int value)
    {
    }
    
    /// <summary>
    /// Empty method called in awake to set up custom binding code.
    /// </summary>
    public override void Bind()
    {
        
        // Call base.Bind() to avoid breaking cross references and event subscriptions.
        base.Bind();
        if ((this._Bindpoints == true))
        {
            ViewBindings.BindProperty<int>(this, () => OfflinePlayer._pointsProperty, this.pointsChanged);
        }
        if ((this._BindavatarIndex == true))
        {
            ViewBindings.BindProperty<int>(this, () => OfflinePlayer._avatarIndexProperty, this.avatarIndexChanged);
        }
    }
    
    /// <summary>
    /// This will be called each time Commit() is invoked on this View. By default
    /// this will be called in Update().
    /// </summary>
    protected override void Apply()
    {
        
        // Call base.Apply() to push data to subviews before
        // Setting the OfflinePlayer.Dirty flag to false
        base.Apply();
        this.OfflinePlayer.Dirty = false;
    }
}
