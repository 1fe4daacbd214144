/*
 * Drives one pooled on-screen trick arrow for the player skater: each PoolUpdate reads the
 * skater's trick input, slides the Chevron from ArrowLocationStart toward ArrowLocationFinish as
 * the trick timer runs down, tints both parts red on a failed input or green on a success, and
 * deactivates the object when the timer ends or a hold time after an input runs out. OnPreseed
 * must run before OnSpawn, because Reset restores the color captured there.
 */
using UnityEngine;

public class AnimateArrow : PoolObject
{
    public GameObject Chevron;
    public GameObject staticOutline;

    internal float timerPercent;

    internal Vector3 ArrowLocationStart;
    internal Vector3 ArrowLocationFinish;

    bool movedLastFrame;
    float stoppedTimer;
    Color originalColor;
    Color failColor;
    Color passColor;

    public float arrowHoldTime = 0.5f;

    /// <summary>
    /// Reads the static RaceManager.playerSkater, so every arrow follows the same skater and
    /// PoolUpdate does nothing while it is null.
    /// </summary>
    Skater skater
    {
        get
        {
            return RaceManager.playerSkater;
        }
    }

    public override void OnPreseed()
    {
        originalColor = staticOutline.renderer.material.color;
    }

    public override void OnSpawn()
    {
        Reset();
        failColor = new Color(1, 0, 0, 0.5f);
        passColor = new Color(0, 1, 0, 0.5f);
    }

    public void Reset()
    {
        Chevron.transform.localPosition = staticOutline.transform.localPosition + ScreenHud.instance.startArrowLocation;
        Chevron.transform.localRotation = ScreenHud.instance.arrowRotation;
        staticOutline.transform.localRotation = ScreenHud.instance.arrowRotation;

        staticOutline.renderer.material.color = originalColor;
        Chevron.renderer.material.color = originalColor;

        ArrowLocationStart = staticOutline.transform.localPosition + ScreenHud.instance.startArrowLocation;
        ArrowLocationFinish = staticOutline.transform.localPosition + ScreenHud.instance.endArrowLocation;
    }

    public override void PoolUpdate()
    {
        if (skater == null) return;

        bool movedThisFrame = skater.input.trickInputSuccess || skater.input.trickInputFail;

        // The timer is read only on frames with no success or fail flag, so timerPercent and the
        // Chevron's position stay frozen while a result is shown.
        if (!movedThisFrame)
        {
            timerPercent = skater.input.trickTimerPercent;
        }

        Color arrowColor = originalColor;

        if (skater.input.trickInputFail)
        {
            arrowColor = failColor;
        }

        // Checked after the fail flag, so green wins when both flags are set.
        if (skater.input.trickInputSuccess)
        {
            arrowColor = passColor;
        }

        if (!movedThisFrame)
        {
            float linearLerp = 1.0f - timerPercent;
            float easedLerp = 0;
            // With t = 1 - timerPercent, the eased curve is sin(tπ)/2 below 0.5 and 1 - sin(tπ)/2
            // from there on, meeting at 0.5: t = 0.25 gives about 0.35 and t = 0.75 about 0.65;
            // the trickiness lerp blends from linear t toward it.
            if (1.0f - timerPercent < 0.5f)
            {
                easedLerp = Mathf.Sin((1.0f - timerPercent) * Mathf.PI) / 2.0f;
            }
            else
            {
                easedLerp = 1.0f + Mathf.Sin((1.0f - timerPercent) * Mathf.PI + Mathf.PI) / 2.0f;
            }
            float newLerp = Mathf.Lerp(linearLerp, easedLerp, skater.actorStats.GetTrickinessLerp());
            Chevron.transform.localPosition = Vector3.Lerp(ArrowLocationStart, ArrowLocationFinish, newLerp);
        }

        Chevron.renderer.material.color = arrowColor;
        staticOutline.renderer.material.color = arrowColor;

        if (timerPercent <= 0 && !movedThisFrame)
        {
            this.gameObject.SetActive(false);
        }

        if (movedThisFrame)
        {
            // movedLastFrame holds the negation of the previous frame's flag, so this branch runs
            // on the first flagged frame after an unflagged one and sets the hold time, while
            // later consecutive flagged frames count it down; windowHalfSize 0.2 and
            // trickTimerPercent 0.5 give 0.2.
            if (movedLastFrame)
            {
                if (skater.activeTrick != null && skater.activeTrick.trickInputs.Length > 0)
                {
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

        movedLastFrame = !movedThisFrame;
    }
}
