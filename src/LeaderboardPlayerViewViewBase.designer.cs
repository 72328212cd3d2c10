using UnityEngine;

public class LeaderboardPlayerViewViewBase : LeaderboardPlayerViewBase
{
    
    
    [HideInInspector()]
    [UFToggleGroup("username")]
    [UFRequireInstanceMethod("usernameChanged")]
    public bool _Bindusername = true;
    
    [UFRequireInstanceMethod("pointsChanged")]
    [HideInInspector()]
    [UFToggleGroup("points")]
    public bool _Bindpoints = true;
    
    [UFRequireInstanceMethod("positionChanged")]
    [HideInInspector()]
    [UFToggleGroup("position")]
    public bool _Bindposition = true;
    
    [UFRequireInstanceMethod("avatarIndexChanged")]
    [UFToggleGroup("avatarIndex")]
    [HideInInspector()]
    public bool _BindavatarIndex = true;
    
    /// <summary>
    /// Creates a view model for this view to bind to
    /// </summary>
    /// <returns></returns>
    public override ViewModel CreateModel()
    {
        
        return this.RequestViewModel(GameManager.Container.Resolve<LeaderboardPlayerController>());
    }
    
    /// <summary>
    /// Called when the source property changes.
    /// </summary>
    /// <param name="value"></param>
    public virtual void usernameChanged(string value)
    {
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
    public virtual void positionChanged(int value)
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
        if ((this._Bindusername == true))
        {
            ViewBindings.BindProperty<string>(this, () => LeaderboardPlayer._usernameProperty, this.usernameChanged);
        }
        if ((this._Bindpoints == true))
        {
            ViewBindings.BindProperty<int>(this, () => LeaderboardPlayer._pointsProperty, this.pointsChanged);
        }
        if ((this._Bindposition == true))
        {
            ViewBindings.BindProperty<int>(this, () => LeaderboardPlayer._positionProperty, this.positionChanged);
        }
        if ((this._BindavatarIndex == true))
        {
            ViewBindings.BindProperty<int>(this, () => LeaderboardPlayer._avatarIndexProperty, this.avatarIndexChanged);
        }
    }
    
    /// <summary>
    /// This will be called each time Commit() is invoked on this View. By default
    /// this will be called in Update().
    /// </summary>
    protected override void Apply()
    {
        
        // Call base.Apply() to push data to subviews before
        // Setting the LeaderboardPlayer.Dirty flag to false
        base.Apply();
        this.LeaderboardPlayer.Dirty = false;
    }
}
