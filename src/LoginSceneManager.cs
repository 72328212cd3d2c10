/*
 * Login scene manager whose Load finishes at once; Setup and OnLoaded only defer to the base
 * class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class LoginSceneManager : LoginSceneManagerBase
{
	public override IEnumerator Load (UpdateProgressDelegate progress)
	{
		yield break;
	}

	public override void Setup ()
	{
		base.Setup ();
	}

	public override void OnLoaded ()
	{
		base.OnLoaded ();
	}
}
