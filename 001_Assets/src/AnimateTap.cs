/*
 * Drives a pooled on-screen tap prompt for the player skater's trick input. Each PoolUpdate reads
 * the skater's input. On a failed input it shows the fail marker for arrowHoldTime seconds and
 * then deactivates. Otherwise, while trickTimerPercent falls from 1 to 0.75, it slides the two
 * bars from ±1.25 in toward the tap. Below that it shows the tap and tints the bars green on
 * success. It deactivates when the timer runs out without success, or when a hold countdown that
 * starts at success ends.
 */
using UnityEngine;

public class AnimateTap : PoolObject
{
    public float arrowHoldTime = 0.5f;
    public GameObject tap;
    public GameObject rightBar;
    public GameObject leftBar;

    public GameObject failTap;

    /// <summary>
    /// Only updated on frames without a successful input, so the bars stay frozen where they were
    /// when the player hit the input.
    /// </summary>
    internal float timerPercent;

    internal Vector3 leftBarLocationStart;
    internal Vector3 rightBarLocationStart;
    internal Vector3 leftBarLocationFinish;
    internal Vector3 rightBarLocationFinish;

    Color passColor;
    Color coolColor;
    bool movedLastFrame;
    float stoppedTimer;
    /// <summary>
    /// Read from RaceManager.playerSkater on every access; while it is null, PoolUpdate returns at
    /// once and the prompt stays as it is.
    /// </summary>
    Skater skater
    {
        get
        {
            return RaceManager.playerSkater;
        }
    }

    public override void OnSpawn()
    {
        rightBar.SetActive(true);
        leftBar.SetActive(true);
        tap.SetActive(false);
        failTap.SetActive(false);
        // Reset paints the bars with coolColor, so Reset must follow OnSpawn, or the bars get the
        // default all-zero colour.
        coolColor = new Color(1, 1, 1, 0.5f);
        passColor = new Color(0, 1, 0, 0.5f);
    }

    public void Reset()
    {
        rightBar.SetActive(true);
        leftBar.SetActive(true);
        tap.SetActive(false);
        failTap.SetActive(false);

        rightBar.transform.localPosition = tap.transform.localPosition + new Vector3(1.25f, 0, 0);
        leftBar.transform.localPosition = tap.transform.localPosition + new Vector3(-1.25f, 0, 0);

        leftBar.renderer.material.color = coolColor;
        rightBar.renderer.material.color = coolColor;
    }

    public override void PoolUpdate()
    {
        if (skater == null) return;


        if (skater.input.trickInputFail)
        {

            if (!failTap.activeSelf)
            {
                // The first failure frame arms the countdown and swaps to the fail marker; each
                // later failure frame counts it down by the frame time.
                stoppedTimer = arrowHoldTime;
                failTap.SetActive(true);
                rightBar.SetActive(false);
                leftBar.SetActive(false);
                tap.SetActive(false);
            }
            else
            {
                stoppedTimer -= Time.deltaTime;
                if (stoppedTimer <= 0)
                {
                    this.gameObject.SetActive(false);
                }
            }


        }
        else
        {


            bool movedThisFrame = skater.input.trickInputSuccess;

            if (!movedThisFrame)
            {
                timerPercent = skater.input.trickTimerPercent;
            }

            leftBarLocationStart = tap.transform.localPosition + new Vector3(-1.25f, 0, 0);
            rightBarLocationStart = tap.transform.localPosition + new Vector3(1.25f, 0, 0);
            leftBarLocationFinish = tap.transform.localPosition + new Vector3(0.6f, 0, 0);
            rightBarLocationFinish = tap.transform.localPosition + new Vector3(-0.6f, 0, 0);



            Color arrowColor = coolColor;

            if (skater.input.trickInputSuccess)
            {
                arrowColor = passColor;
            }



            if (!movedThisFrame)
            {
                if (timerPercent > 0.75f)
                {
                    // Maps timerPercent from 1 to 0.75 onto a lerp of 0 to 1. For example, at 0.9
                    // this gives (1 - 0.9) * 4 = 0.4, so each bar is 40% of the way to the tap.
                    float percent = (1.0f - timerPercent) * 4.0f;
                    float newLerp = percent;
                    rightBar.transform.localPosition = Vector3.Lerp(rightBarLocationStart, tap.transform.localPosition, newLerp);
                    leftBar.transform.localPosition = Vector3.Lerp(leftBarLocationStart, tap.transform.localPosition, newLerp);
                }
                else
                {
                    // At or below 0.75 the bars sit on the tap, and the tap itself becomes
                    // visible.
                    tap.SetActive(true);
                    rightBar.transform.localPosition = tap.transform.localPosition;
                    leftBar.transform.localPosition = tap.transform.localPosition;
                }
            }
            else
            {
                tap.SetActive(false);
            }



            leftBar.renderer.material.color = arrowColor;
            rightBar.renderer.material.color = arrowColor;


            // A timer that reaches zero without a successful input hides the whole prompt.
            if (timerPercent <= 0 && !movedThisFrame)
            {
                this.gameObject.SetActive(false);
            }

            if (movedThisFrame)
            {
               
                if (movedLastFrame)
                {
                    if (skater.activeTrick != null && skater.activeTrick.trickInputs.Length > 0)
                    {
                        // Hold time is twice the first input's windowHalfSize, scaled by the
                        // current timer percent. For example, with a windowHalfSize of 0.2 and a
                        // percent of 0.5, this gives 0.2 seconds. Without an active trick or its
                        // inputs, 0.33 seconds is used.
                        stoppedTimer = 2.0f * skater.activeTrick.trickInputs[0].windowHalfSize * skater.input.trickTimerPercent;
                    }
                    else
                    {
                        stoppedTimer = 0.33f;
                    }
                }
                else
                {
                    stoppedTimer -= Time.deltaTime;
                    if (stoppedTimer <= 0)
                    {
                        this.gameObject.SetActive(false);
                    }
                }
            }

            // Stores the negation, so the flag is true after a frame without success. The first
            // success frame then sets stoppedTimer, and each following success frame counts it
            // down.
            movedLastFrame = !movedThisFrame;
        }
    }
}
