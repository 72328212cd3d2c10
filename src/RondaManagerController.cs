/*
 * Initializes the Ronda manager through an empty hook that does nothing.
 */
using UnityEngine;
using Invert.uBehaviours;

public class RondaManagerController : RondaManagerControllerBase {

	public override void InitializeRondaManager (RondaManagerViewModel rondaManager)
	{

	}

}
