/*
 * Does nothing when a menu screen view model is initialized and holds no state.
 */
using Invert.MVVM;

public class MenuScreenController : MenuScreenControllerBase
{
    public override void InitializeMenuScreen(MenuScreenViewModel menuScreen)
    {
        
    }
}
