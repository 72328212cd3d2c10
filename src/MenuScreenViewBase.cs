/*
 * Binds a view to a MenuScreenViewModel, requesting the model through the container-resolved
 * MenuScreenController and seeding its active flag from the hidden _active field.
 */
using System;
using UnityEngine;

[DiagramInfo("Ronda")]
public abstract class MenuScreenViewBase : ViewBase
{
    [UFGroup("View Model Properties")]
    	[HideInInspector]
    	public Boolean _active;

    public override string DefaultIdentifier { get { return "MenuScreen"; } }

    public override Type ViewModelType { get { return typeof(MenuScreenViewModel);} } 

    public override bool IsMultiInstance { get { return true; } } 

	public MenuScreenViewModel MenuScreen {
		// The hard cast throws if ViewModelObject holds a non-MenuScreenViewModel; null passes
		// through as null.
		get { return (MenuScreenViewModel)ViewModelObject; }
		set { ViewModelObject = value; }
	}

    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<MenuScreenController>());
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        var vm = (MenuScreenViewModel)viewModel;
        // Copies the field value once at initialization.
        vm.active = _active;
    }

}
