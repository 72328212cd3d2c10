using UnityEngine;

public class OfflineTchatViewViewBase : OfflineTchatViewBase
{
    
    
    [UFRequireInstanceMethod("textChanged")]
    [HideInInspector()]
    [UFToggleGroup("text")]
    public bool _Bindtext = true;
    
    /// <summary>
    /// Creates a view model for this view to bind to
    /// </summary>
    /// <returns></returns>
    public override ViewModel CreateModel()
    {
        
        return this.RequestViewModel(GameManager.Container.Resolve<OfflineTchatController>());
    }
    
    /// <summary>
    /// Called when the source property changes.
    /// </summary>
    /// <param name="value"></param>
    public virtual void textChanged(string value)
    {
    }
    
    /// <summary>
    /// Empty method called in awake to set up custom binding code.
    /// </summary>
    public override void Bind()
    {
        
        // Call base.Bind() to avoid breaking cross references and event subscriptions.
        base.Bind();
        if ((this._Bindtext == true))
        {
            ViewBindings.BindProperty<string>(this, () => OfflineTchat._textProperty, this.textChanged);
        }
    }
    
    /// <summary>
    /// This will be called each time Commit() is invoked on this View. By default
    /// this will be called in Update().
    /// </summary>
    protected override void Apply()
    {
        
        // Call base.Apply() to push data to subviews before
        // Setting the OfflineTchat.Dirty flag to false
        base.Apply();
        this.OfflineTchat.Dirty = false;
    }
}
