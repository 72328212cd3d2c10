/*
 * Base for the menu screen controller: Initialize casts the view model to MenuScreenViewModel and
 * hands it to the abstract InitializeMenuScreen.
 */
using UnityEngine;
 using Invert.Common;
using Invert.MVVM;

public abstract class MenuScreenControllerBase : Controller
{
    [Inject]
    public LoginSceneController LoginSceneController { get; set; }

    public virtual MenuScreenViewModel CreateMenuScreen()
    {
        return (MenuScreenViewModel)Create();
    }
    
    public override void Initialize( ViewModel viewModel )
    {
        InitializeMenuScreen((MenuScreenViewModel)viewModel);
    }

    public abstract void InitializeMenuScreen(MenuScreenViewModel menuScreen);
}
