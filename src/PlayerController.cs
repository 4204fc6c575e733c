/*
 * Moves the ball between three lanes in response to taps. Update takes the first touch that ended
 * this frame, turns it into a direction and calls ChangePosition. ChangePosition starts a DOTween
 * jump to the chosen lane's x and records the new lane at once. Further taps are ignored until
 * stopDoubleTouch has waited one transition time.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class PlayerController : MonoBehaviour
{
    enum ballPosition 
    {
        left,
        center,
        right
    }

    /// <summary>
    /// Duration of each lane jump and also of the tap lockout, so a new tap is accepted only after
    /// the jump has had its full time.
    /// </summary>
    public float timeTransitionPosition;
    private ballPosition actualPosition;
    bool goRight;
    bool goLeft;
    public bool touchAgain = true;

    private void OnEnable()
    {
        // Only the lane state is reset here; the transform is not moved, so callers place the ball
        // themselves, as PlayState does.
        actualPosition = ballPosition.center;
        touchAgain = true;
    }

    // Update is called once per frame
    void Update()
    {
        //Sistema nuevo de control   
        if (touchAgain == true)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Ended)
                {
                    // Screen.width / 2 is integer division; on a 1080-wide screen a release at x
                    // 100 counts as left and one at 600 as right. The side matters only from the
                    // center lane, since from either side lane any tap returns to center.
                    if (touch.position.x < Screen.width / 2)
                    {
                        if (actualPosition == ballPosition.center)
                        {
                            goLeft = true;
                        } 
                    }
                    else
                    {
                        if (actualPosition == ballPosition.center)
                        {
                            goRight = true;
                        } 
                    }

                    touchAgain = false;
                    Mangers.Sound.PlayTapBall();
                    ChangePosition();
                    // Only one ended touch is handled per frame; the rest in that frame are
                    // dropped.
                    break;
                }
            }
        }
    }

    public void ChangePosition()
    {
        StartCoroutine (stopDoubleTouch());
        switch (actualPosition)
        {
            case ballPosition.left:
                // Each jump keeps the current y, sets z to 0, and uses height 0.5 with a single
                // bounce.
                transform.DOJump(new Vector3(Constants.CENTER_LINE, transform.position.y, 0), 0.5f, 1, timeTransitionPosition);
                actualPosition = ballPosition.center;
                break;
            case ballPosition.center:
                if (goRight == true)
                {
                    goRight = false;
                    transform.DOJump(new Vector3(Constants.RIGHT_LINE, transform.position.y, 0), 0.5f, 1, timeTransitionPosition);
                    actualPosition = ballPosition.right;
                }
                else if (goLeft == true)
                {
                    goLeft = false;
                    transform.DOJump(new Vector3(Constants.LEFT_LINE, transform.position.y, 0), 0.5f, 1, timeTransitionPosition);
                    actualPosition = ballPosition.left;
                }
                // From center with neither flag set, nothing moves, yet touchAgain stays locked
                // for one transition.
                break;
            case ballPosition.right:
                transform.DOJump(new Vector3(Constants.CENTER_LINE, transform.position.y, 0), 0.5f, 1, timeTransitionPosition);
                actualPosition = ballPosition.center;
                break;
        }
    }

    public void ResetBools()
    {
        goLeft = false;
        goRight = false;
    }

    IEnumerator stopDoubleTouch() 
    {
        yield return new WaitForSeconds(timeTransitionPosition);
        touchAgain = true;
    }
    
}
