/*
 * Tests the home menu and the ad gates in a fresh scene that the base class sets up for each test.
 * The constructor builds the menu, and each test then sets static fields (AdManager.displayStatus,
 * GlobalValues) before running frames with Host.Frame. Results are checked through those statics,
 * panel activity, sprite names and the console text captured in log.
 */
using com.brirevio.ad;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {
    readonly Home home;

    public MenuTests() {
        // xUnit makes a new instance per test, and the base constructor reloads the scene first,
        // so every test gets its own menu.
        home = Program.Menu();
    }

    [Fact]
    public void InitAnswerSetsDisplayStatus() {
        // Starting at 0 shows that the first frame itself raises the status to 2.
        AdManager.displayStatus = 0;
        Host.Frame(0);
        Assert.Equal(2, AdManager.displayStatus);
        Assert.Contains("displayStatus = 2", log.ToString());
    }

    [Fact]
    public void InitAnswerWithoutNumberOrSuccessEnablesNoAds() {
        ADManager.type = "full";
        Host.Frame(0);
        // While type is "full" during the first frame, displayStatus stays at 0, and a later fail
        // result is only logged.
        ADManager.type = "2";
        Assert.Equal(0, AdManager.displayStatus);
        GameObject.Find("AdManager").SendMessage("FzInitResult", "{\"result\":\"fail\"}");
        Assert.Contains("init fail", log.ToString());
    }

    [Fact]
    public void AdsOnDemandAreGatedByDisplayStatus() {
        Host.Frame(0);
        SuperSDK sdk = SuperSDK.getInstance();
        AdManager.displayStatus = 0;
        // At status 0 the interstitial shows nothing, but the banner still shows, so the banner is
        // not gated.
        sdk.instl("AdManager");
        sdk.banner("AdManager");
        Assert.DoesNotContain("show inert", log.ToString());
        Assert.Contains("a banner shows", log.ToString());
        // Status 1 lets the interstitial through but not the video; the video needs status 2.
        AdManager.displayStatus = 1;
        sdk.instl("AdManager");
        sdk.video("AdManager");
        Assert.Contains("show inert success", log.ToString());
        Assert.DoesNotContain("show video", log.ToString());
        AdManager.displayStatus = 2;
        sdk.video("AdManager");
        Assert.Contains("show video :completed", log.ToString());
        // A completed video sets the reward to 1, and the false result then resets it to 0.
        Assert.Equal(1, AdManager.instance.RewardeVal);
        GameObject.Find("AdManager").SendMessage("FzVideoADResult", "{\"result\":false}");
        Assert.Contains("show video fail", log.ToString());
        Assert.Equal(0, AdManager.instance.RewardeVal);
    }

    [Fact]
    public void EscapeClosesTheSettingsPanelElseExits() {
        Host.Frame(0);
        home.Setting();
        // The first Escape only closes the open panel, and the second, with no panel open, exits.
        // Each press is followed by a frame so that it gets handled.
        Input.Press(KeyCode.Escape);
        Host.Frame(0.1f);
        Assert.False(home.settingPanel.activeSelf);
        Assert.DoesNotContain("the app closes", log.ToString());
        Input.Press(KeyCode.Escape);
        Host.Frame(0.1f);
        Assert.Contains("the app closes", log.ToString());
    }

    [Fact]
    public void SettingOpensAndCrossClosesThePanel() {
        Host.Frame(0);
        home.Setting();
        Assert.True(home.settingPanel.activeSelf);
        home.Cross();
        Assert.False(home.settingPanel.activeSelf);
    }

    [Fact]
    public void MusicAndSoundSwapIconsAndAudio() {
        // Both flags start true, so each toggle flips the state, and two toggles bring back the on
        // icons and enabled audio.
        GlobalValues.music = GlobalValues.sound = true;
        Host.Frame(0);
        Assert.Equal("mon", home.musicImage.sprite.name);
        home.Music();
        home.Sound();
        Assert.Equal("moff", home.musicImage.sprite.name);
        Assert.Equal("soundoff", home.soundImage.sprite.name);
        Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().enabled);
        Assert.False(GameObject.Find("Sound").GetComponent<AudioSource>().enabled);
        home.Music();
        home.Sound();
        Assert.True(GlobalValues.music && GlobalValues.sound);
        Assert.Equal("soundon", home.soundImage.sprite.name);
        Assert.True(GameObject.Find("Sound").GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void StoreLinksOpen() {
        // Both store links are checked only through the logged OpenURL text.
        home.MoreGames();
        home.rateUs();
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=SampleStudio", log.ToString());
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.samplestudio", log.ToString());
    }
}
