using Invert.MVC;
using Invert.Data;


/// <summary>
/// JoinGameRoom and JoinGameRoom4P exist, but there is no 3-player join, even though EnterRoom3P
/// raises its own event.
/// </summary>
public abstract class LobbyManagerControllerBase : Controller
{

	/// <summary>
	/// Initializes the LobbyManager view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="lobbyManager">The view model to initialize</param>
	public abstract void InitializeLobbyManager (LobbyManagerViewModel lobbyManager );
	
	/// <summary>
	/// SFSManager, RoomList, WindowCreate and User controllers all inject LobbyManagerController
	/// back, so these links are mutual.
	/// </summary>
	[Inject]
	public SFSManagerController SFSManagerController {get;set;}
	[Inject]
	public RoomListController RoomListController {get;set;}
	[Inject]
	public WindowCreateController WindowCreateController {get;set;}
	[Inject]
	public UserController UserController {get;set;}
	[Inject]
	public LeaderboardController LeaderboardController {get;set;}
	/// <summary>
	/// Gets the Binding reference to the current LobbyManager
	/// </summary>
	public virtual LobbyManagerViewModel LobbyManager 
	{ 
		get
		{
			// This is resolved from the container on every read, not cached.
			return Container.Resolve<LobbyManagerViewModel>();
		}
	}
	
	public override ViewModel CreateEmpty()
	{
		return new LobbyManagerViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of LobbyManager
	/// </summary>
	/// <returns>The current instance of the LobbyManager</returns>
	public virtual LobbyManagerViewModel CreateLobbyManager()
	{
		return (LobbyManagerViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		// No base.Initialize call is made here.
		InitializeLobbyManager((LobbyManagerViewModel)viewModel);
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void Logout()
	{
		// RondaManagerControllerBase.Logout raises the same "Logout" name, so logging out from the
		// lobby and from a game share one event.
		GameEvent("Logout");
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void UpdateRoomList()
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	/// <param name="arg">A command parameter that was passed to this command when invoked</param>
	public virtual void JoinGameRoom(string arg)
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void EnterRoom()
	{
		// "EnterRoom", "EnterRoom4P" and "EnterRoom3P" are distinct events, and overrides that
		// skip base raise none of them.
		GameEvent("EnterRoom");
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void CreateGameRoom()
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	/// <param name="arg">A command parameter that was passed to this command when invoked</param>
	public virtual void JoinGameRoom4P(string arg)
	{
		
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void EnterRoom4P()
	{
		GameEvent("EnterRoom4P");
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void EnterRoom3P()
	{
		GameEvent("EnterRoom3P");
	}
}
