/*
 * Sign-up form view built on the menu-screen view. It initializes the menu-screen properties
 * first, then copies the inspector's credentials, error text and avatar list view into its view
 * model. Its two Execute methods forward the submit and cancel actions.
 */
using UnityEngine;
using System;
 
[DiagramInfo("Ronda")]
public abstract class SignUpScreenViewBase : global::MenuScreenViewBase
{
    [UFGroup("View Model Properties")]
    [HideInInspector]
public string _username;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public string _password;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public string _errorMessage;
    [UFGroup("View Model Properties")]
    [HideInInspector]
public ViewBase _avatarsList;



    public override string DefaultIdentifier
    {
        get { return "SignUpScreen"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(SignUpScreenViewModel); }
    }

    public override bool IsMultiInstance
    {
        get { return true; }
    }

    public SignUpScreenViewModel SignUpScreen
    {
        get { return (SignUpScreenViewModel)ViewModelObject; }
        set { ViewModelObject = value; }
    }

    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<SignUpScreenController>(null, false));
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        // The base call sets the shared menu-screen properties before the sign-up fields below.
        base.InitializeViewModel(viewModel);

        var signUpScreen = (SignUpScreenViewModel)viewModel;

        signUpScreen.username = _username;
        signUpScreen.password = _password;
        signUpScreen.errorMessage = _errorMessage;
        // Null when no avatar list view is set or when its view model is not an
        // AvatarsListViewModel.
        signUpScreen.avatarsList = _avatarsList == null ? null : _avatarsList.ViewModelObject as global::AvatarsListViewModel;

    }

    public virtual void ExecuteSubmit ()
    {
        this.ExecuteCommand(SignUpScreen.Submit);
    }

    public virtual void ExecuteCancel ()
    {
        this.ExecuteCommand(SignUpScreen.Cancel);
    }
}
