/// <summary>
/// Represents the controller script for the Card view
/// </summary>
public class CardController : CardControllerBase
{
    /// <summary>
    /// Initializes a new instance of the CardController
    /// </summary>
    public CardController()
    {
        
    }

    #region CardControllerBase Members

    /// <summary>
    /// Sets properties on the provided CardViewModel.
    /// </summary>
    /// <param name="card">The CardViewModel that was created.</param>
    public override void InitializeCard(CardViewModel card)
    {
    }

    /// <summary>
    /// Playing a card keeps the base controller's behaviour, since this override adds nothing.
    /// </summary>
    public override void Play(CardViewModel card)
    {
        // Without this call, playing a card would do nothing.
        base.Play(card);
    }

    #endregion
}
