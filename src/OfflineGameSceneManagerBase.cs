/*
 * Wires up the offline game scene, which has no server connection. Setup runs the base setup and
 * then creates six offline controllers sharing this scene's Container and Context. It injects
 * dependencies once all are registered and then builds view models for two of them. QuitGame is
 * the only exit and leads to the login scene.
 */
using UnityEngine;

public class OfflineGameSceneManagerBase : global::SceneManager
{
	/// <summary>
	/// Passed to the login scene on quit; its _Scenes list chooses the scenes that are loaded.
	/// </summary>
	public global::LoginSceneManagerSettings _QuitGameTransition = new global::LoginSceneManagerSettings();

	
	public global::OfflineGameSceneManagerSettings _OfflineGameSceneManagerSettings = new global::OfflineGameSceneManagerSettings();

	public RondaOfflineGameManagerController RondaOfflineGameManagerController { get; set; }
	public OfflinePlayerController OfflinePlayerController { get; set; }
	public OfflineBoardController OfflineBoardController { get; set; }
	public OfflineDeckController OfflineDeckController { get; set; }
	public OfflineCardController OfflineCardController { get; set; }
	public OfflineTchatController OfflineTchatController { get; set; }
	
	public override void Setup()
	{
		base.Setup();


		RondaOfflineGameManagerController = new RondaOfflineGameManagerController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<RondaOfflineGameManagerController>(RondaOfflineGameManagerController, false);
		OfflinePlayerController = new OfflinePlayerController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<OfflinePlayerController>(OfflinePlayerController, false);
		OfflineBoardController = new OfflineBoardController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<OfflineBoardController>(OfflineBoardController, false);
		OfflineDeckController = new OfflineDeckController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<OfflineDeckController>(OfflineDeckController, false);
		OfflineCardController = new OfflineCardController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<OfflineCardController>(OfflineCardController, false);
		OfflineTchatController = new OfflineTchatController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<OfflineTchatController>(OfflineTchatController, false);
		// Injection waits until all six controllers are registered, so each can receive any of the
		// others.
		Container.InjectAll();
		// Only the game manager and chat get view models; the player, board, deck and card
		// controllers are registered as controllers alone.
		Container.RegisterInstance<RondaOfflineGameManagerViewModel>(SetupViewModel<RondaOfflineGameManagerViewModel>(RondaOfflineGameManagerController, "RondaOfflineGameManager"));
		Container.RegisterInstance<OfflineTchatViewModel>(SetupViewModel<OfflineTchatViewModel>(OfflineTchatController, "OfflineTchat"));


	}

	
	public virtual void QuitGame ()
	{
		// The lambda writes _QuitGameTransition into the LoginSceneManager's settings before its
		// scenes load.
		GameManager.TransitionLevel<LoginSceneManager>((LoginSceneManager container) => container._LoginSceneManagerSettings = _QuitGameTransition, _QuitGameTransition._Scenes);
	}
}
