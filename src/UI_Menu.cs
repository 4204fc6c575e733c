/*
 * Drives the main menu: when enabled it slides the button group into place, fills in the player's
 * flag, name and scores from saved data, and after a second starts an endless wobble on the
 * leaderboard button; disabling slides the buttons away and stops the wobble. Buttons route
 * through the Mangers sound and game-state objects, the two option panels are kept mutually
 * exclusive, music mute is stored under the "sound" PlayerPrefs key, and sharing captures a
 * screenshot, then waits for its file before handing it to the native share sheet.
 */
using System.Collections;
using System.IO;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Handles Main Menu UI
public class UI_Menu : MonoBehaviour
{

    [Header("TEXTS")]
    [SerializeField] private TextMeshProUGUI countryText;
    [SerializeField] private TextMeshProUGUI totalScore;
    [SerializeField] private TextMeshProUGUI bestScore;

    public GameObject moreOptions;
    public GameObject configOptions;
    public WavySprite wavyFlag;

    public Image soundImageButton;
    public GameObject internetConnection;

    [Space]
    [SerializeField] private GameObject buttons;
    [SerializeField] private GameObject userData;

    /// <summary>
    /// Both flags start false; at most one of the two panels is shown at a time.
    /// </summary>
    private bool optionsOpen, configOpen = false;

    [Header("BUTTONS EFFECTS")]
    [SerializeField] private GameObject leaderBtn;
    private Vector3 leaderBtnScaleInitial;
    Sequence leaderboardSeq;

    private void OnEnable()
    {
        buttons.GetComponent<RectTransform>().DOAnchorPosY(0, 1.0f, true);
       

        SetMenuUserData();

        // Captured here so OnDisable can put the button back to this scale.
        leaderBtnScaleInitial = leaderBtn.transform.localScale;

        StartCoroutine(ButtonEffects());
    }

    private void OnDisable()
    {
        // Slides the buttons to 750 units below their resting place over 0.7 s, undoing the
        // slide-in from OnEnable.
        buttons.GetComponent<RectTransform>().DOAnchorPosY(-750, 0.7f, true);
        
        leaderboardSeq.Kill();

        leaderBtn.transform.localScale = leaderBtnScaleInitial;
    }

    #region BUTTONS

    public void StartGame()
    {
        Mangers.Sound.PlayClick();
        StartCoroutine(StartGameCR());
    }

    private IEnumerator StartGameCR()
    {
        // Waits one frame so the game-state switch happens after the click handler and its sound
        // call have returned.
        yield return null;
        Mangers.Game.SetState(typeof(PlayState));
    }

    public void OpenLeaderboard()
    {
        Mangers.Sound.PlayClick();
        Mangers.Game.SetState(typeof(LeaderboardState));
    }

    public void ExitGame()
    {
        Application.Quit();
    }


    public string screenShotName = "screenshot.png";    

    #endregion


    public void OpenMoreOptions()
    {
        Mangers.Sound.PlayClick();

        // Opening this panel closes the config panel; pressing again hides both.
        if (!optionsOpen)
        {
            optionsOpen = true;
            configOpen = false;
            moreOptions.SetActive(true);
            configOptions.SetActive(false);
        }
        else
        {
            optionsOpen = false;
            configOptions.SetActive(false);
            moreOptions.SetActive(false);
        }
    }

    public void OpenConfigOptions()
    {
        Mangers.Sound.PlayClick();

        if (!configOpen)
        {
            configOpen = true;
            optionsOpen = false;
            configOptions.SetActive(true);
            moreOptions.SetActive(false);

        }
        else
        {
            configOpen = false;
            configOptions.SetActive(false);
            moreOptions.SetActive(false);
        }
    }

    public void CloseOptions()
    {
        optionsOpen = false;
        configOpen = false;
        configOptions.SetActive(false);
        moreOptions.SetActive(false);
    }

    public void OpenMoreGames()
    {
        Mangers.Sound.PlayClick();

        // Opens the Android store link on every platform.
        Application.OpenURL(Constants.ANDROID_STORE_URL);
    }

    public void ChangeSettingsSound()
    {
        Mangers.Sound.PlayClick();

        // "sound" stores 1 for muted and 0 for music on. With no key yet, a press mutes and stores 1.
        if (PlayerPrefs.HasKey("sound"))
        {
            // A stored value other than 0 or 1 matches neither branch, so nothing changes except
            // the Save below.
            if (PlayerPrefs.GetInt("sound") == 1)
            {
                Mangers.Sound.MusicaMute(false);
                PlayerPrefs.SetInt("sound", 0);
                soundImageButton.sprite = Resources.Load<Sprite>("Sprites/UI/musicaon18");
            }
            else if (PlayerPrefs.GetInt("sound") == 0)
            {
                Mangers.Sound.MusicaMute(true);
                PlayerPrefs.SetInt("sound", 1);
                soundImageButton.sprite = Resources.Load<Sprite>("Sprites/UI/musicaoff18");
            }
        }
        else
        {
            Mangers.Sound.MusicaMute(true);
            PlayerPrefs.SetInt("sound", 1);
            soundImageButton.sprite = Resources.Load<Sprite>("Sprites/UI/musicaoff18");
        }

        PlayerPrefs.Save();
    }

    public void CheckMusic()
    {
        // Applies the stored setting without toggling it; with no key yet, music plays and 0 is
        // stored, while the button keeps its current sprite.
        if (PlayerPrefs.HasKey("sound"))
        {
            if (PlayerPrefs.GetInt("sound") == 1)
            {
                Mangers.Sound.MusicaMute(true);

                soundImageButton.sprite = Resources.Load<Sprite>("Sprites/UI/musicaoff18");
            }
            else if (PlayerPrefs.GetInt("sound") == 0)
            {
                Mangers.Sound.MusicaMute(false);
                soundImageButton.sprite = Resources.Load<Sprite>("Sprites/UI/musicaon18");
            }
        }
        else
        {
            Mangers.Sound.MusicaMute(false);
            PlayerPrefs.SetInt("sound", 0);
        }
    }


    public void SetMenuUserData()
    {
        // Loads the flag texture whose Resources file name equals the saved country string.
        wavyFlag.texture = Resources.Load("Sprites/Flags/" + Mangers.SaveLoad.playerData.Country) as Texture2D;

        if (Social.localUser.authenticated)
        {
            countryText.SetText(Social.localUser.userName);
        }
        else
        {
            countryText.SetText(Mangers.SaveLoad.playerData.Country);
        }

        totalScore.SetText(Mangers.SaveLoad.playerData.TotalScore.ToString());
        bestScore.SetText(Mangers.SaveLoad.playerData.BestScore.ToString());

    }

    public void ShareScreenShotWithText(string _text)
    {
        // Deleting any earlier file lets DelayedShare wait for the new capture instead of finding
        // the old one.
        string screenShotPath = Application.persistentDataPath + "/" + screenShotName;
        if (File.Exists(screenShotPath))
        {
            File.Delete(screenShotPath);
        }

        // Hides the options panel so it is not in the screenshot; DelayedShare shows it again.
        moreOptions.SetActive(false);

        ScreenCapture.CaptureScreenshot(screenShotName);

        StartCoroutine(DelayedShare(screenShotPath, _text));

    }

    IEnumerator DelayedShare(string _screenPath, string _text)
    {
        // The capture is written after the current frame, so this checks every 0.02 s until the
        // file appears.
        while (!File.Exists(_screenPath))
        {
            yield return new WaitForSeconds(0.02f);
        }

        NativeShare.Share(_text, _screenPath, string.Empty, string.Empty, "image/png", true, "Select sharing app");
        moreOptions.SetActive(true);
    }

    private IEnumerator ButtonEffects()
    {
        yield return new WaitForSeconds(1.0f);

        // Starts after the 1 s slide-in; turns the button to -30 degrees on z over 3 s and back,
        // repeating forever (-1 loops).
        leaderboardSeq = DOTween.Sequence();
        leaderboardSeq.Append(leaderBtn.transform.DOLocalRotate(new Vector3(0, 0, -30), 3.0f, RotateMode.FastBeyond360));
        leaderboardSeq.SetLoops(-1, LoopType.Yoyo);

    }
}
