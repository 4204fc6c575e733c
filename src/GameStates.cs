/*
 * States are picked by type through Mangers.Game.SetState, with setup in OnActivate and teardown
 * in OnDesactivate.
 */
using UnityEngine;

public abstract class GameStates : MonoBehaviour
{
    public abstract void OnActivate();
    public abstract void OnDesactivate();
}
