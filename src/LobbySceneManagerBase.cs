/*
 * Wires up the lobby scene and its transitions to the login and game scenes. Setup runs the base
 * setup and then creates nine controllers that share this scene's Container and Context,
 * registering each one. Dependencies are injected only after all of them are registered, and the
 * view models are built after that. Every transition hands one settings object to
 * GameManager.TransitionLevel. The lambda writes that object into the target scene manager's
 * settings field, and the object's _Scenes list picks the scenes to load.
 */
using UnityEngine;

public class LobbySceneManagerBase : global::SceneManager
{
	/// <summary>
	/// Logout and lost-connection both target the login scene and differ only in which settings
	/// object they pass.
	/// </summary>
	public global::LoginSceneManagerSettings _LogoutTransition = new global::LoginSceneManagerSettings();
	public global::LoginSceneManagerSettings _LostConnectionTransition = new global::LoginSceneManagerSettings();
	/// <summary>
	/// The three enter-room settings all target the game scene; the variant the player picked is
	/// carried only by which of these objects, and so which _Scenes list, is passed.
	/// </summary>
	public global::GameSceneManagerSettings _EnterRoomTransition = new global::GameSceneManagerSettings();
	public global::GameSceneManagerSettings _EnterRoom4PTransition = new global::GameSceneManagerSettings();
	public global::GameSceneManagerSettings _EnterRoom3PTransition = new global::GameSceneManagerSettings();

	
	public global::LobbySceneManagerSettings _LobbySceneManagerSettings = new global::LobbySceneManagerSettings();

	public SFSManagerController SFSManagerController { get; set; }
	public LobbyManagerController LobbyManagerController { get; set; }
	public RoomListController RoomListController { get; set; }
	public RoomController RoomController { get; set; }
	public PlayerController PlayerController { get; set; }
	public WindowCreateController WindowCreateController { get; set; }
	public UserController UserController { get; set; }
	public LeaderboardController LeaderboardController { get; set; }
	public LeaderboardPlayerController LeaderboardPlayerController { get; set; }
	
	public override void Setup()
	{
		base.Setup();


		// Same Container and Context for every controller, so all of them resolve from one
		// registry.
		SFSManagerController = new SFSManagerController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<SFSManagerController>(SFSManagerController, false);
		LobbyManagerController = new LobbyManagerController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<LobbyManagerController>(LobbyManagerController, false);
		RoomListController = new RoomListController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<RoomListController>(RoomListController, false);
		RoomController = new RoomController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<RoomController>(RoomController, false);
		PlayerController = new PlayerController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<PlayerController>(PlayerController, false);
		WindowCreateController = new WindowCreateController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<WindowCreateController>(WindowCreateController, false);
		UserController = new UserController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<UserController>(UserController, false);
		LeaderboardController = new LeaderboardController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<LeaderboardController>(LeaderboardController, false);
		LeaderboardPlayerController = new LeaderboardPlayerController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<LeaderboardPlayerController>(LeaderboardPlayerController, false);
		// Injection runs only after all nine registrations, so any controller can receive any
		// other, whatever order they were created in.
		Container.InjectAll();
		// Only five controllers get view models here; RoomController, PlayerController,
		// LeaderboardController and LeaderboardPlayerController are registered as controllers
		// alone.
		Container.RegisterInstance<SFSManagerViewModel>(SetupViewModel<SFSManagerViewModel>(SFSManagerController, "SFSManager"));
		Container.RegisterInstance<LobbyManagerViewModel>(SetupViewModel<LobbyManagerViewModel>(LobbyManagerController, "LobbyManager"));
		Container.RegisterInstance<RoomListViewModel>(SetupViewModel<RoomListViewModel>(RoomListController, "RoomList"));
		Container.RegisterInstance<WindowCreateViewModel>(SetupViewModel<WindowCreateViewModel>(WindowCreateController, "WindowCreate"));
		Container.RegisterInstance<UserViewModel>(SetupViewModel<UserViewModel>(UserController, "User"));


	}

	

	public virtual void Logout ()
	{
		// The lambda replaces the LoginSceneManager's settings with _LogoutTransition before its
		// scenes are loaded.
		GameManager.TransitionLevel<LoginSceneManager>((LoginSceneManager container) => container._LoginSceneManagerSettings = _LogoutTransition, _LogoutTransition._Scenes);
	}

	public virtual void LostConnection ()
	{
		GameManager.TransitionLevel<LoginSceneManager>((LoginSceneManager container) => container._LoginSceneManagerSettings = _LostConnectionTransition, _LostConnectionTransition._Scenes);
	}

	public virtual void EnterRoom ()
	{
		// All three EnterRoom methods load a GameSceneManager and write into its
		// _GameSceneManagerSettings, the field declared in GameSceneManagerBase.
		GameManager.TransitionLevel<GameSceneManager>((GameSceneManager container) => container._GameSceneManagerSettings = _EnterRoomTransition, _EnterRoomTransition._Scenes);
	}

	public virtual void EnterRoom4P ()
	{
		// Identical to EnterRoom except that _EnterRoom4PTransition supplies both the settings and
		// the scene list.
		GameManager.TransitionLevel<GameSceneManager>((GameSceneManager container) => container._GameSceneManagerSettings = _EnterRoom4PTransition, _EnterRoom4PTransition._Scenes);
	}

	public virtual void EnterRoom3P ()
	{
		// Identical to EnterRoom except that _EnterRoom3PTransition supplies both the settings and
		// the scene list.
		GameManager.TransitionLevel<GameSceneManager>((GameSceneManager container) => container._GameSceneManagerSettings = _EnterRoom3PTransition, _EnterRoom3PTransition._Scenes);
	}
}
