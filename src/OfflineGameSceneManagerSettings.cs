/*
 * Serializable scene-name list that transitions into the offline game scene pass along.
 */
using UnityEngine;
using System;

[Serializable]
public sealed class OfflineGameSceneManagerSettings
{
	public string[] _Scenes;
}
