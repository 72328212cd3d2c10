/*
 * Checks that starting the game leaves the login manager active, logged in as a guest, with no
 * engine errors.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LoginSceneConnectsAndLogsInAsGuestToSignUp()
    {
        StartGame();

        Assert.IsType<LoginSceneManager>(GameManager.ActiveSceneManager);
        Assert.StartsWith("Guest", SFSManagerController.smartFox.MySelf.Name);
        Assert.Empty(EngineHost.Errors);
    }
}
