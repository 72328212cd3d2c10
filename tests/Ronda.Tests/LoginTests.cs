/*
 * Drives the login scene: logging in with the form, the refusals it shows, switching to the
 * sign-up screen and back, choosing an avatar, and registering. LogIn and FillSignUp fill the form
 * fields as a player types them. The test then calls the view's Execute method and runs frames
 * until the server's answer shows, either as a scene change or as an error text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LoginTests : GameTest
{
    void LogIn(LoginScene scene, string name, string password)
    {
        // Both fields are filled before ExecuteLogin reads them.
        scene.Login.username.value = name;
        scene.Login.password.value = password;
        scene.Login.ExecuteLogin();
    }

    [Fact]
    public void LoginEntersTheLobby()
    {
        server.AddAccount("karim", "secret", 2);
        var scene = StartGame();

        LogIn(scene, "karim", "secret");
        RunUntil(() => GameManager.ActiveSceneManager is LobbySceneManager);

        // Reaching the lobby means the client is logged in to the Ronda2015 zone under the name
        // that was typed.
        Assert.Equal("Ronda2015", SFSManagerController.smartFox.CurrentZone);
        Assert.Equal("karim", SFSManagerController.smartFox.MySelf.Name);
    }

    [Fact]
    public void RefusedLoginsShowTheirMessageAndASecondTryWorks()
    {
        server.AddAccount("karim", "secret");
        var scene = StartGame();

        LogIn(scene, "", "secret");
        // An empty name is caught in the client: the message is there without any frame being run.
        Assert.Equal("Veuillez remplir votre login", scene.Login.errorLabel.text);

        LogIn(scene, "bob", "secret");
        // An unknown user and a wrong password are answered by the server, so the test waits for
        // each message.
        RunUntil(() => scene.Login.errorLabel.text == "Le login bob n'est pas reconnu.");

        LogIn(scene, "karim", "wrong");
        RunUntil(() => scene.Login.errorLabel.text == "Mauvais mot de passe pour l'utilisateur karim.");

        LogIn(scene, "karim", "secret");
        // The form still logs in after earlier refusals.
        RunUntil(() => GameManager.ActiveSceneManager is LobbySceneManager);
    }

    [Fact]
    public void SignUpScreenOpensAndCancelsBackToLogin()
    {
        var scene = StartGame();
        EngineHost.RunFrame();
        // After the first frame the sign-up screen starts hidden.
        Assert.False(scene.SignUp.gameObject.activeSelf);

        scene.Login.ExecuteOpenSignUp();
        Assert.True(scene.SignUp.gameObject.activeSelf);
        Assert.False(scene.Login.gameObject.activeSelf);

        scene.SignUp.ExecuteCancel();
        Assert.True(scene.Login.gameObject.activeSelf);
        Assert.False(scene.SignUp.gameObject.activeSelf);
    }

    [Fact]
    public void ChoosingAnAvatarSelectsOnlyThatOne()
    {
        var scene = StartGame();
        scene.Login.ExecuteOpenSignUp();
        EngineHost.RunFrame();

        scene.Avatars[1].ExecuteOnClick();
        scene.Avatars[3].ExecuteOnClick();

        // Clicking a second avatar moves the selection: the index is 3, and only the fourth
        // avatar's marker shows.
        Assert.Equal(3, scene.SignUp.SignUpScreen.avatarsList.selection.index);
        Assert.Equal(new[] { false, false, false, true }, scene.Avatars.Select(a => a.selected.activeSelf));
    }

    void FillSignUp(LoginScene scene, string name, string pass, string pass2, bool rules)
    {
        scene.SignUpName.value = name;
        // The e-mail is built from the name, so each filled form has an address.
        scene.SignUpEmail.value = name + "@mail.example";
        scene.SignUp.pass.value = pass;
        scene.SignUp.pass2.value = pass2;
        scene.SignUp.rules.value = rules;
    }

    [Fact]
    public void SignUpStoresTheAccountWithItsAvatarAndItLogsInAtOnce()
    {
        var scene = StartGame();
        scene.Login.ExecuteOpenSignUp();
        EngineHost.RunFrame();
        scene.Avatars[2].ExecuteOnClick();

        FillSignUp(scene, "Yasmine", "sesame", "sesame", true);
        scene.SignUp.ExecuteSubmit();
        RunUntil(() => scene.SignUp.errorLabel.text == Localization.Get("RegisterSuccess"));

        // On success the name and password fields are cleared, and the account keeps avatar 2 from
        // the click above.
        Assert.Equal("", scene.SignUp.username.text);
        Assert.Equal("", scene.SignUp.pass.value);
        Assert.Equal(2, server.GetAccount("Yasmine").Avatar);

        scene.SignUp.ExecuteCancel();
        LogIn(scene, "Yasmine", "sesame");
        RunUntil(() => GameManager.ActiveSceneManager is LobbySceneManager);
        // The avatar chosen at sign-up comes back as the user variable "avatar" after login.
        Assert.Equal(2, SFSManagerController.smartFox.MySelf.GetVariable("avatar").GetIntValue());
    }

    [Fact]
    public void SignUpRefusalsShowTheirMessage()
    {
        server.AddAccount("Karim", "secret");
        var scene = StartGame();
        scene.Login.ExecuteOpenSignUp();
        EngineHost.RunFrame();
        scene.Avatars[0].ExecuteOnClick();

        FillSignUp(scene, "Kim", "a", "a", true);
        scene.SignUp.ExecuteSubmit();
        // These first four refusals are checked with no frame run, so they are found in the
        // client: a name under four letters, a name starting with a digit, rules not accepted,
        // passwords that differ.
        Assert.Equal("Le pseudo doit avoir au moins 4 charactères", scene.SignUp.errorLabel.text);

        FillSignUp(scene, "4ever", "a", "a", true);
        scene.SignUp.ExecuteSubmit();
        Assert.Equal("Le pseudo doit commencer par une lettre", scene.SignUp.errorLabel.text);

        FillSignUp(scene, "Nadia", "a", "a", false);
        scene.SignUp.ExecuteSubmit();
        Assert.Equal("Veuillez accepter les conditions générales d'utilisation", scene.SignUp.errorLabel.text);

        FillSignUp(scene, "Nadia", "a", "b", true);
        scene.SignUp.ExecuteSubmit();
        Assert.Equal("Les mots de passe ne sont pas identiques", scene.SignUp.errorLabel.text);

        FillSignUp(scene, "Karim", "a", "a", true);
        scene.SignUp.ExecuteSubmit();
        // A name that is already taken is refused by the server, so the test waits; the typed name
        // stays in its field.
        RunUntil(() => scene.SignUp.errorLabel.text != "");
        Assert.Contains("Karim", scene.SignUp.errorLabel.text);
        Assert.Equal("Karim", scene.SignUpName.label.text);
    }
}
