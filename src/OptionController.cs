/*
 * Runs the options panels and the quit dialog of a Unity scene. It opens and closes them, pauses
 * and restores Time.timeScale, switches music and sound effects on and off, fills dialog text in
 * the player's language, and grants a one-time 25-gem reward for installing another app. The open
 * and close methods share currentTimeScale, so a close writes back whatever the most recent open
 * stored. Opening pauses play only while GameManager.gameStart is set. Sound settings live in the
 * DataManager musicOFF and SFXOFF flags: Start shows them through InitialSound, and the toggle
 * methods flip them after updating sprites, labels and AudioSource volumes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionController : MonoBehaviour {
    public GameObject mainOption;
    public GameObject ingameOption;
    public Image main_musicButton;
    public Text main_musicText;
    public Image main_SFXButton;
    public Text main_SFXText;
    public Image ingame_musicButton;
    public Text ingame_musicText;
    public Image ingame_SFXButton;
    public Text ingame_SFXText;
    public Sprite onImage;
    public Sprite offImage;
    public GameObject quitDialog;
    public GameObject slimeGemTag;
    public GameObject reallySlimeDownloadPanel;
    public GameObject successToAchieveSlimeGem;
    public Text option_achieveGemBySlimeText;
    public Text option_achieveGemBySlimeConfirmText;
    public Text option_reallyInstallSlimeText;
    public Text option_yesInstallText;
    public Text option_noInstallText;
    public Text option_reallyQuitText;
    public Text option_yesQuitText;
    public Text option_noQuitText;
    public Image slimeImage;
    public Sprite kr_slimeImage;
    public Sprite en_slimeImage;

    /// <summary>
    /// Time scale recorded when the quit dialog or an options panel opens, and written back when it
    /// closes. It starts at 1, so a close with no earlier open resumes at normal speed.
    /// </summary>
    private float currentTimeScale = 1.0f;

    /// <summary>
    /// Does nothing while GameManager.booster is set. Example: during play at scale 1 with no panel
    /// open, Escape stores 1, shows the dialog and sets the scale to 0. A second Escape keeps the
    /// stored 1 instead of overwriting it with 0.
    /// </summary>
    private void OpenQuitDialog()
    {
        if (GameManager.booster)
            return;

        SoundManager.Instance.ClickSound();

        // The time scale is stored before pausing so ResumeGame can restore it. It is stored even
        // when play is not started, but not while this dialog or the in-game panel holds play paused.
        if (!quitDialog.activeSelf && (ingameOption == null || !ingameOption.activeSelf))
            currentTimeScale = Time.timeScale;

        quitDialog.SetActive(true);

        // Before play starts the dialog only appears and the game keeps running.
        if(GameManager.gameStart)
            Time.timeScale = 0.0f;
    }
    /// <summary>
    /// Hides the quit dialog and puts back the scale stored by OpenQuitDialog or one of the option
    /// openers.
    /// </summary>
    public void ResumeGame()
    {
        SoundManager.Instance.ClickSound();

        quitDialog.SetActive(false);

        // An open in-game panel keeps play paused until it is closed.
        if (ingameOption == null || !ingameOption.activeSelf)
            Time.timeScale = currentTimeScale;
    }
    /// <summary>
    /// Both branches save before quitting. In the scene at build index 1, an active object named
    /// "FeverButton" must exist to receive the message that stores its fever timing. Any other
    /// scene adds fish-farm gold first, so it is included in the save.
    /// </summary>
    public void QuitGame()
    {
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            GameObject.Find("FeverButton").SendMessage("SaveTimeDataForFever");
            SaveAndLoad.Instance.Save();
            Application.Quit();
        }
        else
        {
            SaveAndLoad.Instance.AddFishFarmGold();
            SaveAndLoad.Instance.Save();
            Application.Quit();
        }
    }
    /// <summary>
    /// Escape is checked every frame and only ever opens the dialog; closing goes through
    /// ResumeGame or QuitGame.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OpenQuitDialog();
        }
    }
    /// <summary>
    /// Applies the saved sound settings before setting any text. The gem tag is hidden once
    /// slimePanel shows the reward was already claimed.
    /// </summary>
    void Start()
    {
        InitialSound();

        if (DataManager.Instance.slimePanel)
        {
            slimeGemTag.SetActive(false);
        }

        // Korean and Spanish get their own strings; every other system language falls back to
        // English. Spanish also uses the English sprite.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            option_achieveGemBySlimeText.text = "보석 25개를 성공적으로 획득했습니다!\n축하합니다";
            option_achieveGemBySlimeConfirmText.text = "확인";

            option_reallyInstallSlimeText.text = "'슬라임 어디까지 키워봤니' 게임\n설치 시 무료보석 25개를 드립니다.\n설치하시겠습니까?";
            option_yesInstallText.text = "네";
            option_noInstallText.text = "아니오";

            option_reallyQuitText.text = "게임을 종료하시겠습니까?";
            option_yesQuitText.text = "네";
            option_noQuitText.text = "아니오";

            slimeImage.sprite = kr_slimeImage;
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            option_achieveGemBySlimeText.text = "¡Has ganado 25 gemas!\nFelicidades";
            option_achieveGemBySlimeConfirmText.text = "OK";

            option_reallyInstallSlimeText.text = "Consigue 25 gemas por descargar Slime Evolution.\n¿Descargar??";
            option_yesInstallText.text = "Sí";
            option_noInstallText.text = "No";

            option_reallyQuitText.text = "¿Salir del juego?";
            option_yesQuitText.text = "Sí";
            option_noQuitText.text = "No";

            slimeImage.sprite = en_slimeImage;
        }
        else
        {
            option_achieveGemBySlimeText.text = "You have successfully earned 25 gems!\nCongratulations";
            option_achieveGemBySlimeConfirmText.text = "OK";

            option_reallyInstallSlimeText.text = "You will receive 25 free gems for installing the slime evolution.\nWill you install it?";
            option_yesInstallText.text = "Yes";
            option_noInstallText.text = "No";

            option_reallyQuitText.text = "Do you wish to exit the game?";
            option_yesQuitText.text = "Yes";
            option_noQuitText.text = "No";

            slimeImage.sprite = en_slimeImage;
        }
    }
    /// <summary>
    /// Shows the saved flags on the UI without changing them. musicOFF true gives the off sprite,
    /// an "OFF" label and BGM volume 0; false gives the on sprite, "ON" and volume 1. SFX follows
    /// the same pattern. SetNativeSize resizes each Image to its new sprite, and the in-game
    /// controls are only touched when they are assigned.
    /// </summary>
    private void InitialSound()
    {
        if (DataManager.Instance.musicOFF == true)
        {
            main_musicButton.sprite = offImage;
            main_musicButton.SetNativeSize();
            if (ingame_musicButton != null)
            {
                ingame_musicButton.sprite = offImage;
                ingame_musicButton.SetNativeSize();
            }

            main_musicText.text = "OFF";
            if(ingame_musicText!=null)
                ingame_musicText.text = "OFF";

            SoundManager.Instance.BGMSource.volume = 0.0f;
        }
        else
        {
            main_musicButton.sprite = onImage;
            main_musicButton.SetNativeSize();
            if (ingame_musicButton != null)
            {
                ingame_musicButton.sprite = onImage;
                ingame_musicButton.SetNativeSize();
            }

            main_musicText.text = "ON";
            if (ingame_musicText != null)
                ingame_musicText.text = "ON";

            SoundManager.Instance.BGMSource.volume = 1.0f;
        }

        if (DataManager.Instance.SFXOFF == true)
        {
            main_SFXButton.sprite = offImage;
            main_SFXButton.SetNativeSize();
            if (ingame_SFXButton != null)
            {
                ingame_SFXButton.sprite = offImage;
                ingame_SFXButton.SetNativeSize();
            }

            main_SFXText.text = "OFF";
            if (ingame_SFXText != null)
                ingame_SFXText.text = "OFF";


            SoundManager.Instance.SFXSource.volume = 0.0f;
        }
        else
        {
            main_SFXButton.sprite = onImage;
            main_SFXButton.SetNativeSize();
            if (ingame_SFXButton != null)
            {
                ingame_SFXButton.sprite = onImage;
                ingame_SFXButton.SetNativeSize();
            }

            main_SFXText.text = "ON";
            if (ingame_SFXText != null)
                ingame_SFXText.text = "ON";
            SoundManager.Instance.SFXSource.volume = 1.0f;
        }
    }
    /// <summary>
    /// Opens only when no booster is active, the result tutorial has ended and the game has not
    /// ended. Before play it shows the main panel and leaves time running. During play it stores
    /// the scale (for example 1), sets 0 and shows the in-game panel; closing that panel sets 1
    /// again.
    /// </summary>
    public void OptionButtonOpen()
    {
        if (!GameManager.booster && DataManager.Instance.resultTutorialEnd == true && GameManager.gameEnd ==false)
        {
            SoundManager.Instance.ClickSound();
            currentTimeScale = Time.timeScale;

            if(GameManager.gameStart)
                Time.timeScale = 0.0f;

            if(!GameManager.gameStart)
                mainOption.SetActive(true);
            else
                ingameOption.SetActive(true);
        }
    }
    /// <summary>
    /// Fish-farm version: checks only gameEnd, never pauses and always shows the main panel. It
    /// still records the scale so MainOptionClose writes back an unchanged value.
    /// </summary>
    public void FishFarmOptionButtonOpen()
    {
        if (!GameManager.gameEnd)
        {
            SoundManager.Instance.ClickSound();
            currentTimeScale = Time.timeScale;

            mainOption.SetActive(true);
        }
    }
    /// <summary>
    /// Writes back the last stored scale, which is 1 if no opener has run yet.
    /// </summary>
    public void MainOptionClose()
    {
        SoundManager.Instance.ClickSound();

        Time.timeScale = currentTimeScale;

        mainOption.SetActive(false);
    }
    public void IngameOptionClose()
    {
        SoundManager.Instance.ClickSound();

        Time.timeScale = currentTimeScale;

        ingameOption.SetActive(false);
    }
    /// <summary>
    /// Tests the flag before flipping it. If music is on, the controls switch to the off state, BGM
    /// drops to 0 and the flag then becomes true; otherwise the reverse happens with volume 1. The
    /// flip must stay after the branch, because the branch reads the old value.
    /// </summary>
    public void MusicOnOFF()
    {
        SoundManager.Instance.ClickSound();

        if (DataManager.Instance.musicOFF != true)
        {
            main_musicButton.sprite = offImage;
            main_musicButton.SetNativeSize();
            if (ingame_musicButton != null)
            {
                ingame_musicButton.sprite = offImage;
                ingame_musicButton.SetNativeSize();
            }

            main_musicText.text = "OFF";
            if (ingame_musicText != null)
                ingame_musicText.text = "OFF";

            SoundManager.Instance.BGMSource.volume = 0.0f;
        }
        else
        {
            main_musicButton.sprite = onImage;
            main_musicButton.SetNativeSize();
            if (ingame_musicButton != null)
            {
                ingame_musicButton.sprite = onImage;
                ingame_musicButton.SetNativeSize();
            }

            main_musicText.text = "ON";
            if (ingame_musicText != null)
                ingame_musicText.text = "ON";

            SoundManager.Instance.BGMSource.volume = 1.0f;
        }

        DataManager.Instance.musicOFF = !DataManager.Instance.musicOFF;
    }
    /// <summary>
    /// Works the same way as MusicOnOFF, but for the SFX controls, SFXSource and the SFXOFF flag.
    /// </summary>
    public void SFXONOFF()
    {
        SoundManager.Instance.ClickSound();

        if (DataManager.Instance.SFXOFF != true)
        {
            main_SFXButton.sprite = offImage;
            main_SFXButton.SetNativeSize();
            if (ingame_SFXButton != null)
            {
                ingame_SFXButton.sprite = offImage;
                ingame_SFXButton.SetNativeSize();
            }

            main_SFXText.text = "OFF";
            if (ingame_SFXText != null)
                ingame_SFXText.text = "OFF";

     
            SoundManager.Instance.SFXSource.volume = 0.0f;
        }
        else
        {
            main_SFXButton.sprite = onImage;
            main_SFXButton.SetNativeSize();
            if (ingame_SFXButton != null)
            {
                ingame_SFXButton.sprite = onImage;
                ingame_SFXButton.SetNativeSize();
            }

            main_SFXText.text = "ON";
            if (ingame_SFXText != null)
                ingame_SFXText.text = "ON";
            SoundManager.Instance.SFXSource.volume = 1.0f;
        }

        DataManager.Instance.SFXOFF = !DataManager.Instance.SFXOFF;
    }
    /// <summary>
    /// Posts the rank score to the leaderboard through GPGSManager, exactly like RankUploadButton.
    /// </summary>
    public void RankButton()
    {
        SoundManager.Instance.ClickSound();

        GPGSManager.Instance.PostRankScoreToLeaderBoard();
    }
    public void RankUploadButton()
    {
        SoundManager.Instance.ClickSound();

        GPGSManager.Instance.PostRankScoreToLeaderBoard();
    }
    public void AchievementButton()
    {
        SoundManager.Instance.ClickSound();

        GPGSManager.Instance.ShowAchievement();
    }
    public void CommunityButton()
    {
        SoundManager.Instance.ClickSound();

        Application.OpenURL("https://www.facebook.com/quatavia37/");
    }
    /// <summary>
    /// Asks the Android package manager for a launch intent for the given package and returns true
    /// only when one comes back. An exception from that call is logged and treated as not
    /// installed.
    /// </summary>
    public bool IsAppInstalled(string bundleID)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
        
        Debug.Log(" ********LaunchOtherApp ");
        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
           
        }
        catch (System.Exception e)
        {
            Debug.Log("exception" + e.Message);
        }
        if (launchIntent == null)
            return false;
        return true;
    }

    /// <summary>
    /// Once the reward has been claimed the button goes straight to the store page. Before that, it
    /// shows the confirmation panel first.
    /// </summary>
    public void SlimeAdsButton()
    {
        SoundManager.Instance.ClickSound();

        if (DataManager.Instance.slimePanel)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.Quatavia.SlimeEvolution");
        }
        else if(DataManager.Instance.slimePanel ==false)
        {
            reallySlimeDownloadPanel.SetActive(true);
        }

    }
    /// <summary>
    /// Opens the store page and schedules two install checks, at 1 and at 20 seconds. Invoke delays
    /// count in scaled time, so the checks wait while the time scale is 0.
    /// </summary>
    public void YesInstallSlimeGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Quatavia.SlimeEvolution");
        Invoke("SuccessInstallSlimeGame", 1.0f);
        Invoke("SuccessInstallSlimeGame", 20.0f);
    }
    /// <summary>
    /// Each check hides the confirmation panel, but gems are granted at most once because
    /// slimePanel becomes true after the first grant. Example: if the app is found at 20 seconds
    /// but not at 1, the first check does nothing and the second adds 25 gems.
    /// </summary>
    private void SuccessInstallSlimeGame()
    {
        reallySlimeDownloadPanel.SetActive(false);

        if (IsAppInstalled("com.Quatavia.SlimeEvolution") && !DataManager.Instance.slimePanel)
        {
            SoundManager.Instance.GetGoldSound();

            DataManager.Instance.currentDiamond += 25;

            // Refreshes the currency display of whichever manager is present in the scene, trying
            // GameManager first.
            if (GameObject.Find("GameManager") != null)
            {
                GameObject.Find("GameManager").SendMessage("ResetGoldAndGem");
            }
            else if (GameObject.Find("FishFarmManager") != null)
            {
                GameObject.Find("FishFarmManager").SendMessage("ResetGold");
            }

            DataManager.Instance.slimePanel = true;

            slimeGemTag.SetActive(false);
            reallySlimeDownloadPanel.SetActive(false);
            successToAchieveSlimeGem.SetActive(true);
        }

    }

    /// <summary>
    /// Closes the in-game panel and restores the stored scale, the same as IngameOptionClose.
    /// </summary>
    public void ResumeButton()
    {
        SoundManager.Instance.ClickSound();

        Time.timeScale = currentTimeScale;

        ingameOption.SetActive(false);
    }
    /// <summary>
    /// Sets the scale to 1 directly instead of the stored value, so reloaded scene 0 runs at normal
    /// speed. gameStart is a static flag on GameManager, so it keeps its value across the scene
    /// load and is cleared here.
    /// </summary>
    public void RestartButton()
    {
        SoundManager.Instance.ClickSound();

        Time.timeScale = 1.0f;

        GameManager.gameStart = false;

        SceneManager.LoadScene(0, LoadSceneMode.Single);
    }
}
