/*
 * Serializable scene-name list that enter-room transitions pass to the game scene.
 */
using UnityEngine;
using System;

[Serializable]
public sealed class GameSceneManagerSettings
{
	public string[] _Scenes;
}
