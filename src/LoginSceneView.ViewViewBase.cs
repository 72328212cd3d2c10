/*
 * Declares a login-scene view that binds the scene model's screens collection to child views. When
 * bound, each MenuScreenViewModel added to the collection gets a view from CreatescreensView. That
 * view is parented under _screensContainer when one is assigned. Optionally, views already present
 * in the scene are matched first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Invert.Common;
using Invert.Data;
using Invert.MVC;
using Invert.UIToolkit;

public class LoginSceneViewViewBase : LoginSceneViewBase
{
    public LoginSceneViewViewBase() : base()
    {

    }

    [UnityEngine.HideInInspector]
public List<MenuScreenViewBase> _screensList;

    [UFGroup("screens")]        [UnityEngine.HideInInspector]
public bool _screensSceneFirst;

    [UFGroup("screens")]        [UnityEngine.HideInInspector]
public Transform _screensContainer;

    [UFToggleGroup("screens")]        [UnityEngine.HideInInspector]
public bool _Bindscreens = true;
    
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<LoginSceneController>());
    }

    public virtual ViewBase CreatescreensView(MenuScreenViewModel value) { return InstantiateView(value); }
    

    public override void Bind()
    {
            base.Bind();
            
            if (_Bindscreens)
             {
                 // The final false argument is passed straight through to BindToViewCollection.
                 // The collection comes from the LoginScene model's _screensProperty.
                 var collectionScreensScreens = ViewBindings.BindToViewCollection<MenuScreenViewModel>(this, () =>  LoginScene._screensProperty, false);
                 
                 // With no container assigned, SetParent is skipped and created views keep the
                 // default placement chosen by the binding.
                 if (_screensContainer == null) { }
                 else
                 {
                    collectionScreensScreens.SetParent(_screensContainer);
                 }

                 // ViewFirst is enabled only when the inspector flag is set, so scene-placed
                 // screen views are taken into account before new ones are created.
                 if (_screensSceneFirst)
                 {
                     collectionScreensScreens.ViewFirst();
                 }
                
                 // Routes view creation through the virtual CreatescreensView, so a subclass can
                 // override how each screen view is made.
                 collectionScreensScreens
                     .SetCreateHandler((viewModel) => CreatescreensView(viewModel as MenuScreenViewModel));
             }
            
    }

    protected override void Apply()
    {
        base.Apply();
        // Clears the scene model's Dirty flag once the base Apply has run.
        LoginScene.Dirty = false;
    }
}
