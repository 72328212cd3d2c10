using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LoginSceneConnectsAndLogsInAsGuestToSignUp()
    {
        EngineHost.RegisterScene("Login", () => BuildLoginScene());
        EngineHost.LoadScene("Login");

        Assert.IsType<LoginSceneManager>(GameManager.ActiveSceneManager);
        RunUntil(() => SFSManagerController.smartFox.CurrentZone == "SignUp");
        Assert.StartsWith("Guest", SFSManagerController.smartFox.MySelf.Name);
        Assert.Empty(EngineHost.Errors);
    }
}
