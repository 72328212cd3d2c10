/*
 * Checks scripts shared by several scenes: the sound toggle, top menu, popups, tab cycling and
 * simple animations. Each test builds only the GameObjects a script needs, runs engine frames or
 * timed runs through EngineHost, and asserts active states, audio pause, saved preferences, input
 * selection or transforms. EngineTest resets the engine around each test and fails it on any
 * script exception.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static SceneObjects;

/// <summary>The scripts placed in several scenes: sound toggle, top menu, popups, tab cycling and the animations.</summary>
public class SceneScriptTests : EngineTest
{
    [Fact]
    public void SoundStartsAsSavedAndEachToggleSwapsIconsAudioAndSetting()
    {
        // The saved setting is muted while audio is running, so only the first frame can explain
        // the pause.
        PlayerPrefs.SetInt("mute", 1);
        AudioListener.pause = false;
        var sound = new GameObject("Sound").AddComponent<ToggleSound>();
        sound.on = Child(sound, "on");
        sound.off = Child(sound, "off");
        EngineHost.RunFrame();
        Assert.True(AudioListener.pause);
        Assert.True(sound.off.activeSelf && !sound.on.activeSelf);

        // One toggle unpauses audio, swaps the icons and saves 0.
        sound.Toggle();
        Assert.False(AudioListener.pause);
        Assert.True(sound.on.activeSelf && !sound.off.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("mute"));
    }

    /// <summary>The top menu and the menu object with its btnMenuOn button.</summary>
    static ShowHideMenu Menu(out GameObject topMenu, out GameObject button)
    {
        // TopMenu is assigned to nothing, so the assertions hold only if the scripts reach it by
        // name.
        topMenu = new GameObject("TopMenu");
        var menu = new GameObject("Menu").AddComponent<ShowHideMenu>();
        button = Child(menu, "btnMenuOn");
        return menu;
    }

    [Fact]
    public void TopMenuStartsHiddenAndShowsAndHidesWithItsButton()
    {
        GameObject topMenu, button;
        var menu = Menu(out topMenu, out button);
        EngineHost.RunFrame();
        // The first frame hides both the top menu and the button.
        Assert.False(topMenu.activeSelf || button.activeSelf);

        menu.Show();
        Assert.True(topMenu.activeSelf && button.activeSelf);
        menu.Hide();
        Assert.False(topMenu.activeSelf || button.activeSelf);
    }

    static OpenPopup Popup(string name, bool toggable)
    {
        var opener = new GameObject("Open" + name).AddComponent<OpenPopup>();
        // Only a toggable popup closes on a second Show, which the profile popup checks below.
        opener.toggable = toggable;
        opener.Popup = new GameObject(name);
        opener.Popup.SetActive(false);
        return opener;
    }

    [Fact]
    public void OpeningAPopupClosesTheLastOneAndShowsTheTopMenu()
    {
        GameObject topMenu, button;
        Menu(out topMenu, out button);
        OpenPopup rules = Popup("Rules", false), profile = Popup("Profile", true);
        EngineHost.RunFrame();

        // Opening a popup also shows the top menu and its button.
        rules.Show();
        Assert.True(rules.Popup.activeSelf && topMenu.activeSelf && button.activeSelf);
        // Showing a second popup closes the one already open.
        profile.Show();
        Assert.True(profile.Popup.activeSelf && !rules.Popup.activeSelf);
        profile.Show();
        Assert.False(profile.Popup.activeSelf);
        rules.Show();
        rules.Hide();
        Assert.False(rules.Popup.activeSelf);
    }

    /// <summary>
    /// Holds Tab down for exactly one frame, then releases it.
    /// </summary>
    static void PressTab()
    {
        EngineHost.SetKey(KeyCode.Tab, true);
        EngineHost.RunFrame();
        EngineHost.SetKey(KeyCode.Tab, false);
    }

    [Fact]
    public void TabSelectsTheNextInputAndShiftTabThePrevious()
    {
        var form = new GameObject("Form").AddComponent<TabCycle>();
        var inputs = new[] { "Name", "Password", "Email" }.Select(n => Child(form, n).AddComponent<UIInput>()).ToArray();
        form.tabList.AddRange(inputs);

        // The first press lands on Password. Two more go 1 → 2 → 0, wrapping to Name, and
        // Shift+Tab goes back from 0 to 2.
        PressTab();
        Assert.Same(inputs[1], UIInput.selection);
        PressTab();
        PressTab();
        Assert.Same(inputs[0], UIInput.selection);
        EngineHost.SetKey(KeyCode.LeftShift, true);
        PressTab();
        Assert.Same(inputs[2], UIInput.selection);
    }

    [Fact]
    public void SpinnerTurnsAboutItsZAxisEachFrame()
    {
        var spinner = new GameObject("Spinner").AddComponent<RotateObject>();
        EngineHost.Run(0.1f);
        // After 0.1 s the z angle should equal -2 radians in degrees, within three decimals.
        Assert.Equal(-2f * Mathf.Rad2Deg, spinner.transform.localEulerAngles.z, 3);
    }

    [Fact]
    public void QuitHintSlidesAndFadesInWhileHoveredAndOutAfter()
    {
        var quit = new GameObject("Quit").AddComponent<QuitTableAnimation>();
        quit.label = Child(quit, "Hint").AddComponent<UILabel>();
        EngineHost.RunFrame();
        Assert.Equal(0f, quit.label.alpha);
        // The hint starts invisible at x = -46, and hovering for half a second brings it to full
        // alpha at x = -26.
        Assert.Equal(-46f, quit.label.transform.localPosition.x);

        // OnHover is not public, so the test calls it by reflection.
        var onHover = typeof(QuitTableAnimation).GetMethod("OnHover", BindingFlags.Instance | BindingFlags.NonPublic);
        onHover.Invoke(quit, new object[] { true });
        EngineHost.Run(0.5f);
        Assert.Equal(1f, quit.label.alpha);
        Assert.Equal(-26f, quit.label.transform.localPosition.x);
        onHover.Invoke(quit, new object[] { false });
        EngineHost.Run(0.5f);
        Assert.Equal(0f, quit.label.alpha);
        Assert.Equal(-46f, quit.label.transform.localPosition.x);
    }

    [Fact]
    public void LoginPanelSlidesOutAsTheRegisterPanelSlidesIn()
    {
        var panels = new GameObject("Panels").AddComponent<RegisterAnimation>();
        panels.go = Child(panels, "Login");
        panels.go2 = Child(panels, "Register");
        // The register panel starts 1250 to the right at y = 22.
        panels.go2.transform.localPosition = new Vector3(1250, 22, 0);

        panels.Animate();
        EngineHost.Run(0.2f);
        // After 0.2 s the login panel has started moving but has not arrived.
        Assert.InRange(panels.go.transform.localPosition.x, -1249f, -1f);
        EngineHost.Run(0.3f);
        // After 0.5 s in all, the login panel sits at -1250 and the register panel at 0, keeping
        // its y of 22.
        Assert.Equal(new Vector3(-1250, 0, 0), panels.go.transform.localPosition);
        Assert.Equal(new Vector3(0, 22, 0), panels.go2.transform.localPosition);
    }
}
