/*
 * Keeps the sign-up view model passed at initialization in vm; Submit only defers to the base
 * behaviour, while Cancel returns to the login screen through the scene controller.
 */
using UnityEngine;
using Invert.StateMachine;
using Invert.Core;
using Invert.uBehaviours;
using Invert.Data;

public class SignUpScreenController : SignUpScreenControllerBase
{


	public SignUpScreenViewModel vm;


	public override void InitializeSignUpScreen (SignUpScreenViewModel signUpScreen)
	{
		vm = signUpScreen;
	}

	public override void Submit (SignUpScreenViewModel signUpScreen)
	{
		base.Submit (signUpScreen);
	}

	public override void Cancel (SignUpScreenViewModel signUpScreen)
	{
		base.Cancel (signUpScreen);
		this.LoginSceneController.ShowWindow<LoginScreenViewModel>();
	}



}
