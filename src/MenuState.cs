/*
 * Shows the main menu: hides the player, pauses play so defenders and the score tick stop, swaps
 * the in-game panel for the menu and starts menu music. Leaving closes the options before hiding
 * the menu.
 */
using UnityEngine;

public class MenuState : GameStates
{
    public override void OnActivate()
    {
        Mangers.Game.player.gameObject.SetActive(false);
        Mangers.Game.gameIsPaused = true;
        Mangers.UI.menu.gameObject.SetActive(true);
        Mangers.UI.inGame.gameObject.SetActive(false);
        Mangers.UI.menu.CheckMusic();

        Mangers.Sound.PlayMenuMusic();
    }

    public override void OnDesactivate()
    {
        Mangers.UI.menu.CloseOptions();
        Mangers.UI.menu.gameObject.SetActive(false);
    }
}
