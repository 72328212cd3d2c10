/*
 * Declares the sign-up screen view base, a MenuScreenView backed by SignUpScreenController. It
 * seeds username, password, error message and the avatars list from serialized fields. It also
 * forwards every change of the model's error message to errorMessageChanged. Buttons call
 * ExecuteSubmit or ExecuteCancel, which run the matching commands on the SignUpScreen model.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Invert.Common;
using Invert.Data;
using Invert.MVC;
using Invert.UIToolkit;

public class SignUpScreenViewViewBase : MenuScreenView
{
    public SignUpScreenViewViewBase() : base()
    {

    }

    [UFToggleGroup("errorMessage")]        [UFRequireInstanceMethod("errorMessageChanged")]        [UnityEngine.HideInInspector]
public bool _BinderrorMessage = true;

    public SignUpScreenViewModel SignUpScreen { get { return (SignUpScreenViewModel)ViewModelObject; } set { ViewModelObject = value; } }
    public override System.Type ViewModelType { get { return typeof(SignUpScreenViewModel); } }
    public override string DefaultIdentifier { get { return "SignUpScreen"; } }
    [UFGroup("View Model Properties")]        [UnityEngine.HideInInspector]
public string _username;

    [UFGroup("View Model Properties")]        [UnityEngine.HideInInspector]
public string _password;

    [UFGroup("View Model Properties")]        [UnityEngine.HideInInspector]
public string _errorMessage;

    /// <summary>
    /// Holds a view, not a model; InitializeViewModel takes the AvatarsListViewModel from this
    /// view's ViewModelObject.
    /// </summary>
    [UFGroup("View Model Properties")]        [UnityEngine.HideInInspector]
public ViewBase _avatarsList;    
    public override ViewModel CreateModel()
    {
        return RequestViewModel(GameManager.Container.Resolve<SignUpScreenController>());
    }

    public virtual void errorMessageChanged(string value)
    {
    }
    

    public override void Bind()
    {
            base.Bind();
            
            if (_BinderrorMessage)
            {
                // Sends each error message change to the virtual hook, which a subclass can use to
                // display it.
                ViewBindings.BindProperty(this, () => SignUpScreen._errorMessageProperty, (value) => { errorMessageChanged(value); });
            }
            
    }

    protected override void InitializeViewModel(ViewModel viewModel)
    {
        base.InitializeViewModel(viewModel);
            var item = (SignUpScreenViewModel)viewModel;
            
            item.username = _username;
            
            item.password = _password;
            
            item.errorMessage = _errorMessage;
            
            // Gives null when no avatars view is assigned, or when that view's model is not an
            // AvatarsListViewModel.
            item.avatarsList = _avatarsList == null ? null : _avatarsList.ViewModelObject as AvatarsListViewModel;
            

    }

    public virtual void ExecuteSubmit()
    {
         this.ExecuteCommand(SignUpScreen.Submit);
    }
    

    public virtual void ExecuteCancel()
    {
         this.ExecuteCommand(SignUpScreen.Cancel);
    }
    			
    /// <summary>
    /// Clears the SignUpScreen model's Dirty flag after the base Apply.
    /// </summary>
    protected override void Apply()
    {
        base.Apply();
        SignUpScreen.Dirty = false;
    }
}
