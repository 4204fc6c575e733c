/*
 * Moves a lane object down the screen each unpaused frame, growing it and speeding it up as it
 * goes, and reacts when the player touches it. Start sets its speed once from the current score
 * tier. A Defender-type object ends the run on collision. A Goal-type object, on trigger, adds
 * goal points, plays sound and particles, and lights the side particles for its lane.
 */
using UnityEngine;

public class Defender : MonoBehaviour
{

    public enum ObjectType 
    {
        Defender,
        Goal
    }

    public ObjectType type;
    /// <summary>
    /// Base speed in units per second. Start multiplies it once by a tier factor, and Update then
    /// adds 0.02 every unpaused frame, so after 100 such frames it has grown by 2.0 whatever the
    /// frame rate.
    /// </summary>
    private float defenderSpeed = 1.6f;

    /// <summary>
    /// Lane index, read only by Goal triggers: 0 lights the left particles, 1 both sides, 2 the
    /// right; any other value lights none.
    /// </summary>
    public int carril;

    public ParticleSystem psEffect;

    void Start()
    {
        // Tiers are checked from the highest down, so the first match wins. A score of 250 takes
        // SPEED_DEFENDER_3, and a negative score matches no branch and keeps the base speed.
        if (Mangers.Score.Score >= 300)
        {
            defenderSpeed *= Constants.SPEED_DEFENDER_4;
        }
        else
        {
            if (Mangers.Score.Score >= 200)
            {
                defenderSpeed *= Constants.SPEED_DEFENDER_3;
            }
            else
            {
                if (Mangers.Score.Score >= 100)
                {
                    defenderSpeed *= Constants.SPEED_DEFENDER_2;
                }
                else
                {
                    if (Mangers.Score.Score >= 0)
                    {
                        defenderSpeed *= Constants.SPEED_DEFENDER_1;
                    }
                }
            }
        }
        
    }

    void Update()
    {
        if (Mangers.Game.gameIsPaused == false)
        {
            Movement();
            // Scale grows by 0.002 per axis per frame, so 100 unpaused frames add 0.2.
            transform.localScale = transform.localScale + new Vector3(0.002f, 0.002f, 0.002f);
            defenderSpeed += 0.02f;
        }
    }

    public void Movement()
    {
        // Translate uses self space by default, so a rotated object falls along its own down axis.
        Vector2 m = Vector2.down * defenderSpeed * Time.deltaTime;
        transform.Translate(m);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        switch (type)
        {
            case ObjectType.Defender:

                if (coll.gameObject.CompareTag("Player"))
                {
                    // The state switch runs before this object is destroyed; EndGame.OnActivate
                    // also destroys every object tagged Defender.
                    Mangers.Game.SetState(typeof(EndGame));
                    Destroy(gameObject);
                }

                break;
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        switch (type)
        {
            case ObjectType.Goal:
                if (coll.gameObject.CompareTag("Player"))
                {
                    ScoreGoal();

                    switch (carril)
                    {
                        case 0:
                            Mangers.Game.ActiveLeftParticles();
                            break;
                        case 1:
                            Mangers.Game.ActiveLeftParticles();
                            Mangers.Game.ActiveRightParticles();
                            break;
                        case 2:
                            Mangers.Game.ActiveRightParticles();
                            break;
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Destroys the object once no camera renders it, which is how passed objects are cleared.
    /// </summary>
    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void ScoreGoal() 
    {
        Mangers.Game.goals++;
        Mangers.Sound.PlayGoal();
        Mangers.Score.AddExtraScore(Constants.GOAL_POINTS);
        psEffect.Play();
        // The coroutine runs on this component, so it stops if this object is destroyed or
        // deactivated first.
        StartCoroutine(Mangers.Game.ScoreGoal());
    }
}
