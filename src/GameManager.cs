using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the state machine (the GameStates components on this object) and keeps the run's
/// bookkeeping.
/// </summary>
public class GameManager : MonoBehaviour
{
    public GameObject player;
    public ParticleSystem leftParticles;
    public ParticleSystem rightParticles;

    public bool gameIsPaused = true;
    public int goals;

    private GameStates currentState;

    // Start runs once every manager has woken, so the first screen can use all of them.
    void Start()
    {
        SetState(typeof(PremenuState));
    }

    public void SetState(Type newState)
    {
        if (currentState != null)
        {
            currentState.OnDesactivate();
        }
        currentState = (GameStates)GetComponent(newState);
        currentState.OnActivate();
    }

    public void SaveStatics()
    {
        Mangers.SaveLoad.playerData.NumberOfGames++;
        Mangers.SaveLoad.playerData.TotalGoals += goals;
        // SaveScore adds the run's score to the total and saves the whole profile.
        Mangers.Score.SaveScore();
    }

    public void ResetDefaultValues()
    {
        goals = 0;
        gameIsPaused = true;
    }

    public void ActiveLeftParticles()
    {
        leftParticles.Play();
    }

    public void ActiveRightParticles()
    {
        rightParticles.Play();
    }

    /// <summary>
    /// Started by the goal object, which is destroyed when it leaves the view, so the banner is
    /// hidden by a coroutine of this manager.
    /// </summary>
    public IEnumerator ScoreGoal()
    {
        Mangers.UI.inGame.goal.SetActive(true);
        StartCoroutine(HideGoal());
        yield break;
    }

    private IEnumerator HideGoal()
    {
        yield return new WaitForSeconds(1.0f);
        Mangers.UI.inGame.goal.SetActive(false);
    }
}
