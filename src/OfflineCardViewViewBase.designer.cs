using UnityEngine;

public class OfflineCardViewViewBase : OfflineCardViewBase
{
    
    
    [UFToggleGroup("family")]
    [UFRequireInstanceMethod("familyChanged")]
    [HideInInspector()]
    public bool _Bindfamily = true;
    
    [UFToggleGroup("value")]
    [HideInInspector()]
    [UFRequireInstanceMethod("valueChanged")]
    public bool _Bindvalue = true;
    
    [HideInInspector()]
    [UFRequireInstanceMethod("isActiveChanged")]
    [UFToggleGroup("isActive")]
    public bool _BindisActive = true;
    
    [HideInInspector()]
    [UFRequireInstanceMethod("isOnBoardChanged")]
    [UFToggleGroup("isOnBoard")]
    public bool _BindisOnBoard = true;
    
    /// <summary>
    /// Creates a view model for this view to bind to
    /// </summary>
    /// <returns></returns>
    public override ViewModel CreateModel()
    {
        
        return this.RequestViewModel(GameManager.Container.Resolve<OfflineCardController>());
    }
    
    /// <summary>
    /// Called when the source property changes.
    /// </summary>
    /// <param name="value"></param>
    public virtual void familyChanged(int value)
    {
    }
    
    /// <summary>
    /// Called when the source property changes.
    /// </summary>
    /// <param name="value"></param>
    public virtual void valueChanged(int value)
    {
    }
    
    /// <summary>
    /// Called when the source property changes.
    /// </summary>
    /// <param name="value"></param>
    public virtual void isActiveChanged(bool value)
    {
    }
    
    /// <summary>
    /// Called when the source property changes.
    /// </summary>
    /// <param name="value"></param>
    public virtual void isOnBoardChanged(bool value)
    {
    }
    
    /// <summary>
    /// Empty method called in awake to set up custom binding code.
    /// </summary>
    public override void Bind()
    {
        
        // Call base.Bind() to avoid breaking cross references and event subscriptions.
        base.Bind();
        if ((this._Bindfamily == true))
        {
            ViewBindings.BindProperty<int>(this, () => OfflineCard._familyProperty, this.familyChanged);
        }
        if ((this._Bindvalue == true))
        {
            ViewBindings.BindProperty<int>(this, () => OfflineCard._valueProperty, this.valueChanged);
        }
        if ((this._BindisActive == true))
        {
            ViewBindings.BindProperty<bool>(this, () => OfflineCard._isActiveProperty, this.isActiveChanged);
        }
        if ((this._BindisOnBoard == true))
        {
            ViewBindings.BindProperty<bool>(this, () => OfflineCard._isOnBoardProperty, this.isOnBoardChanged);
        }
    }
    
    /// <summary>
    /// This will be called each time Commit() is invoked on this View. By default
    /// this will be called in Update().
    /// </summary>
    protected override void Apply()
    {
        
        // Call base.Apply() to push data to subviews before
        // Setting the OfflineCard.Dirty flag to false
        base.Apply();
        this.OfflineCard.Dirty = false;
    }
}
