using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;


// Handles PreMenu menu (First UI) menu UI
public class UI_PreMenu : MonoBehaviour
{
    public GameObject tutorialGO;   // Tutorial information
    public GameObject connectionGO; // Info about no connnection     
    public GameObject flagsGO; // Panel with the flags to chose from
    public GameObject areYouSureGO; // Are You Sure?     
    public GameObject dailyRewardGO; // Daily Reward menu
    public GameObject tituloFlagsGO; // Title of the flags to chose panel

    [Header("BUTTONS")]
    public GameObject buttonTutorial;

    [Space]
    public TextMeshProUGUI consecutiveDaysTextMesh;

    private string selectedCountry = string.Empty;
    private Sequence tutorialSeq, titleFlagsSeq;

    #region GENERAL METHODS

    /// <summary>
    /// Panels are chosen by priority. With no connection, the game can only quit. A saved country
    /// skips straight to the daily reward. Otherwise the tutorial opens, with a looping pulse of
    /// the button to 0.75 scale.
    /// </summary>
    private void OnEnable()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            connectionGO.SetActive(true);
            flagsGO.SetActive(false);
        }
        else
        {
            if (!string.IsNullOrEmpty(Mangers.SaveLoad.playerData.Country))
            {
                dailyRewardGO.SetActive(true);
                Mangers.DailyReward.CheckReward(consecutiveDaysTextMesh);
            }
            else
            {
                tutorialGO.SetActive(true);
                tutorialSeq = DOTween.Sequence();
                tutorialSeq.Append(buttonTutorial.transform.DOScale(0.75f, 0.45f));
                tutorialSeq.SetLoops(-1, LoopType.Yoyo);
            }

        }
    }

    // Hides every panel of this menu and stops its looping tweens
    private void OnDisable()
    {
        tutorialGO.SetActive(false);
        areYouSureGO.SetActive(false);
        flagsGO.SetActive(false);
        connectionGO.SetActive(false);
        dailyRewardGO.SetActive(false);
        tutorialSeq.Kill();
        titleFlagsSeq.Kill();

    }
    #endregion
    #region BUTTONS

    // No internet connection screen OK Button
    public void ConnectionButtonOk()
    {
        Mangers.Sound.PlayClick();
        Application.Quit();
    }

    // Tutorial First window Button
    public void TutorialButton()
    {
        tutorialGO.SetActive(false);
        flagsGO.SetActive(true);
        ButtonEffect();
    }

    // When the user press his flag/country
    public void FlagTouch()
    {      
        // Every PlayerPrefs key is cleared on each flag tap, including "sound", so CheckMusic will
        // fall back to music on.
        PlayerPrefs.DeleteAll();
        // The country is the pressed object's name, which is also used as the flag texture file
        // name.
        selectedCountry = EventSystem.current.currentSelectedGameObject.name;
        areYouSureGO.SetActive(true);
    }


    // Start Play Button
    public void ClaimButton()
    {
        Mangers.Sound.PlayClick();
        Mangers.Game.SetState(typeof(MenuState));
    }


    // Tutorial If the user press Yes/No Button
    public void ButtonAreYouSure(bool _answer)
    {     

        // Yes saves the country and moves on to the daily reward. No closes only the confirmation
        // and keeps the flag panel open.
        if (_answer)
        {
            Mangers.SaveLoad.playerData.Country = selectedCountry;
            Mangers.SaveLoad.Save();
            flagsGO.SetActive(false);
            dailyRewardGO.SetActive(true);
            Mangers.DailyReward.CheckReward(consecutiveDaysTextMesh);          
        }
        else
        {       
            areYouSureGO.SetActive(false);
        }
    }
    #endregion

    public void ButtonEffect()
    {
        titleFlagsSeq = DOTween.Sequence();
        titleFlagsSeq.Append(tituloFlagsGO.transform.DOPunchScale(new Vector3(0.2f, 0.1f, 1.0f), 1.0f, 2, 1.0f));
        titleFlagsSeq.SetLoops(-1, LoopType.Yoyo);
    }

}
