using UnityEngine;


public class BoardStats : MonoBehaviour
{
    public int bigAirType;

    int trickStat = 8;
    public int speedStat = 8;
    public int toughStat = 8;
    public int spinStat = 8;
    public int bigAirStat = 8;
    public int airControlStat = 8;       // MACT - Air Control

    // Use this for initialization
    public void Start()
    {
    }

    public int NumberOfTrickSlots()
    {
        if (trickStat < 6)
            return trickStat + 1;
        else
            return 6;			// Max of 6
    }

    public bool CanTweak()
    {
        if (trickStat > 5)
            return true;
        return false;
    }

    public float TrickStatScoringmultiplier()
    {
        if (trickStat == 9)
            return 1.1f;
        if (trickStat == 10)
            return 1.2f;

        return 1.0f;
    }



    public float SpeedCap()
    {
        return 40f + 2.5f * speedStat;// velocity in world space
    }

    public float SlowToFastAccelerationKick()
    {
        return 10f + 2f * speedStat;// extra speed when passing through zero forwards speed. should be (affected by board stats), speed, and approx (1 - steepness of slope you are on) 
                                    // kind of a "free lunch" speed boost for starting from zero (the slowest part of your run) and dropping down a steep slope
    }

    public float MaxLandingSpeed()
    {
        return 30f + 10f * toughStat;
    }

    public float BonkSpeed()
    {
        return (8 + toughStat);
    }

    public float RecoverSpeedPercent()
    {
        return (0.7f + (0.05f * toughStat));
    }

    public float SpinSpeed()
    {
        return (162 + (18 * spinStat));
    }

    public float FlipSpeed()
    {
        return (162 + (18 * spinStat));
    }

    public float BigAirMin()
    {
        return 4.0f;
    }

    public float BigAirBuffer()
    {
        return 1.0f;
    }

    public float BigAirSlowMoMult()
    {
        return 1.0f;
    }

    public float GetAirControlVelBoost()
    {
        return airControlStat / 10.0f;
    }
}
