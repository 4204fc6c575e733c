/*
 * Slides the in-game panel in to anchored y 0 over 0.7 seconds when shown and out to y 198 over
 * 0.5 seconds when hidden, snapping to whole values, and resets the counter text to 0 on hide.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;

public class UI_InGame : MonoBehaviour
{

    public GameObject goal;
    public TextMeshProUGUI coinsInGame;
    TextMeshPro coins;

    private void OnEnable()
    {
        GetComponent<RectTransform>().DOAnchorPosY(0, 0.7f, true);
    }

    private void OnDisable()
    {
        GetComponent<RectTransform>().DOAnchorPosY(198, 0.5f, true);
        coinsInGame.SetText(0 + string.Empty);
    }
}
