using System.Collections;
using UnityEngine;

/// <summary>
/// Spawns defenders and goals at the top of the three lanes, faster as the run goes on.
/// </summary>
public class EnemyManager : MonoBehaviour
{
    public GameObject defenderPrefab;
    public GameObject goalPrefab;
    // One spawn in this many is a goal.
    public int goalEvery = 4;

    public float dificulty = Constants.START_DIFICULTY;
    private IEnumerator spawnRoutine;

    public void StartSpawn()
    {
        spawnRoutine = Spawn();
        StartCoroutine(spawnRoutine);
    }

    public void StopSpawn()
    {
        StopCoroutine(spawnRoutine);
        dificulty = Constants.START_DIFICULTY;
    }

    void Update()
    {
        if (Mangers.Game.gameIsPaused == false && dificulty > Constants.MAX_DIFICULTY)
        {
            dificulty -= Constants.SUB_DIFICULTY;
            if (dificulty < Constants.MAX_DIFICULTY)
            {
                dificulty = Constants.MAX_DIFICULTY;
            }
        }
    }

    private IEnumerator Spawn()
    {
        float[] lines = { Constants.LEFT_LINE, Constants.CENTER_LINE, Constants.RIGHT_LINE };
        while (true)
        {
            yield return new WaitForSeconds(dificulty);
            int carril = Random.Range(0, lines.Length);
            GameObject spawned = Instantiate(Random.Range(0, goalEvery) == 0 ? goalPrefab : defenderPrefab);
            spawned.transform.position = new Vector3(lines[carril], Constants.POSITION_Y_DEFENDER_SPAWN, 0);
            spawned.GetComponent<Defender>().carril = carril;
        }
    }
}
