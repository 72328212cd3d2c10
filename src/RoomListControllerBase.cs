using Invert.MVC;
using Invert.Data;


/// <summary>
/// The list is exposed as a single container-resolved instance, while its rooms are not.
/// </summary>
public abstract class RoomListControllerBase : Controller
{

	/// <summary>
	/// Initializes the RoomList view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="roomList">The view model to initialize</param>
	public abstract void InitializeRoomList (RoomListViewModel roomList );
	
	/// <summary>
	/// LobbyManagerControllerBase and RoomControllerBase both inject RoomListController back.
	/// </summary>
	[Inject]
	public LobbyManagerController LobbyManagerController {get;set;}
	[Inject]
	public RoomController RoomController {get;set;}
	/// <summary>
	/// Gets the Binding reference to the current RoomList
	/// </summary>
	public virtual RoomListViewModel RoomList 
	{ 
		get
		{
			// This is resolved from the container on every read, not cached.
			return Container.Resolve<RoomListViewModel>();
		}
	}
	
	public override ViewModel CreateEmpty()
	{
		return new RoomListViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of RoomList
	/// </summary>
	/// <returns>The current instance of the RoomList</returns>
	public virtual RoomListViewModel CreateRoomList()
	{
		return (RoomListViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		InitializeRoomList((RoomListViewModel)viewModel);
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	public virtual void GetAllRooms()
	{
		
	}
}
