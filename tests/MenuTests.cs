/*
 * The tests drive the menu scene by calling its button handlers by name and pressing keys. They
 * check the stored settings, which objects are shown, the pad status text, and the printed sounds,
 * level loads and URLs. The base constructor clears PlayerPrefs for each test. A second "scene
 * menu" within one test therefore acts as a later launch that reads what the first one stored.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    /// <summary>
    /// This reads the Text that Scenes.Menu adds to the status object.
    /// </summary>
    static Text Status => Named("gamepadstatusText").GetComponent<Text>();
    static bool Shown(string name) => Named(name).activeInHierarchy;
    static string Pref(string key) => PlayerPrefs.GetString(key);

    [Fact]
    public void FirstLaunchStoresSettingsAndFollowsThePad()
    {
        Do("scene menu");
        // On a first launch with no pad, the defaults are stored.
        Assert.Equal(("False", "True", "True"), (Pref("GamePadOn"), Pref("MusicOn"), Pref("SoundOn")));
        Assert.Equal(1, PlayerPrefs.GetInt("frsttyminstall"));
        Assert.Equal(("GamePad Disconnected", Color.red), (Status.text, Status.color));

        // Clearing the settings makes the next load a first launch again, this time with a pad
        // present.
        PlayerPrefs.DeleteAll();
        Do("pad Pad1", "scene menu");
        Assert.Equal("True", Pref("GamePadOn"));
        Assert.Equal(("GamePad Connected", Color.green), (Status.text, Status.color));
    }

    [Fact]
    public void SecondLaunchKeepsTheSettingsAndTheFirstPadChoice()
    {
        // The pad appears only after the first launch stored "False", and the second launch keeps
        // that choice.
        Do("scene menu", "click MusicOn", "pad Pad1", "scene menu");
        Assert.Equal(("False", "False"), (Pref("MusicOn"), Pref("GamePadOn")));
        Assert.False(Shown("musicManager"));
    }

    [Fact]
    public void SettingsScreenOpensAndCloses()
    {
        Do("scene menu", "click SettingsBtn");
        Assert.True(Shown("canvasSettings") && !Shown("menuGUI"));
        Do("click SettingsCrossBtn");
        Assert.True(!Shown("canvasSettings") && Shown("menuGUI"));
    }

    [Fact]
    public void MusicSwitchTurnsTheMusicManagerOffAndOn()
    {
        Do("scene menu", "click MusicOn");
        Assert.True(Pref("MusicOn") == "False" && !Shown("musicManager") && Shown("musicOffBtn"));
        Do("click MusicOff");
        Assert.True(Pref("MusicOn") == "True" && Shown("musicManager") && Shown("musicOnBtn"));
    }

    [Fact]
    public void SoundSwitchMutesClicksButSoundOffAlwaysClicks()
    {
        // Printed counts regex matches over everything printed so far. Zero here means neither the
        // SoundOn click nor the SettingsBtn click played a sound.
        Do("scene menu", "click SoundOn", "click SettingsBtn");
        Assert.True(Pref("SoundOn") == "False" && !Shown("BGMusic") && Shown("soundOffBtn"));
        Assert.Equal(0, Printed("plays buttonClick"));
        Do("click SoundOff", "click SettingsCrossBtn");
        Assert.True(Shown("BGMusic") && Shown("soundOnBtn"));
        // The two clicks that follow SoundOff both play, which raises the count to 2.
        Assert.Equal(2, Printed("plays buttonClick"));
    }

    [Fact]
    public void GamepadFollowsThePadsAndNeedsANamedOne()
    {
        // The "pad" command runs no frame, so 0.1 seconds, three frames, gives the menu time to
        // see the pad.
        Do("scene menu", "pad Pad1", "wait 0.1");
        Assert.Equal(("GamePad Connected", "Pad1"), (Status.text, Named("textprefgamepad").GetComponent<Text>().text));
        Do("click GamePadOff");
        Assert.True(Pref("GamePadOn") == "True" && Shown("gamepadOnBtn"));
        Do("click GamePadOn");
        Assert.True(Pref("GamePadOn") == "False" && Shown("gamepadOffBtn"));
        // "pad" with no name reports one empty pad name, which counts as disconnected.
        Do("pad", "wait 0.1");
        Assert.Equal(("GamePad Disconnected", Color.red), (Status.text, Status.color));

        // With no pad, switching the gamepad on is refused and the pref stays "False".
        Do("nopad", "click GamePadOff", "wait 0.5");
        Assert.Equal(("Connect GamePad First", "False"), (Status.text, Pref("GamePadOn")));
        Do("click gamepadtextdisbale");
        Assert.False(Shown("gamepadStatusDemoText"));
    }

    [Fact]
    public void EscapeTogglesTheQuitDialogueAndQuitQuits()
    {
        // Each key is down for a single frame, so each press toggles once.
        Do("scene menu", "key Escape");
        Assert.True(Shown("QuitDialogue") && !Shown("MenuButtons") && !Shown("canvasMenu"));
        Do("click NotQuit");
        Assert.True(!Shown("QuitDialogue") && Shown("MenuButtons"));
        // Two presses open and then close the dialogue.
        Do("key Escape", "key Escape");
        Assert.False(Shown("QuitDialogue"));
        Do("click Quit");
        Assert.Equal(1, Printed("quit"));
    }

    [Fact]
    public void EscapeClosesTheSettingsOrHelpScreenFirst()
    {
        Do("scene menu", "click SettingsBtn", "key Escape");
        Assert.True(!Shown("canvasSettings") && !Shown("QuitDialogue"));
        // The extra frames let the help screen close after Escape.
        Do("click HelpClicked", "key Escape", "wait 0.1");
        Assert.True(!Shown("helpScreen") && !Shown("QuitDialogue") && Shown("menuGUI"));
    }

    [Fact]
    public void PlayLoadsTheSplashSceneAndThenLevelOne()
    {
        Do("scene menu", "click PlayClicked", "click onClickPlay");
        Assert.Equal((1, 1), (Printed("load level splashscene"), Printed("load level 1")));
    }

    [Fact]
    public void HelpGoesToTheDemoOnlyWhileAPadIsActiveAndNotSwitchedOff()
    {
        Do("scene menu", "click HelpClicked");
        Assert.True(Shown("helpScreen") && !Shown("menuGUI"));
        Do("key Space", "wait 0.1");
        Assert.False(Shown("helpScreen"));
        Do("pad Pad1", "wait 0.1", "click GamePadOff", "click HelpClicked");
        // Help goes to the demo only while a pad is connected and switched on.
        Assert.Equal(1, Printed("load level gamepadDemoScene"));
        Do("click GamePadOn", "click HelpClicked");
        Assert.True(Shown("helpScreen"));
        Assert.Equal(1, Printed("load level gamepadDemoScene"));
    }

    [Fact]
    public void MoreGamesOpensTheStorePage()
    {
        Do("scene menu", "click More");
        // The expected line is a regex, so the question mark is escaped.
        Assert.Equal(1, Printed("open URL https://play.google.com/store/apps/dev\\?id=DEVELOPER_ID"));
    }
}
