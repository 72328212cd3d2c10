/*
 * Drives the lobby as a logged-in player would, against the local game server and ranking service
 * that GameTest starts. Each test enters through EnterLobby, often has a second client make a
 * table through CreateTable or OtherPlayer, then calls the lobby views' Execute methods or form
 * handlers and runs frames with RunUntil until the client reflects the server. The tests cover the
 * user panel, the room list and its filtering of started games, joining public and private tables,
 * creating a table with its room variables, logout, lost connections, quitting and the
 * leaderboard.
 */
using System.Linq;
using Sfs2X.Core;
using Sfs2X.Requests;
using UnityEngine;
using Xunit;

public class LobbyTests : GameTest
{
    [Fact]
    public void UserPanelShowsNameAvatarAndRank()
    {
        // The fourth argument is the points, as the leaderboard test shows: Zineb's 50 put her
        // above Karim, so Karim's panel should read rank 2.
        server.AddAccount("Zineb", "pw", 3, 50);
        var lobby = EnterLobby("Karim", 2);

        Assert.Equal("Karim", lobby.User.username.text);
        Assert.Equal("avatar_2", lobby.User.avatar.sprite2D.name);
        // The rank comes from the ranking service over the network, so the test waits for it
        // instead of reading it at once.
        RunUntil(() => lobby.User.rank.text == "Classement : 2");
    }

    [Fact]
    public void RoomListShowsATableCreatedByAnotherPlayerAndRefreshes()
    {
        var lobby = EnterLobby("Karim");
        CreateTable("Chez Ali", 2);
        // Waits for the row to arrive, then runs one more frame before the row's labels are read.
        RunUntil(() => lobby.Rooms._roomsList.Count == 1);
        EngineHost.RunFrame();

        var row = (RoomView)lobby.Rooms._roomsList[0];
        // Columns are name, creator, points to win (21 from TableSettings) and type; a table
        // without a password shows as public.
        Assert.Equal(new[] { "Chez Ali", "Ali", "21", Localization.Get("RoomPublic") },
            new[] { row.labelName.text, row.labelPlayerName.text, row.labelPoints.text, row.labelType.text });

        lobby.Rooms.ExecuteGetAllRooms();
        EngineHost.RunFrame();
        // Single() checks that asking for all rooms again replaced the row instead of adding
        // another; "1 / 2" is Ali alone at a two-seat table.
        Assert.Equal("1 / 2", ((RoomView)lobby.Rooms._roomsList.Single()).labelNbPlayers.text);

        server.SetRoomVariable(server.GetRoom("Chez Ali"), "gameStarted", true);
        // The lobby only learns of the change once the client's room list carries the new
        // variable, so the test waits for that first.
        RunUntil(() => SFSManagerController.smartFox.RoomList.Count(r => r.Name == "Chez Ali" && r.GetVariable("gameStarted").GetBoolValue()) == 1);
        lobby.Main.ExecuteUpdateRoomList();
        EngineHost.RunFrame();
        // A table whose game has started is left out of the list.
        Assert.Empty(lobby.Rooms._roomsList);
    }

    [Fact]
    public void JoiningAPublicTableEntersTheSceneForItsSize()
    {
        var lobby = EnterLobby("Karim");
        CreateTable("Trois", 3);
        lobby.Rooms.ExecuteGetAllRooms();
        lobby.Rooms._roomsList[0].ExecuteJoin();

        RunUntil(() => GameManager.ActiveSceneManager is GameSceneManager);
        // A three-seat table leads to the Game3P scene, and the server shows Karim seated beside
        // Ali.
        Assert.Equal("Game3P", GameManager.ActiveSceneManager.name);
        Assert.Equal(2, server.GetRoom("Trois").Users.Count);
    }

    [Fact]
    public void PrivateTableNeedsItsPassword()
    {
        var lobby = EnterLobby("Karim");
        CreateTable("Secret", 2, "sesame");
        lobby.Rooms.ExecuteGetAllRooms();
        var row = lobby.Rooms._roomsList[0];
        Assert.Equal(Localization.Get("RoomPrivate"), ((RoomView)row).Room.type);

        row.ExecuteJoin();
        Assert.True(lobby.PopUp.popup.activeSelf);
        lobby.PopUp.password.value = "se";
        lobby.PopUp.OnSubmit();
        // A two-letter password is refused in the client: the error is there without any frame
        // being run.
        Assert.Equal(Localization.Get("RoomPasswordError1"), lobby.PopUp.error.text);

        bool refused = false;
        SFSManagerController.smartFox.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, e => refused = true);
        lobby.PopUp.password.value = "wrong";
        // A password of acceptable length but wrong goes to the server, which refuses the join;
        // Karim stays in the lobby and Ali stays alone.
        lobby.PopUp.OnSubmit();
        RunUntil(() => refused);
        Assert.IsType<LobbySceneManager>(GameManager.ActiveSceneManager);
        Assert.Single(server.GetRoom("Secret").Users);

        // The same row can be joined again after a refusal.
        row.ExecuteJoin();
        lobby.PopUp.password.value = "sesame";
        lobby.PopUp.OnSubmit();
        RunUntil(() => GameManager.ActiveSceneManager is GameSceneManager);
        Assert.Equal(2, server.GetRoom("Secret").Users.Count);
    }

    [Fact]
    public void CreatedTableIsEnteredAndShowsInOtherPlayersLists()
    {
        var lobby = EnterLobby("Karim");
        var ali = OtherPlayer("Ali");
        lobby.GameName.value = "Table de Karim";
        lobby.Create.check4.value = true;
        lobby.Create.check41.value = true;
        lobby.Create.isComplex.value = true;
        lobby.Password.value = "ab";
        // Four players, 41 points, the complex box and a password are set; after a frame the
        // password form is shown.
        EngineHost.RunFrame();
        Assert.True(lobby.Create.passwordForm.activeSelf);

        lobby.Create.password = null;
        // A missing password field is reported with the same error as a short password.
        lobby.Create.OnSubmit();
        Assert.Equal(Localization.Get("RoomPasswordError1"), lobby.Create.error.text);
        lobby.Create.password = lobby.Password.label;
        lobby.Create.error.text = "";

        lobby.Create.OnSubmit();
        // "ab" is still too short.
        Assert.Equal(Localization.Get("RoomPasswordError1"), lobby.Create.error.text);

        lobby.Password.value = "abc";
        EngineHost.RunFrame();
        lobby.Create.OnSubmit();
        // "abc" passes, so the room is created and Karim is moved into it.
        RunUntil(() => GameManager.ActiveSceneManager is GameSceneManager);

        Assert.Equal("Game4P", GameManager.ActiveSceneManager.name);
        var room = server.GetRoom("Table de Karim");
        // The isComplex box ticked is stored as isComplexe false, the same inverted meaning the
        // offline form gives that box.
        Assert.Equal(new object[] { "games", 4, "abc", "Karim", false, 41, false },
            new object[] { room.GroupId, room.MaxUsers, room.Password, room.GetVariable("creator"), room.GetVariable("isComplexe"), room.GetVariable("pointsToWin"), room.GetVariable("gameStarted") });
        // Ali's own client lists the new table with one user in it.
        RunUntil(() => ali.Sfs.RoomList.Any(r => r.Name == "Table de Karim" && r.UserCount == 1));
    }

    [Fact]
    public void LogoutGoesBackToTheLoginSceneAsAGuest()
    {
        var lobby = EnterLobby("Karim");
        lobby.Main.ExecuteLogout();
        RunUntil(() => GameManager.ActiveSceneManager is LoginSceneManager && SFSManagerController.smartFox.CurrentZone == "SignUp");
    }

    [Fact]
    public void AfterLoggingOutAndInAgainAJoinLoadsTheTableOnce()
    {
        var lobby = EnterLobby("Karim");
        lobby.Main.ExecuteLogout();
        RunUntil(() => GameManager.ActiveSceneManager is LoginSceneManager && SFSManagerController.smartFox.CurrentZone == "SignUp");
        int loads = 0;
        // Replaces the Game2P scene with one that counts its loads; joining after logging in again
        // must load it once.
        EngineHost.RegisterScene("Game2P", () => { loads++; BuildTableScene("Game2P", 2); });
        lobby = LogIn("Karim");
        CreateTable("Table", 2);
        lobby.Rooms.ExecuteGetAllRooms();
        lobby.Rooms._roomsList[0].ExecuteJoin();
        RunUntil(() => GameManager.ActiveSceneManager is GameSceneManager);
        Expect("ready", "Karim");
        // A further 0.2 s after the ready request gives any second load time to happen before the
        // count is checked.
        EngineHost.Run(0.2f);
        Assert.Equal(1, loads);
    }

    [Fact]
    public void LostConnectionGoesBackToTheLoginSceneAndReconnects()
    {
        EnterLobby("Karim");
        // Dropping Karim on the server side must send the client back to the login scene,
        // connected again in the SignUp zone.
        server.DropConnection(server.Users.Single(u => u.Name == "Karim"));
        RunUntil(() => GameManager.ActiveSceneManager is LoginSceneManager && SFSManagerController.smartFox.CurrentZone == "SignUp");
    }

    [Fact]
    public void QuittingTheApplicationDisconnects()
    {
        EnterLobby("Karim");
        EngineHost.Quit();
        // The server seeing no users shows that quitting disconnected the client.
        RunUntil(() => server.Users.Count == 0);
    }

    [Fact]
    public void LeaderboardShowsTheRowsAroundMyRankAndTheTop3AndSearches()
    {
        // 25 accounts with 999 down to 975 points, all above Karim's 0, put Karim 26th.
        for (int i = 1; i <= 25; i++) server.AddAccount("Joueur" + i.ToString("00"), "pw", 0, 1000 - i);
        var lobby = EnterLobby("Karim");

        lobby.Leaderboard.ExecuteGetLeaderboard();
        // 18 rows around Karim's rank: row 0 is rank 9 and row 17 is Karim at 26, and 9 to 26
        // makes 18.
        RunUntil(() => lobby.Leaderboard._playersList.Count == 18 && lobby.Top3[2].rank.text == "3");
        EngineHost.RunFrame();
        var rows = lobby.Leaderboard._playersList.Cast<LeaderboardPlayerView>().ToList();
        Assert.Equal(new[] { "9", "Joueur09", "991 points" }, new[] { rows[0].rank.text, rows[0].username.text, rows[0].points.text });
        Assert.Equal(new[] { "26", "Karim", "0 points" }, new[] { rows[17].rank.text, rows[17].username.text, rows[17].points.text });
        Assert.Equal(new[] { "Joueur01", "999 points" }, new[] { lobby.Top3[0].username.text, lobby.Top3[0].points.text });

        lobby.Leaderboard.ExecuteSearch("joueur2");
        // The search ignores case: "joueur2" matches Joueur20 to Joueur25, six rows, and the first
        // is ranked "1" within the results.
        RunUntil(() => lobby.Leaderboard._playersList.Count == 6);
        EngineHost.RunFrame();
        Assert.All(lobby.Leaderboard._playersList.Cast<LeaderboardPlayerView>(), r => Assert.StartsWith("Joueur2", r.username.text));
        Assert.Equal("1", lobby.Leaderboard._playersList.Cast<LeaderboardPlayerView>().First().rank.text);

        // A search sent while the leaderboard's replies are on their way shows its own rows alone.
        lobby.Leaderboard.ExecuteGetLeaderboard();
        lobby.Leaderboard.ExecuteSearch("joueur2");
        // A fixed half-second wait instead of a condition, because the check is that no more rows
        // arrive.
        var clock = System.Diagnostics.Stopwatch.StartNew();
        RunUntil(() => clock.ElapsedMilliseconds > 500);
        Assert.Equal(6, lobby.Leaderboard._playersList.Count);
    }
}
