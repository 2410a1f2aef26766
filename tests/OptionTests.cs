/*
 * xUnit tests that drive OptionController through the host's commands. Each test builds a scene
 * from a chosen save and checks the panels, time scale, volumes, saved data and printed output.
 * The constructor resets the statics kept between scenes and moves into an empty temp directory,
 * which the stub's persistentDataPath makes the save folder.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class OptionTests
{
    const string Slime = "com.Quatavia.SlimeEvolution";
    readonly StringWriter output = new StringWriter();
    GameScene scene;

    static DataManager Data => DataManager.Instance;

    public OptionTests()
    {
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        Console.SetOut(output);
        Time.timeScale = 1.0f;
        // Static flags survive between tests, so each test starts with play stopped and no
        // booster.
        GameManager.booster = GameManager.gameStart = GameManager.gameEnd = false;
        AndroidDevice.installedPackages.Clear();
        // The invariant culture maps to English in the stub's systemLanguage unless a test sets
        // another culture.
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
    }

    /// <summary>
    /// Writes save.json before building because SaveAndLoad reads it during Awake. The default save
    /// marks the tutorial as ended, and passing {} leaves it unset.
    /// </summary>
    OptionController Start(int buildIndex, string save = "{\"resultTutorialEnd\":true}")
    {
        File.WriteAllText("save.json", save);
        scene = GameScene.Build(buildIndex);
        // One frame, so every Start has run before the checks.
        Engine.Frame(0.25f);
        return scene.options;
    }

    void Run(params string[] lines)
    {
        foreach (string line in lines)
            Assert.True(Program.Run(scene, line), line);
    }

    [Fact]
    public void StartFollowsTheSavedFlags()
    {
        // musicOFF from the save turns music off on both panels and the BGM volume to 0, while SFX
        // stays on. slimePanel true hides the gem tag.
        OptionController o = Start(0, "{\"musicOFF\":true,\"slimePanel\":true}");
        Assert.Equal(("OFF", "off", "OFF", 0.0f), (o.main_musicText.text, o.ingame_musicButton.sprite.name, o.ingame_musicText.text, SoundManager.Instance.BGMSource.volume));
        Assert.Equal(("ON", "on", "ON", 1.0f), (o.main_SFXText.text, o.ingame_SFXButton.sprite.name, o.ingame_SFXText.text, SoundManager.Instance.SFXSource.volume));
        Assert.False(o.slimeGemTag.activeSelf);
    }

    [Theory]
    [InlineData("ko-KR", "게임을 종료하시겠습니까?", "kr")]
    [InlineData("es-ES", "¿Salir del juego?", "en")]
    [InlineData("fr-FR", "Do you wish to exit the game?", "en")]
    public void DialogTextsFollowTheSystemLanguage(string culture, string quitText, string sprite)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        // Korean gets Korean text and the kr sprite, Spanish gets Spanish text but the en sprite,
        // and French falls back to English. The gem tag shows because slimePanel defaults to
        // false.
        OptionController o = Start(2);
        Assert.Equal((quitText, sprite), (o.option_reallyQuitText.text, o.slimeImage.sprite.name));
        Assert.True(o.slimeGemTag.activeSelf);
    }

    [Fact]
    public void OptionPanelPausesOnlyDuringPlayAndCloseRestores()
    {
        OptionController o = Start(0);
        // Before play starts, the button opens the main panel without pausing. Once gameStart is
        // set, it opens the ingame panel and sets the time scale to 0.
        Run("click OptionButtonOpen");
        Assert.Equal((true, false, 1.0f), (o.mainOption.activeSelf, o.ingameOption.activeSelf, Time.timeScale));
        Run("click MainOptionClose", "set gameStart true", "click OptionButtonOpen");
        Assert.Equal((false, true, 0.0f), (o.mainOption.activeSelf, o.ingameOption.activeSelf, Time.timeScale));
        Run("click IngameOptionClose");
        Assert.Equal((false, 1.0f), (o.ingameOption.activeSelf, Time.timeScale));
        Run("click OptionButtonOpen", "click ResumeButton");
        Assert.Equal((false, 1.0f), (o.ingameOption.activeSelf, Time.timeScale));
    }

    [Theory]
    [InlineData("booster", "{\"resultTutorialEnd\":true}")]
    [InlineData("gameEnd", "{\"resultTutorialEnd\":true}")]
    [InlineData("gameStart", "{}")]
    public void OptionPanelRefusesDuringBoosterBeforeTutorialEndAndAfterGameEnd(string flag, string save)
    {
        OptionController o = Start(0, save);
        // In the third case the flag set is gameStart again, so the panel is refused by the save
        // lacking resultTutorialEnd.
        Run("set gameStart true", "set " + flag + " true", "click OptionButtonOpen");
        Assert.Equal((false, 1.0f), (o.ingameOption.activeSelf, Time.timeScale));
    }

    [Fact]
    public void FishFarmOptionPanelDoesNotPause()
    {
        OptionController o = Start(2);
        Run("set gameStart true", "click FishFarmOptionButtonOpen");
        Assert.Equal((true, 1.0f), (o.mainOption.activeSelf, Time.timeScale));
        Time.timeScale = 0.0f;
        Run("click MainOptionClose");
        Assert.Equal((false, 1.0f), (o.mainOption.activeSelf, Time.timeScale));
    }

    [Fact]
    public void MusicToggleSwitchesSpriteTextVolumeAndFlag()
    {
        OptionController o = Start(0);
        // Each click flips the ingame text, the main sprite, the BGM volume between 0 and 1, and
        // the saved musicOFF flag.
        Run("click MusicOnOFF");
        Assert.Equal(("OFF", "off", 0.0f, true), (o.ingame_musicText.text, o.main_musicButton.sprite.name, SoundManager.Instance.BGMSource.volume, Data.musicOFF));
        Run("click MusicOnOFF");
        Assert.Equal(("ON", "on", 1.0f, false), (o.ingame_musicText.text, o.main_musicButton.sprite.name, SoundManager.Instance.BGMSource.volume, Data.musicOFF));
    }

    [Fact]
    public void SFXToggleSwitchesSpriteTextVolumeAndFlag()
    {
        OptionController o = Start(0);
        Run("click SFXONOFF");
        Assert.Equal(("OFF", "off", 0.0f, true), (o.ingame_SFXText.text, o.main_SFXButton.sprite.name, SoundManager.Instance.SFXSource.volume, Data.SFXOFF));
        Run("click SFXONOFF");
        Assert.Equal(("ON", "on", 1.0f, false), (o.ingame_SFXText.text, o.main_SFXButton.sprite.name, SoundManager.Instance.SFXSource.volume, Data.SFXOFF));
        // The last line printed is the click at volume 0, so the second toggle plays its sound
        // before turning the volume back up.
        Assert.EndsWith("sound click at volume 0" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void EscapeOpensTheQuitDialogAndResumeGameRestores()
    {
        OptionController o = Start(1);
        // Two Escape presses leave the quit dialog open and time paused.
        Run("set gameStart true", "key Escape", "key Escape");
        Assert.Equal((true, 0.0f), (o.quitDialog.activeSelf, Time.timeScale));
        Run("click ResumeGame");
        Assert.Equal((false, 1.0f), (o.quitDialog.activeSelf, Time.timeScale));
        // With the ingame panel open, Escape and then ResumeGame leave that panel open and time
        // paused, and only IngameOptionClose restores it.
        Run("click OptionButtonOpen", "key Escape", "click ResumeGame");
        Assert.Equal((true, 0.0f), (o.ingameOption.activeSelf, Time.timeScale));
        Run("click IngameOptionClose");
        Assert.Equal(1.0f, Time.timeScale);
        Run("set booster true", "key Escape");
        Assert.False(o.quitDialog.activeSelf);
    }

    [Fact]
    public void QuitGameInSceneOneSavesTheFeverTimerAndTheNextStartReadsIt()
    {
        Start(1, "{\"musicOFF\":true,\"feverTime\":30,\"fishFarmGold\":7}");
        // The fever timer starts at 30 and loses 0.25 in Start's frame and 2 in the wait, giving
        // the 27.75 read back. Quitting in scene 1 leaves fishFarmGold at 7 and currentGold at 0.
        Run("wait 2", "click QuitGame");
        Assert.True(Engine.quit);
        OptionController o = Start(0, File.ReadAllText("save.json"));
        Assert.Equal((27.75f, 7, 0), (Data.feverTime, Data.fishFarmGold, Data.currentGold));
        Assert.Equal("OFF", o.main_musicText.text);
    }

    [Fact]
    public void QuitGameElsewhereMovesTheFishFarmGoldIntoTheSave()
    {
        Start(2, "{\"currentGold\":3,\"fishFarmGold\":7}");
        // Outside scene 1, quitting moves fishFarmGold into currentGold before saving: 3 + 7 = 10,
        // with 0 left.
        Run("click QuitGame");
        Start(2, File.ReadAllText("save.json"));
        Assert.Equal((10, 0), (Data.currentGold, Data.fishFarmGold));
    }

    [Fact]
    public void RankButtonsPostTheBestScoreAndAchievementButtonShowsAchievements()
    {
        Start(0, "{\"bestScore\":120}");
        Run("click RankButton", "click RankUploadButton", "click AchievementButton");
        string shown = output.ToString();
        // Three pieces mean the report-then-leaderboard pair was printed twice, once per rank
        // button.
        Assert.Equal(3, shown.Split("score 120 reported to rank" + Environment.NewLine + "leaderboard shown").Length);
        Assert.Contains("achievements shown", shown);
    }

    [Fact]
    public void CommunityButtonOpensTheCommunityPage()
    {
        Start(0);
        Run("click CommunityButton");
        Assert.Contains("open https://www.facebook.com/quatavia37/", output.ToString());
    }

    [Fact]
    public void InstallRewardGrantsOnceAndRefreshesTheShownGems()
    {
        OptionController o = Start(0, "{\"currentDiamond\":5}");
        Run("click SlimeAdsButton");
        Assert.True(o.reallySlimeDownloadPanel.activeSelf);
        // After the store opens and the app is installed, 20 seconds of play grant 25 gems, so 5 +
        // 25 = 30. The gem text shows 30, the flag is saved, and only the success panel stays
        // open.
        Run("click YesInstallSlimeGame", "install " + Slime, "wait 20");
        Assert.Equal((30, "30", true), (Data.currentDiamond, scene.gemText.text, Data.slimePanel));
        Assert.Equal((false, false, true), (o.reallySlimeDownloadPanel.activeSelf, o.slimeGemTag.activeSelf, o.successToAchieveSlimeGem.activeSelf));
        Assert.Contains("open https://play.google.com/store/apps/details?id=" + Slime, output.ToString());
        Run("click SlimeAdsButton");
        Assert.False(o.reallySlimeDownloadPanel.activeSelf);
    }

    [Fact]
    public void InstallRewardInTheFishFarmRefreshesItsManager()
    {
        Start(2);
        Run("click YesInstallSlimeGame", "install " + Slime, "wait 1");
        Assert.Equal("25", scene.gemText.text);
    }

    [Fact]
    public void InstallRewardNeedsTheAppAndRunningTime()
    {
        OptionController o = Start(0);
        // Without the app installed, the confirm panel closes and no gems are granted.
        Run("click SlimeAdsButton", "click YesInstallSlimeGame", "wait 1");
        Assert.Equal((false, 0), (o.reallySlimeDownloadPanel.activeSelf, Data.currentDiamond));
        // Escape sets the time scale to 0, and frames pass scaled time, so 30 paused seconds grant
        // nothing. After resuming, 19 seconds are enough for 25 gems.
        Run("install " + Slime, "set gameStart true", "key Escape", "wait 30");
        Assert.Equal(0, Data.currentDiamond);
        Run("click ResumeGame", "wait 19");
        Assert.Equal(25, Data.currentDiamond);
    }

    [Fact]
    public void RestartLoadsSceneZeroWithPlayStopped()
    {
        Start(1);
        Run("set gameStart true", "key Escape", "click RestartButton");
        Assert.Equal((1.0f, false, 0), (Time.timeScale, GameManager.gameStart, SceneManager.GetActiveScene().buildIndex));
    }

    [Fact]
    public void TestRewardGrantsNothingAfterItsEndDate()
    {
        Start(0);
        // The test button grants no gems and leaves the first ship, harpoon and book locked.
        Run("click ClickTestButton");
        Assert.Equal((0, false, false, false), (Data.currentDiamond, Data.purchasedShip[0], Data.getHarpoon[0], Data.unlockBook[0]));
    }
}
