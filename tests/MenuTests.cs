/*
 * The jobs of "splach" and "Menu": consent, sound, the exit and privacy dialogs, the menu's panels
 * and locks, the shop, choosing a character and a stage, the saved levels list, links and the
 * menu's decoration.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Session
{
    /// <summary>
    /// Runs once per answer: the stored P.ADS value, the consent flag logged for ads and the tag on
    /// the banner and interstitial requests all follow the answer.
    /// </summary>
    [Theory]
    [InlineData("Yes", "yes", "true", "(personalized)")]
    [InlineData("No", "no", "false", "(npa=1)")]
    public void FirstLaunchAsksForConsentThenOpensTheMenu(string answer, string stored, string consent, string request)
    {
        Engine.Load("splach");
        // The consent dialog appears with Menureturn between frames 29 and 31 of the splash.
        Run("frames 29");
        Assert.False(Active("priv"));
        Run("frames 2");
        Assert.True(Active("priv") && Active("Menureturn"));
        Run("click " + answer);
        Assert.Equal(stored, PlayerPrefs.GetString("P.ADS"));
        // Yes is the only answer that logs consent=true, so with No the line below is
        // consent=false alone.
        Assert.Equal(answer == "Yes", Logged("Unity Ads metadata gdpr: consent=true"));
        Assert.True(Logged("Unity Ads metadata gdpr: consent=" + consent));
        Assert.True(Logged("banner banner-unit requested " + request) && Logged("interstitial interstitial-unit requested " + request));
        Assert.False(Active("priv") || Active("Menureturn"));
        // After the answer the splash holds for more than 85 frames and hands over to Menu within
        // 95, where each sound's source has been given its clip.
        Run("frames 85");
        Assert.Equal("splach", Engine.sceneName);
        Run("frames 10");
        Assert.Equal("Menu", Engine.sceneName);
        Assert.All(audiomanage.instance.ListSound, s => Assert.Same(s.clip, s.source.clip));
    }

    [Fact]
    public void LaterLaunchOpensTheMenuWithoutAsking()
    {
        // A stored answer skips the dialog; Menu then comes between frames 85 and 91, and the
        // stored no makes the banner request non-personalized (npa=1).
        PlayerPrefs.SetString("P.ADS", "no");
        Engine.Load("splach");
        Run("frames 85");
        Assert.Equal("splach", Engine.sceneName);
        Assert.False(Active("priv"));
        Run("frames 6");
        Assert.Equal("Menu", Engine.sceneName);
        Assert.True(Logged("banner banner-unit requested (npa=1)"));
    }

    [Fact]
    public void MusicMutesAndTheChoiceHoldsUntilUnmuted()
    {
        ToMenu();
        // Music starts at volume 0.5; muting stores mute under sound, stops the music and greys
        // the icon.
        Sound music = audiomanage.instance.getsound("background");
        Assert.True(music.source.isPlaying);
        Assert.Equal(0.5f, music.source.volume);
        Run("click music");
        Assert.Equal("mute", PlayerPrefs.GetString("sound"));
        Assert.False(music.source.isPlaying);
        Assert.Equal(Color.grey, Get<Image>("music").color);
        // The log is cleared first so that Assert.Empty proves neither the play click nor the
        // reload logged anything while muted, and the grey icon shows the choice survived the
        // reload.
        Engine.log.Clear();
        Run("click play");
        Engine.Load("Menu");
        Run("frames 1");
        Assert.Empty(Engine.log);
        Assert.Equal(Color.grey, Get<Image>("music").color);
        Run("click music");
        Assert.True(music.source.isPlaying);
        Assert.Equal(Color.white, Get<Image>("music").color);
        Engine.log.Clear();
        audiomanage.instance.PlaySound("trumpet");
        audiomanage.instance.StopSound("trumpet");
        Assert.Empty(Engine.log);
        // With a character named in CaName, loading s1 lowers the background music from the menu's
        // 0.5 to 0.01.
        PlayerPrefs.SetString("CaName", "pl1");
        Engine.Load("s1");
        Run("frames 1");
        Assert.Equal(0.01f, music.source.volume);
    }

    [Fact]
    public void EscapeAndQuitOpenTheExitDialogAndPrivacyReopens()
    {
        ToMenu();
        // Escape opens the exit dialog and pauses time (timeScale 0); cancel closes it and sets
        // timeScale back to 1.
        Run("key escape", "frames 1");
        Assert.True(Active("Menureturn") && Active("back"));
        Assert.Equal(0, Time.timeScale);
        Run("click back/cancel");
        Assert.False(Active("back") || Active("Menureturn"));
        Assert.Equal(1, Time.timeScale);
        // Privacy reopens the consent dialog; after No, the start panel's quit opens the exit
        // dialog, whose own quit sets Engine.quit.
        Run("click privacy", "frames 1");
        Assert.True(Active("priv"));
        Run("click No", "click startpanel/quit");
        Assert.True(Active("back"));
        Run("click back/quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void QuitOutsideTheMenuRestoresTimeAndFadesToIt()
    {
        // Outside the menu the exit dialog's quit does not end the app: it closes the dialog, sets
        // timeScale back to 1 and fades to Menu within 31 frames.
        ToStage(1, false);
        Run("key escape", "frames 1");
        Assert.Equal(0, Time.timeScale);
        Run("click back/quit");
        Assert.False(Active("back"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(Engine.quit);
        Run("frames 31");
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Fact]
    public void MenuShowsCoinsLocksStagesAndSwitchesPanels()
    {
        // 42 coins show as +42; Range(0, 13) covers level0 to level12, all enabled, while level13
        // is disabled and level14 carries the lock sprite.
        PlayerPrefs.SetInt("AmoutPlayer", 42);
        ToMenu();
        Assert.Equal("+42", Get<Text>("Amount").text);
        Assert.All(Enumerable.Range(0, 13), i => Assert.True(Get<Button>("level" + i).enabled));
        Assert.False(Get<Button>("level13").enabled);
        Assert.Equal("lock", Get<Image>("level14").sprite.name);
        Assert.Equal(540, Get<LayoutElement>("level0").minWidth);
        Assert.Equal(540, Get<LayoutElement>("Listcaractre/pl2").minHeight);
        Run("click create");
        Assert.True(Active("Panlinfolevel") && Active("butonRetur"));
        Assert.False(Active("startpanel") || Active("bar"));
        // The notification Text is enabled by hand so that valueEdit can be seen to disable it;
        // moveTxt with 0,120 puts levelSavename at y 120.
        Get<Text>("notification").enabled = true;
        Run("send Menu valueEdit", "send Menu moveTxt 0,120");
        Assert.False(Get<Text>("notification").enabled);
        Assert.Equal(120, At("levelSavename").y);
        // butonRetur brings back the start panel, the bar and the figure; saved hides Title and
        // the figure, and play opens the character panel.
        Run("click butonRetur");
        Assert.True(Active("startpanel") && Active("bar") && Active("figure"));
        Assert.False(Active("Panlinfolevel") || Active("butonRetur"));
        Run("click saved");
        Assert.True(Active("savedlevel"));
        Assert.False(Get<Text>("Title").enabled || Active("figure"));
        Run("click butonRetur", "click play");
        Assert.True(Active("Pncaractere"));
        Assert.False(Active("startpanel") || Active("PanlLevel"));
    }

    [Fact]
    public void ShopSellsACharacterOnlyForEnoughCoins()
    {
        // With 150 coins pl3's price of 250 leaves its yes button off, and clicking it anyway
        // changes nothing; buying pl2 leaves 150 - 100 = 50, so pl2 costs 100.
        PlayerPrefs.SetInt("AmoutPlayer", 150);
        ToMenu();
        Run("click play");
        Assert.True(Active("pl1/select") && Active("pl2/buy"));
        Assert.False(Active("pl1/buy") || Active("pl2/select"));
        Run("click pl3/buy");
        Assert.Equal("250", Get<Text>("panelBuy/yes/Text").text);
        Assert.Equal("Solde: 150", Get<Text>("montant").text);
        Assert.Equal("pl3", Get<RawImage>("ca").texture.name);
        Assert.False(Get<Button>("panelBuy/yes").enabled);
        Run("click panelBuy/yes", "click panelBuy/cancel");
        Assert.Equal(0, PlayerPrefs.GetInt("pl3"));
        Assert.False(Active("panelBuy"));
        Run("click pl2/buy");
        Assert.True(Get<Button>("panelBuy/yes").enabled);
        Run("click panelBuy/yes");
        Assert.Equal(1, PlayerPrefs.GetInt("pl2"));
        Assert.Equal(50, PlayerPrefs.GetInt("AmoutPlayer"));
        Assert.True(Active("pl2/select"));
        Assert.Equal("Solde: 50", Get<Text>("Amount2").text);
    }

    [Fact]
    public void ChoosingACharacterAndAStageLoadsItWithTheBannerHidden()
    {
        PlayerPrefs.SetInt("pl3", 1);
        ToMenu();
        Run("click play", "click pl3/select");
        // Selecting pl3 stores it in CaName; level4 then stores stage mode and 4 under Level.
        Assert.Equal("pl3", PlayerPrefs.GetString("CaName"));
        Assert.True(Active("PanlLevel"));
        Assert.False(Active("Pncaractere"));
        Run("click level4");
        Assert.Equal("stage", PlayerPrefs.GetString("LevelMode"));
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
        // s1 arrives between frames 29 and 31 after the stage choice; the last banner line logged
        // is then the hide, and the spawned player is a pl3 clone.
        Run("frames 29");
        Assert.Equal("Menu", Engine.sceneName);
        Run("frames 2");
        Assert.Equal("s1", Engine.sceneName);
        Assert.Equal("banner hidden", Engine.log.Last(l => l.StartsWith("banner")));
        Assert.Equal("pl3(Clone)", Rope.player.name);
    }

    [Fact]
    public void SavedLevelsAreListedPlayedEditedAndDeleted()
    {
        ToMenu();
        Run("click saved", "frames 1");
        // With no saved file the empty label shows; the two saves appear only after Menu is
        // reloaded and saved is opened again.
        Assert.True(Get<Text>("empty").enabled);
        Save("castle");
        Save("hills");
        Engine.Load("Menu");
        Run("click saved", "frames 1");
        Assert.False(Get<Text>("empty").enabled);
        Transform grid = Find("grid").transform;
        // Of finds a row by the text of its first Text in depth-first order and returns the row's
        // child button with the given tag, so rows are told apart by level name rather than by
        // position.
        Button Of(string level, string tag) => grid.Cast<Transform>().Single(b => b.GetComponentInChildren<Text>().text == level)
            .Cast<Transform>().Single(c => c.tag == tag).GetComponent<Button>();
        Of("castle", "btdelete").onClick.Invoke();
        Assert.True(Active("Menudelete"));
        // Confirming the delete removes castle.data and its row, leaving hills as the first and
        // only child.
        Run("click Menudelete/yes", "frames 1");
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "castle.data")));
        Assert.Equal("hills", grid.GetChild(0).GetComponentInChildren<Text>().text);
        Assert.Equal(1, grid.childCount);
        Of("hills", "btmodifier").onClick.Invoke();
        Assert.Equal("Mlvl_Load", PlayerPrefs.GetString("LevelMode"));
        // Modifier fades at once with Mlvl_Load; the trigger is reset to null so that the fadin
        // seen at the end comes from the play path, where play opens the character panel and pl1's
        // select follows.
        Assert.Equal("fadin", Get<Animator>("fad").lastTrigger);
        Get<Animator>("fad").lastTrigger = null;
        Of("hills", "btplay").onClick.Invoke();
        Assert.Equal("lvl_Load", PlayerPrefs.GetString("LevelMode"));
        Assert.Equal("hills", PlayerPrefs.GetString("LVLname"));
        Assert.True(Active("Pncaractere"));
        Assert.False(Active("savedlevel"));
        Run("click pl1/select");
        Assert.Equal("fadin", Get<Animator>("fad").lastTrigger);
    }

    [Fact]
    public void RateAndPolicyOpenTheirAddressesAndShareHandsTheStoreLinkToFacebook()
    {
        ToMenu();
        Run("click rate", "click policy", "click share");
        // Substring(8) drops "OpenURL " to leave the store address that rate opened, and share
        // must hand that same address to Facebook.
        string store = Engine.log.Single(l => l.StartsWith("OpenURL https://play.google.com/")).Substring(8);
        Assert.True(Logged("OpenURL https://privacy.example/2019/07/Privacy.html"));
        Assert.True(Logged("Facebook share: " + store));
    }

    [Fact]
    public void MenuFigureFallsWhenItsRopeRunsOutAndBleedsOnce()
    {
        ToMenu();
        Run("frames 340");
        // At 340 frames the menu figure still hangs from its joint with the rope line drawn; by
        // 370 the joint is gone and the line is hidden.
        Assert.NotNull(Get<SpringJoint2D>("arm2"));
        Assert.True(Get<LineRenderer>("shoter").enabled);
        Run("frames 30");
        Assert.Null(Get<SpringJoint2D>("arm2"));
        Assert.False(Get<LineRenderer>("shoter").enabled);
        // The head hitting arm1 makes no blood, while two hits on ball make exactly one blood
        // clone and log the bouncing sound.
        Run("collide head arm1");
        Assert.Null(Find("blood(Clone)"));
        Run("collide head ball", "collide head ball");
        Assert.Single(Engine.Roots, g => g.name == "blood(Clone)");
        Assert.True(Logged("sound bouncing"));
    }
}
