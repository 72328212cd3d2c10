/*
 * Serializable holder for the scene names that EnterLobby passes to GameManager.TransitionLevel
 * with its settings.
 */
using System;
using Invert.Common;
using Invert.Core.GraphDesigner;
using Invert.MVVM;
using Invert.uFrame.Editor;
using Invert.uFrame.MVVM;
using UnityEngine;
using System.Xml.Serialization;
using uFrame.IOC;




[Serializable]
public sealed class LobbySceneManagerSettings
{
    public string[] _Scenes;
}
