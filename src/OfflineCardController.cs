/*
 * Does nothing when an offline card view model is initialized and holds no state.
 */
using Invert.MVVM;

public class OfflineCardController : OfflineCardControllerBase
{
    public override void InitializeOfflineCard(OfflineCardViewModel offlineCard)
    {
    }
}
