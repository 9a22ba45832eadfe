using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    static Text Status => GameObject.Find("gamepadstatusText").GetComponent<Text>();

    [Fact]
    public void FirstLaunchStoresSettingsAndFollowsThePad()
    {
        Do("scene menu");
        Assert.Equal(("False", "True", "True"), (PlayerPrefs.GetString("GamePadOn"), PlayerPrefs.GetString("MusicOn"), PlayerPrefs.GetString("SoundOn")));
        Assert.Equal(1, PlayerPrefs.GetInt("frsttyminstall"));
        Assert.Equal(("GamePad Disconnected", Color.red), (Status.text, Status.color));

        PlayerPrefs.DeleteAll();
        Do("pad Pad1", "scene menu");
        Assert.Equal("True", PlayerPrefs.GetString("GamePadOn"));
        Assert.Equal(("GamePad Connected", Color.green), (Status.text, Status.color));
    }
}
