/*
 * Configures the login scene. Setup builds eight controllers that share this manager's Container
 * and Context, registers each one, and injects dependencies across all of them. It then creates
 * and registers three view models. Four transition methods move to other scenes through
 * GameManager.TransitionLevel, and each hands the target scene manager its own settings object
 * together with the scene names stored in it.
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
public sealed class LoginSceneManagerSettings
{
    public string[] _Scenes;
}

public class LoginSceneManagerBase : SceneManager
{
	/// <summary>
	/// Each transition field is a separate settings instance: its _Scenes array is what
	/// TransitionLevel loads, and the object itself goes to the target scene manager.
	/// </summary>
	public LobbySceneManagerSettings _EnterLobbyTransition = new LobbySceneManagerSettings();
    /// <summary>
    /// The three offline transitions target the same OfflineGameSceneManager and differ only in
    /// which of these objects they pass.
    /// </summary>
    public OfflineGameSceneManagerSettings _PlayOffline3PTransition = new OfflineGameSceneManagerSettings();
    public OfflineGameSceneManagerSettings _PlayOffline4PTransition = new OfflineGameSceneManagerSettings();
    public OfflineGameSceneManagerSettings _PlayOffline2PTransition = new OfflineGameSceneManagerSettings();
    public LoginSceneManagerSettings _LoginSceneManagerSettings = new LoginSceneManagerSettings();

    public LoginScreenController LoginScreenController { get; set; }
    
    public SignUpScreenController SignUpScreenController { get; set; }
    
    public LoginSceneController LoginSceneController { get; set; }
    
    public SFSManagerController SFSManagerController { get; set; }
    
    public WindowCreateController WindowCreateController { get; set; }
    
    public AvatarController AvatarController { get; set; }
    
    public AvatarsListController AvatarsListController { get; set; }
    
    public ActivationScreenController ActivationScreenController { get; set; }
    
    public override void Setup()
    {             
        base.Setup();

        // Each controller receives the scene's Container and Context before registration, so all
        // eight share one container.
        LoginScreenController = new LoginScreenController(){Container = Container, Context = Context};
        Container.RegisterInstance(LoginScreenController, false);

		SignUpScreenController = new SignUpScreenController(){Container = Container, Context = Context};
        Container.RegisterInstance(SignUpScreenController, false);

		LoginSceneController = new LoginSceneController(){Container = Container, Context = Context};
        Container.RegisterInstance(LoginSceneController, false);

		SFSManagerController = new SFSManagerController(){Container = Container, Context = Context};
        Container.RegisterInstance(SFSManagerController, false);

		WindowCreateController = new WindowCreateController(){Container = Container, Context = Context};
        Container.RegisterInstance(WindowCreateController, false);

		AvatarController = new AvatarController(){Container = Container, Context = Context};
        Container.RegisterInstance(AvatarController, false);

		AvatarsListController = new AvatarsListController(){Container = Container, Context = Context};
        Container.RegisterInstance(AvatarsListController, false);

		ActivationScreenController = new ActivationScreenController(){Container = Container, Context = Context};
        Container.RegisterInstance(ActivationScreenController, false);

		// This runs only after all eight registrations, so [Inject] properties that point at
		// sibling controllers find registered instances.
		Container.InjectAll();

        // Initialize screen with view models
        		  
		Container.RegisterInstance(SetupViewModel<LoginSceneViewModel>(LoginSceneController, "LoginScene"));
        
		// Only the LoginScene, SFSManager and WindowCreate view models are set up here; the other
		// five controllers get none in this method.
		Container.RegisterInstance(SetupViewModel<SFSManagerViewModel>(SFSManagerController, "SFSManager"));
        
		Container.RegisterInstance(SetupViewModel<WindowCreateViewModel>(WindowCreateController, "WindowCreate"));
        
				
    }
	
	public virtual void EnterLobby()
    {
        
        // The lambda gives the new LobbySceneManager this same settings instance, because it is a
        // class, so both share one _Scenes array.
        GameManager.TransitionLevel<LobbySceneManager>(container =>
        {
            container._LobbySceneManagerSettings = _EnterLobbyTransition;
        },_EnterLobbyTransition._Scenes);
		

    }
    public virtual void PlayOffline3P()
    {
        
        // Passing _PlayOffline3PTransition lets the offline scene manager tell which of the 3P, 4P
        // or 2P settings it was entered with.
        GameManager.TransitionLevel<OfflineGameSceneManager>(container =>
        {
            container._OfflineGameSceneManagerSettings = _PlayOffline3PTransition;
        },_PlayOffline3PTransition._Scenes);
		

    }
    public virtual void PlayOffline4P()
    {
        
        GameManager.TransitionLevel<OfflineGameSceneManager>(container =>
        {
            container._OfflineGameSceneManagerSettings = _PlayOffline4PTransition;
        },_PlayOffline4PTransition._Scenes);
		

    }
    public virtual void PlayOffline2P()
    {
        
        GameManager.TransitionLevel<OfflineGameSceneManager>(container =>
        {
            container._OfflineGameSceneManagerSettings = _PlayOffline2PTransition;
        },_PlayOffline2PTransition._Scenes);
		

    }
}
