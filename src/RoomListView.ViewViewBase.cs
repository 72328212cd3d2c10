/*
 * Declares the room list view base, which binds the model's rooms collection to RoomViewBase
 * views. Views are made by CreateroomsView and can be parented under _roomsContainer. They are
 * tracked in _roomsList through add and remove handlers that subclasses can override. Removal also
 * destroys the room's GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Invert.Common;
using Invert.Data;
using Invert.MVC;
using Invert.UIToolkit;

public class RoomListViewViewBase : RoomListViewBase
{
    public RoomListViewViewBase() : base()
    {

    }

    [UnityEngine.HideInInspector]
public List<RoomViewBase> _roomsList;

    [UFGroup("rooms")]        [UnityEngine.HideInInspector]
public bool _roomsSceneFirst;

    [UFGroup("rooms")]        [UnityEngine.HideInInspector]
public Transform _roomsContainer;

    [UFToggleGroup("rooms")]        [UnityEngine.HideInInspector]
public bool _Bindrooms = true;
    
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<RoomListController>());
    }

    /// <summary>
    /// Records each room view the binding adds, so _roomsList follows the bound collection.
    /// </summary>
    public virtual void roomsAdded(RoomViewBase item) { _roomsList.Add(item); }
    

    /// <summary>
    /// The view leaves the list even when it is null. The null checks then guard the Destroy call.
    /// </summary>
    public virtual void roomsRemoved(RoomViewBase item)
    {
         _roomsList.Remove(item);
         
         if (item != null && item.gameObject != null)
         {
            Destroy(item.gameObject);
         }
        
    }
    public virtual ViewBase CreateroomsView(RoomViewModel value) { return InstantiateView(value); }
    

    public override void Bind()
    {
            base.Bind();
            
            if (_Bindrooms)
             {
                 // Binds to the RoomList model's _roomsProperty, so adds and removes in that
                 // collection drive the handlers below.
                 var collectionRoomsRooms = ViewBindings.BindToViewCollection<RoomViewModel>(this, () =>  RoomList._roomsProperty, false);
                 
                 if (_roomsContainer == null) { }
                 else
                 {
                    collectionRoomsRooms.SetParent(_roomsContainer);
                 }

                 if (_roomsSceneFirst)
                 {
                     collectionRoomsRooms.ViewFirst();
                 }
                
                 // The handlers cast with as, so an item that is not a RoomViewBase reaches
                 // roomsAdded or roomsRemoved as null.
                 collectionRoomsRooms
                     .SetAddHandler((item) => roomsAdded(item as RoomViewBase))
                     .SetRemoveHandler((item) => roomsRemoved(item as RoomViewBase))
                     .SetCreateHandler((viewModel) => CreateroomsView(viewModel as RoomViewModel));
             }
            
    }

    protected override void Apply()
    {
        base.Apply();
        RoomList.Dirty = false;
    }
}
