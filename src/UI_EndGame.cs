/*
 * Runs the end-of-game panel. Each time it is shown, it counts the score up, then reveals the best
 * score and the buttons in turn, and punches a record badge when the score matches or beats the
 * best. The buttons go to the menu or replay through state changes. Sharing captures a screenshot
 * and hands it to NativeShare once the file appears.
 */
using UnityEngine;
using TMPro;
using System.IO;
using System.Collections;
using DG.Tweening;

public class UI_EndGame : MonoBehaviour
{
    [Header("TEXTMESH PRO")]
    public TextMeshProUGUI score;
    public TextMeshProUGUI bestScore;

    [Header("GAMEOBJECTS")]
    public GameObject scoreGO;
    public GameObject bestGO;
    public GameObject buttonsGO;
    public GameObject ballGO;

    [Header("RECORD")]
    public GameObject recordGO;
    public ParticleSystem recordPS;

    /// <summary>
    /// File name passed to ScreenCapture; the share path joins it to persistentDataPath.
    /// </summary>
    public string screenShotName = "screenshot.png";
    Sequence recordSeq;

    /// <summary>
    /// The count-up runs each time the end screen is shown. OnDisable hides its parts and stops the
    /// record badge's punch so the next showing starts empty.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine(ScoreCounting());
    }

    private void OnDisable()
    {
        scoreGO.SetActive(false);
        bestGO.SetActive(false);
        buttonsGO.SetActive(false);
        recordGO.SetActive(false);
        recordSeq.Kill();
        // The punch can stop partway through, so the badge scale is restored for the next showing.
        recordGO.transform.localScale = Vector3.one;
    }

    public void GoMenu()
    {
        Mangers.Sound.PlayClick();
        Mangers.Game.SetState(typeof(MenuState));
    }

    public void RePlay()
    {
        Mangers.Sound.PlayClick();
        StartCoroutine(Replay());
    }

    IEnumerator Replay() 
    {
        yield return null;
        // The state change waits one frame, so it runs after the click callback has returned.
        Mangers.Game.SetState(typeof(PlayState));
    }

    IEnumerator ScoreCounting()
    {
        // Reported before counting, using the score that EndGame leaves in place until the state
        // is left.
        Mangers.Social.StoreScorePlayer(Mangers.Score.Score);
        int scoreCR = 0;
        scoreGO.SetActive(true);

        yield return null;

        // Counts up over half a second; with a score of 40, timer 0.25 gives progress 0.5, so 20
        // is shown. The cast truncates and the loop stops before progress reaches 1, which is why
        // the exact score is set afterwards.
        for (float timer = 0; timer < 0.5f; timer += Time.deltaTime) {
        float progress = timer / 0.5f;
        scoreCR = (int)Mathf.Lerp(0, Mangers.Score.Score, progress);
        score.SetText(scoreCR.ToString());
        yield return null;
        }
        score.SetText(Mangers.Score.Score.ToString());

        yield return new WaitForSeconds(0.2f);
        IsNewRecord();
        bestGO.SetActive(true);
        bestScore.SetText(Mangers.SaveLoad.playerData.BestScore.ToString());
        yield return new WaitForSeconds(0.2f);
        buttonsGO.SetActive(true);
    }

    public void ShareScreenShotWithText(string _text)
    {
        string screenShotPath = Application.persistentDataPath + "/" + screenShotName;
        if (File.Exists(screenShotPath))
        {
            // Removing the old capture makes DelayedShare wait for the new file instead of finding
            // the old one at once.
            File.Delete(screenShotPath);
        }
        ScreenCapture.CaptureScreenshot(screenShotName);

        StartCoroutine(DelayedShare(screenShotPath, _text));
    }

    IEnumerator DelayedShare(string _screenPath, string _text) 
    {
        while (!File.Exists(_screenPath))
        {
            yield return new WaitForSeconds(.02f);
        }

        NativeShare.Share(_text, _screenPath, "", "", "image/png", true, "Select sharing app");
    }

    void IsNewRecord() 
    {
        // EndGame.OnActivate has already raised BestScore to any higher score, so a new record
        // arrives here as equality. A score equal to an older best, including 0 against 0, also
        // shows the badge.
        if (Mangers.Score.Score >= Mangers.SaveLoad.playerData.BestScore)
        {
            recordGO.SetActive(true);
            recordSeq = DOTween.Sequence();
            recordSeq.Append(recordGO.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 1), 1, 2, 1));
            // The punch repeats back and forth while the record badge is shown; OnDisable kills it.
            recordSeq.SetLoops(-1, LoopType.Yoyo);
            recordPS.Play();
        }
        else 
        {
            recordGO.SetActive(false);
        }
    }
}
