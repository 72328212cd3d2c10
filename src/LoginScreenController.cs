/*
 * Logs a user in through the shared SmartFoxServer client in two event-driven steps. Login sends a
 * logout request; when the LOGOUT event arrives, OnLogout sends the login request with an
 * MD5-hashed password. Whichever of LOGIN or LOGIN_ERROR fires removes both listeners and clears
 * _isLoggingIn. It then either shows the server's error message or enters the lobby.
 */
using System;
using System.Linq;
using UnityEngine;
using Invert.MVVM;
using Sfs2X.Requests;
using Sfs2X.Util;
using Sfs2X.Core;
using Sfs2X.Entities.Data;

public class LoginScreenController : LoginScreenControllerBase
{
    public LoginScreenViewModel vm;
    private bool _isLoggingIn = false;

    public override void InitializeLoginScreen(LoginScreenViewModel loginScreen)
    {
        vm = loginScreen;

    }

    public override void Login(LoginScreenViewModel loginScreen)
    {
        base.Login(loginScreen);

        // An empty or placeholder username is rejected before the in-progress flag is checked, so
        // this message appears even while a login is pending.
        if (loginScreen.username == string.Empty || loginScreen.username == "Username")
        {
            loginScreen.errorMessage = "Veuillez remplir votre login";
            return;
        }
        // _isLoggingIn ignores repeat clicks until a LOGIN or LOGIN_ERROR event clears it.
        if (_isLoggingIn)
            return;

        _isLoggingIn = true;
        SFSManagerController.smartFox.Send(new LogoutRequest());
        SFSManagerController.smartFox.AddEventListener(SFSEvent.LOGOUT, OnLogout);




    }

    public void OnLogout(BaseEvent evt)
    {
        SFSManagerController.smartFox.RemoveEventListener(SFSEvent.LOGOUT, OnLogout);

        SFSManagerController.smartFox.AddEventListener(SFSEvent.LOGIN, OnLogin);
        SFSManagerController.smartFox.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);

        // Sends the username and password that vm holds at the moment the LOGOUT event arrives.
        SFSManagerController.smartFox.Send(new LoginRequest(vm.username, PasswordUtil.MD5Password(vm.password), "Ronda2015"));

    }

    public void OnLoginError(BaseEvent evt)
    {
        vm.errorMessage = (string)evt.Params["errorMessage"];
        _isLoggingIn = false;
        SFSManagerController.smartFox.RemoveEventListener(SFSEvent.LOGIN, OnLogin);
        SFSManagerController.smartFox.RemoveEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
        SFSManagerController.smartFox.Send(new LoginRequest("", "", "SignUp"));
    }

    public void OnLogin(BaseEvent evt)
    {
        SFSManagerController.smartFox.RemoveEventListener(SFSEvent.LOGIN, OnLogin);
        SFSManagerController.smartFox.RemoveEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);

        _isLoggingIn = false;

        // A LOGIN event that carries success = false counts as a failure; when the success key is
        // missing, the login counts as a success.
        if (evt.Params.Contains("success") && !(bool)evt.Params["success"])
        {

            vm.errorMessage = (string)evt.Params["errorMessage"];
            Debug.Log("Login error: " + vm.errorMessage);
        }
        else
        {
            vm.errorMessage = string.Empty;

            LoginSceneController.EnterLobby();
        }
    }

    public override void OpenSignUp(LoginScreenViewModel loginScreen)
    {
        base.OpenSignUp(loginScreen);


        LoginSceneController.ShowWindow<SignUpScreenViewModel>();
    }
}
