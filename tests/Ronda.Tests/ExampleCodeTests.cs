/*
 * Checks views that no game scene places: the FPS HUD views and the card Board. OpenScene builds a
 * small scene (scene manager, game manager, and player and weapon prefabs registered as assets),
 * then runs the test's own build step and one frame so that the new views bind to their view
 * models. The HUD tests then set view-model properties directly and read back labels, recorded
 * hook calls or child views. The Board test drives AddCard, removeCard and ClearCards and checks
 * the children's positions, labels and active state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static SceneObjects;

/// <summary>
/// Code that no scene of the game places: the FPS HUD views, given their view model in a scene of
/// their own, and the example Board.
/// </summary>
public class ExampleCodeTests : EngineTest
{
    /// <summary>A weapon's view; the FPS model has no view of its own for it.</summary>
    public class WeaponView : FPSWeaponViewBase
    {
        /// <summary>
        /// Same string as the asset OpenScene registers for the weapon prefab.
        /// </summary>
        public override string DefaultIdentifier { get { return "FPSWeapon"; } }
        public override Type ViewModelType { get { return typeof(FPSWeaponViewModel); } }
        /// <summary>
        /// True so that each weapon in a player's weapon list can get a view of its own.
        /// </summary>
        public override bool IsMultiInstance { get { return true; } }
        public override ViewModel CreateModel() { return RequestViewModel(null); }
        /// <summary>
        /// Left empty: the tests hand in ready-made weapon models.
        /// </summary>
        protected override void InitializeViewModel(ViewModel viewModel) { }
    }

    public class WavesHud : FPSWavesHudViewViewBase
    {
        /// <summary>
        /// Records each change-hook call in order, so a test can check both the values that arrived
        /// and their sequence.
        /// </summary>
        public readonly List<string> seen = new List<string>();
        public override void CurrentWaveChanged(int value) { seen.Add("wave " + value); }
        public override void WaveKillsChanged(int value) { seen.Add("kills " + value); }
        public override void KillsToNextWaveChanged(int value) { seen.Add("next " + value); }
    }

    public class PlayerHud : FPSPlayerHUDViewViewBase
    {
        public float health;
        /// <summary>
        /// Keeps only the last health value the view was told of.
        /// </summary>
        public override void HealthChanged(float value) { health = value; }
    }

    /// <summary>A scene manager of their own, so that the views find a container.</summary>
    static void OpenScene(Action build)
    {
        // The first build sets up what every view here needs: a SceneManager set as the
        // GameManager's start scene, and player and weapon prefabs registered under the names the
        // views ask for.
        EngineHost.Build(() =>
        {
            var scene = new GameObject("Scene").AddComponent<SceneManager>();
            new GameObject("GameManager").AddComponent<GameManager>()._Start = scene;
            var player = new GameObject("FPSPlayer");
            player.AddComponent<FPSPlayerViewViewBase>();
            EngineHost.RegisterAsset("FPSPlayer", player);
            var weapon = new GameObject("FPSWeapon");
            weapon.AddComponent<WeaponView>();
            EngineHost.RegisterAsset("FPSWeapon", weapon);
        });
        // The caller's build runs as a second step, after the scene manager exists, so the views
        // it adds can find their container.
        EngineHost.Build(build);
        // One frame lets the new views bind to their view models before the test reads them.
        EngineHost.RunFrame();
    }

    [Fact]
    public void HudShowsKillsGameOverAndTheCurrentPlayersViewWithItsWeapons()
    {
        FPSHUDView hud = null;
        OpenScene(() =>
        {
            hud = new GameObject("HUD").AddComponent<FPSHUDView>();
            // The labels are children of the HUD, and they are assigned before OpenScene's frame,
            // so the view has them when it binds.
            hud._GameOverLabel = Child(hud, "GameOver").AddComponent<GUIText>();
            hud._TotalKillsLabel = Child(hud, "Kills").AddComponent<GUIText>();
        });
        // FPSGame is the model that the HUD bound to during that frame.
        var game = hud.FPSGame;
        Assert.False(hud._GameOverLabel.gameObject.activeSelf);

        // The label follows the model at once, with no frame run in between.
        game._KillsProperty.Value = 12;
        Assert.Equal("Kills: 12", hud._TotalKillsLabel.text);
        // Done shows the game-over label and Playing hides it again, so the label follows the
        // state in both directions.
        game._StateProperty.Value = FPSGameState.Done;
        Assert.True(hud._GameOverLabel.gameObject.activeSelf);
        game._StateProperty.Value = FPSGameState.Playing;
        Assert.False(hud._GameOverLabel.gameObject.activeSelf);

        var player = new FPSPlayerViewModel();
        player._WeaponsProperty.Add(new FPSWeaponViewModel());
        game._CurrentPlayerProperty.Value = player;
        // A new current player needs a frame before its view appears under the HUD.
        EngineHost.RunFrame();
        // Single() also checks that exactly one player view was made.
        var view = hud.GetComponentsInChildren<FPSPlayerViewViewBase>().Single();
        Assert.Same(player, view.ViewModelObject);
        // The player view's weapon list holds one view, bound to the weapon model added above.
        Assert.Same(player._WeaponsProperty[0], view._WeaponsList.Single().ViewModelObject);
    }

    [Fact]
    public void WaveHudAndPlayerHudFollowTheirCountersAndHealth()
    {
        WavesHud waves = null;
        PlayerHud player = null;
        OpenScene(() =>
        {
            waves = new GameObject("Waves").AddComponent<WavesHud>();
            player = new GameObject("PlayerHud").AddComponent<PlayerHud>();
        });

        // WavesFPSGame is the model WavesHud bound to; each assignment should call its matching
        // hook once.
        waves.WavesFPSGame._CurrentWaveProperty.Value = 3;
        waves.WavesFPSGame._WaveKillsProperty.Value = 5;
        waves.WavesFPSGame._KillsToNextWaveProperty.Value = 7;
        // Skip(3) leaves out the three entries recorded before these assignments, so only the
        // test's own changes are compared.
        Assert.Equal(new[] { "wave 3", "kills 5", "next 7" }, waves.seen.Skip(3));
        // FPSDamageable is PlayerHud's model; HealthChanged copies the value into health.
        player.FPSDamageable._HealthProperty.Value = 0.5f;
        Assert.Equal(0.5f, player.health);
    }

    [Fact]
    public void BoardLaysCardsInACentredRowAndHidesTheRemovedOnes()
    {
        var prefab = new GameObject("Card");
        // The board fills the family and value labels, so the prefab needs both children.
        Child(prefab.transform, "family").AddComponent<UILabel>();
        Child(prefab.transform, "value").AddComponent<UILabel>();
        EngineHost.RegisterAsset("Card", prefab);
        var board = new GameObject("Board").AddComponent<Board>();
        board.cardPrefab = prefab;
        // The first argument is the family and the second the value: Card(2, 7) shows "2" and "7"
        // below.
        var cards = new[] { new Card(1, 3), new Card(2, 7), new Card(3, 10), new Card(4, 1) };
        foreach (var card in cards) board.AddCard(card);

        var clones = board.transform.Cast<Transform>().ToArray();
        // Cards sit 120 apart from x 0. The board itself moves left by half the row's width, so
        // the row is centred: four cards span 0 to 360, and half of 360 gives -180.
        Assert.Equal(new[] { 0f, 120f, 240f, 360f }, clones.Select(t => t.localPosition.x));
        Assert.Equal(-180f, board.transform.localPosition.x);
        Assert.Equal(new[] { "2", "7" }, new[] { "family", "value" }.Select(n => clones[1].FindChild(n).GetComponent<UILabel>().text));

        // Removing cards[0], then a card added after it, leaves 7, 10 and 1 active; removed cards
        // are only hidden, as the filter on activeSelf shows.
        board.removeCard(cards[0]);
        var added = new Card(1, 5);
        board.AddCard(added);
        board.removeCard(added);
        Assert.Equal(new[] { "7", "10", "1" }, board.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf)
            .Select(t => t.FindChild("value").GetComponent<UILabel>().text));

        board.ClearCards();
        // The frame runs before the checks so that the children removed by ClearCards are gone
        // from the transform.
        EngineHost.RunFrame();
        Assert.Empty(board.cards);
        Assert.Equal(0, board.transform.childCount);
    }
}
