/*
 * Declares the login screen view base, a MenuScreenView whose model comes from
 * LoginScreenController. It seeds username, password and error message from serialized fields. It
 * also forwards every change of the model's error message to the overridable errorMessageChanged
 * hook. Buttons call ExecuteLogin, ExecuteOpenSignUp or ExecuteFacebookLogin, and each one runs
 * the matching command on the LoginScreen model.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Invert.Common;
using Invert.Data;
using Invert.MVC;
using Invert.UIToolkit;

public class LoginScreenViewViewBase : MenuScreenView
{
    public LoginScreenViewViewBase() : base()
    {

    }

    /// <summary>
    /// Turning this off skips the error-message binding in Bind, so errorMessageChanged is never
    /// called by it.
    /// </summary>
    [UFToggleGroup("errorMessage")]        [UFRequireInstanceMethod("errorMessageChanged")]        [UnityEngine.HideInInspector]
public bool _BinderrorMessage = true;

    public LoginScreenViewModel LoginScreen { get { return (LoginScreenViewModel)ViewModelObject; } set { ViewModelObject = value; } }
    public override System.Type ViewModelType { get { return typeof(LoginScreenViewModel); } }
    public override string DefaultIdentifier { get { return "LoginScreen"; } }
    [UFGroup("View Model Properties")]        [UnityEngine.HideInInspector]
public string _username;

    [UFGroup("View Model Properties")]        [UnityEngine.HideInInspector]
public string _password;

    [UnityEngine.HideInInspector]        [UFGroup("View Model Properties")]
public string _errorMessage;
    
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<LoginScreenController>());
    }

    /// <summary>
    /// Empty hook for subclasses, called with each new error message value.
    /// </summary>
    public virtual void errorMessageChanged(string value)
    {
    }
    

    public override void Bind()
    {
            base.Bind();
            
            if (_BinderrorMessage)
            {
                // Subscribes after base.Bind, so the menu-screen bindings from the parent classes
                // are set up first.
                ViewBindings.BindProperty(this, () => LoginScreen._errorMessageProperty, (value) => { errorMessageChanged(value); });
            }
            
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        // The base call runs first, then the login fields are copied. That order lets the parent
        // set its own values on the same model before these are applied.
        base.InitializeViewModel(viewModel);
            var item = (LoginScreenViewModel)viewModel;
            
            item.username = _username;
            
            item.password = _password;
            
            item.errorMessage = _errorMessage;
            

    }

    public virtual void ExecuteLogin()
    {
         this.ExecuteCommand(LoginScreen.Login);
    }
    

    public virtual void ExecuteOpenSignUp()
    {
         this.ExecuteCommand(LoginScreen.OpenSignUp);
    }
    

    public virtual void ExecuteFacebookLogin()
    {
         this.ExecuteCommand(LoginScreen.FacebookLogin);
    }
    			
    protected override void Apply()
    {
        base.Apply();
        // Clears the LoginScreen model's Dirty flag after the base Apply.
        LoginScreen.Dirty = false;
    }
}
