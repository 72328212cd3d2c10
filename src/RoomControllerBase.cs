using Invert.MVC;
using Invert.Data;


/// <summary>
/// There is no property resolving a single Room from the container. Join receives the room it acts
/// on as its parameter.
/// </summary>
public abstract class RoomControllerBase : Controller
{

	/// <summary>
	/// Initializes the Room view model. Invoked on the first call of ```Create()``` on this controller.
	/// </summary>
	/// <param name="room">The view model to initialize</param>
	public abstract void InitializeRoom (RoomViewModel room );
	
	/// <summary>
	/// RoomListControllerBase injects RoomController in return.
	/// </summary>
	[Inject]
	public RoomListController RoomListController {get;set;}
	
	public override ViewModel CreateEmpty()
	{
		return new RoomViewModel();
	}
	
	/// <summary>
	/// Resolves the current instance of Room
	/// </summary>
	/// <returns>The current instance of the Room</returns>
	public virtual RoomViewModel CreateRoom()
	{
		// The cast throws InvalidCastException if Create() yields anything other than the
		// RoomViewModel that CreateEmpty returns.
		return (RoomViewModel)Create();
	}
	
	public override void Initialize (ViewModel viewModel)
	{
		InitializeRoom((RoomViewModel)viewModel);
	}
	
	/// <summary>
	/// Invoked
	/// </summary>
	/// <param name="room">The data item this command was invoked with</param>
	public virtual void Join(RoomViewModel room)
	{
		
	}
}
