/*
 * Controller for the create window; its initialization hook does nothing.
 */
using UnityEngine;
using Invert.StateMachine;
using Invert.Core;
using Invert.uBehaviours;
using Invert.Data;

public class WindowCreateController : WindowCreateControllerBase
{


	public override void InitializeWindowCreate (WindowCreateViewModel windowCreate)
	{

	}

}
