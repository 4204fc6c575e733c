/*
 * Shows the pre-menu panel while this state is active and hides it on leaving.
 */
using UnityEngine;

public class PremenuState : GameStates
{
    public override void OnActivate()
    {
        Mangers.UI.premenu.gameObject.SetActive(true);
    }

    public override void OnDesactivate()
    {
        Mangers.UI.premenu.gameObject.SetActive(false);
    }
}
