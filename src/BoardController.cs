/// <summary>
/// Represents the controller script for the Board view
/// </summary>
public class BoardController : BoardControllerBase
{
    /// <summary>
    /// Initializes a new instance of the BoardController
    /// </summary>
    public BoardController()
    {
        
    }

    #region BoardControllerBase Members

    /// <summary>
    /// Sets properties on the provided BoardViewModel.
    /// </summary>
    /// <param name="board">The BoardViewModel that was created.</param>
    public override void InitializeBoard(BoardViewModel board)
    {
    }

    #endregion
}
