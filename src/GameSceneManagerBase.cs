/*
 * Wires up the in-game scene and sends the player to other scenes when they leave it. Setup runs
 * the base setup and then creates each controller with this scene's Container and Context,
 * registering each one as an instance. After that it injects dependencies into everything
 * registered, and only then builds and registers the view models that the scene's views resolve.
 * Each of the three transition methods hands one settings object to GameManager.TransitionLevel,
 * which applies it to the target scene manager and loads the scenes that object lists.
 */
using UnityEngine;

public class GameSceneManagerBase : global::SceneManager
{
	/// <summary>
	/// Handed to the login scene when the connection drops; its _Scenes list is also the set of
	/// scenes the transition loads.
	/// </summary>
	public global::LoginSceneManagerSettings _LostConnectionTransition = new global::LoginSceneManagerSettings();
	/// <summary>
	/// Unlike the two login-bound settings, this one targets the lobby scene manager.
	/// </summary>
	public global::LobbySceneManagerSettings _RoomQuitedTransition = new global::LobbySceneManagerSettings();
	public global::LoginSceneManagerSettings _LogoutTransition = new global::LoginSceneManagerSettings();

	
	/// <summary>
	/// A lobby enter-room transition assigns this field on the GameSceneManager it loads, through
	/// the lambdas in LobbySceneManagerBase.
	/// </summary>
	public global::GameSceneManagerSettings _GameSceneManagerSettings = new global::GameSceneManagerSettings();

	public SFSManagerController SFSManagerController { get; set; }
	public RondaGameManagerController RondaGameManagerController { get; set; }
	public PlayerController PlayerController { get; set; }
	public CardController CardController { get; set; }
	public BoardController BoardController { get; set; }
	public TchatController TchatController { get; set; }
	public Ronda4PGameManagerController Ronda4PGameManagerController { get; set; }
	public ProfileController ProfileController { get; set; }
	
	public override void Setup()
	{
		base.Setup();


		// Every controller gets the scene's own Container and Context, so they all resolve each
		// other from one registry.
		SFSManagerController = new SFSManagerController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<SFSManagerController>(SFSManagerController, false);
		RondaGameManagerController = new RondaGameManagerController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<RondaGameManagerController>(RondaGameManagerController, false);
		PlayerController = new PlayerController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<PlayerController>(PlayerController, false);
		CardController = new CardController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<CardController>(CardController, false);
		BoardController = new BoardController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<BoardController>(BoardController, false);
		TchatController = new TchatController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<TchatController>(TchatController, false);
		Ronda4PGameManagerController = new Ronda4PGameManagerController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<Ronda4PGameManagerController>(Ronda4PGameManagerController, false);
		ProfileController = new ProfileController { Container = this.Container, Context = this.Context };
		
		Container.RegisterInstance<ProfileController>(ProfileController, false);
		// Injection runs once all eight controllers are registered, so a controller can receive
		// any of the others, whatever order they were created in.
		Container.InjectAll();
		// View models are built only after injection, so each one wraps a fully injected
		// controller; the string is the identifier it is set up under. PlayerController and
		// CardController get no view model in this scene.
		Container.RegisterInstance<SFSManagerViewModel>(SetupViewModel<SFSManagerViewModel>(SFSManagerController, "SFSManager"));
		Container.RegisterInstance<RondaGameManagerViewModel>(SetupViewModel<RondaGameManagerViewModel>(RondaGameManagerController, "RondaGameManager"));
		Container.RegisterInstance<BoardViewModel>(SetupViewModel<BoardViewModel>(BoardController, "Board"));
		Container.RegisterInstance<TchatViewModel>(SetupViewModel<TchatViewModel>(TchatController, "Tchat"));
		Container.RegisterInstance<Ronda4PGameManagerViewModel>(SetupViewModel<Ronda4PGameManagerViewModel>(Ronda4PGameManagerController, "Ronda4PGameManager"));
		Container.RegisterInstance<ProfileViewModel>(SetupViewModel<ProfileViewModel>(ProfileController, "Profile"));


	}

	
	public virtual void LostConnection ()
	{
		// The lambda runs on the LoginSceneManager of the new level and replaces its settings with
		// this object; the second argument names the scenes to load.
		GameManager.TransitionLevel<LoginSceneManager>((LoginSceneManager container) => container._LoginSceneManagerSettings = _LostConnectionTransition, _LostConnectionTransition._Scenes);
	}

	public virtual void RoomQuited ()
	{
		// Quitting a room leads back to the lobby instead of the login scene.
		GameManager.TransitionLevel<LobbySceneManager>((LobbySceneManager container) => container._LobbySceneManagerSettings = _RoomQuitedTransition, _RoomQuitedTransition._Scenes);
	}

	public virtual void Logout ()
	{
		// Logout and LostConnection reach the same scene manager type and differ only in the
		// settings object they pass.
		GameManager.TransitionLevel<LoginSceneManager>((LoginSceneManager container) => container._LoginSceneManagerSettings = _LogoutTransition, _LogoutTransition._Scenes);
	}
}
