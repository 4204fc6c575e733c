using TMPro;
using UnityEngine;

public class UI_Leaderboard : MonoBehaviour
{
    public TextMeshProUGUI scores;

    public void GoMenu()
    {
        Mangers.Sound.PlayClick();
        Mangers.Game.SetState(typeof(MenuState));
    }
}
