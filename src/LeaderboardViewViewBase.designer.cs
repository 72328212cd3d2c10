using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardViewViewBase : LeaderboardViewBase
{
    
    
    [HideInInspector()]
    public System.Collections.Generic.List<LeaderboardPlayerViewBase> _playersList;
    
    [UFGroup("players")]
    [HideInInspector()]
    public bool _playersSceneFirst;
    
    [UFGroup("players")]
    [HideInInspector()]
    public UnityEngine.Transform _playersContainer;
    
    [HideInInspector()]
    public System.Collections.Generic.List<LeaderboardPlayerViewBase> _top3List;
    
    [UFGroup("top3")]
    [HideInInspector()]
    public bool _top3SceneFirst;
    
    [UFGroup("top3")]
    [HideInInspector()]
    public UnityEngine.Transform _top3Container;
    
    [UFToggleGroup("players")]
    [HideInInspector()]
    public bool _Bindplayers = true;
    
    [HideInInspector()]
    [UFToggleGroup("top3")]
    public bool _Bindtop3 = true;
    
    /// <summary>
    /// Creates a view model for this view to bind to
    /// </summary>
    /// <returns></returns>
    public override ViewModel CreateModel()
    {
        
        return this.RequestViewModel(GameManager.Container.Resolve<LeaderboardController>());
    }
    
    /// <summary>
    /// Called when an item is added to the Players collection.
    /// </summary>
    /// <param name="item">The view that was added.</param>
    public virtual void playersAdded(LeaderboardPlayerViewBase item)
    {
        this._playersList.Add(item);
    }
    
    /// <summary>
    /// Called when an item is removed from the Players collection.
    /// </summary>
    /// <param name="item">The view that was removed.</param>
    public virtual void playersRemoved(LeaderboardPlayerViewBase item)
    {
        this._playersList.Remove(item);
        if ((item != null))
        {
            if ((item.gameObject != null))
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }
        }
    }
    
    /// <summary>
    /// Called when an item is added to the Top3 collection.
    /// </summary>
    /// <param name="item">The view that was added.</param>
    public virtual void top3Added(LeaderboardPlayerViewBase item)
    {
        this._top3List.Add(item);
    }
    
    /// <summary>
    /// Empty method called in awake to set up custom binding code.
    /// </summary>
    public override void Bind()
    {
        
        // Call base.Bind() to avoid breaking cross references and event subscriptions.
        base.Bind();
        if ((this._Bindplayers == true))
        {
            ModelViewModelCollectionBinding collectionBinding = ViewBindings.BindToViewCollection<LeaderboardPlayerViewModel>(this, () => Leaderboard._playersProperty, false);
            if ((this._playersContainer == null))
            {
            }
            else
            {
                collectionBinding.SetParent(this._playersContainer);
            }
            if ((this._playersSceneFirst == true))
            {
                collectionBinding.ViewFirst();
            }
            collectionBinding.SetAddHandler(delegate(ViewBase item)
                        {
                            this.playersAdded((item as LeaderboardPlayerViewBase));
                        });
            collectionBinding.SetRemoveHandler(delegate(ViewBase item)
                        {
                            this.playersRemoved((item as LeaderboardPlayerViewBase));
                        });
        }
        if ((this._Bindtop3 == true))
        {
            ModelViewModelCollectionBinding collectionBinding = ViewBindings.BindToViewCollection<LeaderboardPlayerViewModel>(this, () => Leaderboard._top3Property, false);
            if ((this._top3Container == null))
            {
            }
            else
            {
                collectionBinding.SetParent(this._top3Container);
            }
            if ((this._top3SceneFirst == true))
            {
                collectionBinding.ViewFirst();
            }
            collectionBinding.SetAddHandler(delegate(ViewBase item)
                        {
                            this.top3Added((item as LeaderboardPlayerViewBase));
                        });
        }
    }
    
    /// <summary>
    /// This will be called each time Commit() is invoked on this View. By default
    /// this will be called in Update().
    /// </summary>
    protected override void Apply()
    {
        
        // Call base.Apply() to push data to subviews before
        // Setting the Leaderboard.Dirty flag to false
        base.Apply();
        this.Leaderboard.Dirty = false;
    }
}
