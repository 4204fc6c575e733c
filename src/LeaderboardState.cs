/*
 * Shows the leaderboard panel in place of the menu and draws the canvas as a screen overlay while
 * shown. Leaving restores camera rendering but does not reshow the menu.
 */
using UnityEngine;

public class LeaderboardState : GameStates
{
    public override void OnActivate()
    {
        Mangers.Leaderboard.GetScores();
        Mangers.UI.UICanvas.renderMode = RenderMode.ScreenSpaceOverlay;
        Mangers.UI.leaderboard.gameObject.SetActive(true);
        Mangers.UI.menu.gameObject.SetActive(false);
    }

    public override void OnDesactivate()
    {
        Mangers.UI.leaderboard.gameObject.SetActive(false);
        Mangers.UI.UICanvas.renderMode = RenderMode.ScreenSpaceCamera;
    }
}
