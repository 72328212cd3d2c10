/*
 * Login form view built on the menu-screen view. It initializes the menu-screen properties first
 * and then copies the username, password and error text set in the inspector into its view model.
 * Its three Execute methods forward login, sign-up and Facebook actions to commands on that model.
 */
using UnityEngine;
using System;
 
[DiagramInfo("Ronda")]
public abstract class LoginScreenViewBase : global::MenuScreenViewBase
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



    public override string DefaultIdentifier
    {
        get { return "LoginScreen"; }
    }

    public override Type ViewModelType
    {
        get { return typeof(LoginScreenViewModel); }
    }

    public override bool IsMultiInstance
    {
        // True: each login screen view can hold its own view model, unlike the single-instance
        // scene views.
        get { return true; }
    }

    public LoginScreenViewModel LoginScreen
    {
        get { return (LoginScreenViewModel)ViewModelObject; }
        set { ViewModelObject = value; }
    }

    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<LoginScreenController>(null, false));
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        // The base call runs first so the shared menu-screen properties are set before the login
        // fields.
        base.InitializeViewModel(viewModel);

        var loginScreen = (LoginScreenViewModel)viewModel;

        // Inspector strings are copied as they are, including null or empty ones.
        loginScreen.username = _username;
        loginScreen.password = _password;
        loginScreen.errorMessage = _errorMessage;

    }

    public virtual void ExecuteLogin ()
    {
        this.ExecuteCommand(LoginScreen.Login);
    }

    public virtual void ExecuteOpenSignUp ()
    {
        this.ExecuteCommand(LoginScreen.OpenSignUp);
    }

    public virtual void ExecuteFacebookLogin ()
    {
        this.ExecuteCommand(LoginScreen.FacebookLogin);
    }
}
