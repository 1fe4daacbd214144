/*
 * Runs a progression loop on a pool screen. Each press of the next-run button ages the active
 * buffs and sums their cash and experience boosts. It then rolls that run's experience and cash
 * and writes the totals to this screen's texts and to the persistent screen's coin and level
 * labels. Init fills fixed buff, clothes, currency, gear and trick tables, builds a 61-entry level
 * curve and wires each buff buy button to PurchaseBuff by index. Buff state lives in parallel
 * arrays indexed 0 to 9, where even indices boost cash and odd ones boost experience.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenTempRPG : PoolScreen
{
    #region class members
    public QUALARAButton buttonNextRun, buttonBuffs, buttonClothes, buttonCurrency, buttonGear, buttonTricks;
    public QUALARAText moneySpentText, scoreText, expEarned, cashEarned, numRunsText;
    /// <summary>
    /// Entries 4 to 6 show the up to three active buffs; PurchaseBuff and RefreshBuffs write their
    /// names there.
    /// </summary>
    public QUALARAText[] equippedItems;
    public GameObject[] panels;
    public QUALARAButton[] buffBuy;
    public QUALARAText[] buffName;
    public QUALARAText[] buffCost;
    public QUALARAText[] buffBoost;
    public QUALARAText[] buffDuration;
    public QUALARAButton[] clothesBuy;
    public QUALARAText[] clothesName;
    public QUALARAText[] clothesCost;
    public QUALARAText[] clothesBoost;
    public QUALARAButton[] realCurrencyBuy;
    public QUALARAText[] realCurrencyName;
    public QUALARAText[] realCurrencyCost;
    public QUALARAText[] realCurrencyBoost;
    public QUALARAButton[] gearBuy;
    public QUALARAText[] gearName;
    public QUALARAText[] gearCost;
    public QUALARAText[] gearBoost;
    public QUALARAButton[] tricksBuy;
    public QUALARAText[] tricksName;
    public QUALARAText[] tricksCost;
    public QUALARAText[] tricksBoost;

    /// <summary>
    /// experience, cash and score hold the latest run's values, while totalExperience and totalCash
    /// accumulate across runs.
    /// </summary>
    float experience, cash, score, moneySpent, moneySpentGained, buffBoostVarExp, levelBoostVar, buffBoostVarCash, levelBoostVarCash;
    float baseCash = 25f, baseExp = 5f;
    int numRuns;
    /// <summary>
    /// Starts at 1 and indexes expPerRun and expNeedPerLevel, whose entry 0 is never filled by
    /// Init.
    /// </summary>
    internal int playerLevel = 1;
    internal string[] buffNames, clothesNames, currencyNames, gearNames, trickNames;
    internal float totalExperience, totalCash;
    /// <summary>
    /// Each has 61 entries; Init fills indices 1 to 60.
    /// </summary>
    internal float[] expNeedPerLevel, totalRuns, expPerRun;
    /// <summary>
    /// Parallel per-buff tables of size 10; buffSlotDuration counts the runs a bought buff has
    /// left, and 0 means inactive.
    /// </summary>
    float[] buffCostVar, buffEffectVar, buffDurationVar, buffSlotDuration;
    /// <summary>
    /// Number of buff display slots in use, kept below 3 by PurchaseBuff.
    /// </summary>
    int buffSlot;

    public ScreenTempRPG()
        : base()
    {
        this.depth = new Depth(Depth.DepthEnum.ScreenDepth);
    }

    public static ScreenTempRPG instance
    {
        get { return Singleton<ScreenTempRPG>.instance; }
    }
    #endregion // class members

    /// <summary>
    /// Sets up the gui callbacks.
    /// </summary>
    public override void OnScreenSpawn()
    {
        this.SetupPanels(0);

        // The persistent screen supplies text_coins and text_level, which PurchaseBuff and
        // RefreshStats write to.
        ScreenStack.SpawnPersistentScreen<ScreenPersistent>();

        this.Init();
    }

    private void Init()
    {
        // The category buttons use += here and are removed in OnDespawn, so handlers do not stack
        // across spawns.
        this.buttonNextRun.clickCallback += this.NextRun;
        this.buttonClothes.clickCallback += this.BuyClothes;
        this.buttonCurrency.clickCallback += this.BuyCurrency;
        this.buttonBuffs.clickCallback += this.BuyBuffsButton;
        this.buttonGear.clickCallback += this.BuyGear;
        this.buttonTricks.clickCallback += this.BuyTricks;

        buffNames = new string[10];
        buffCostVar = new float[10];
        buffEffectVar = new float[10];
        buffDurationVar = new float[10];
        buffSlotDuration = new float[10];

        // Buff buttons are assigned with = rather than +=, so each respawn replaces the lambda
        // instead of adding a second one.
        this.buffBuy[0].clickCallback = () => { this.PurchaseBuff(0); };
        buffNames[0] = "B1 - CashBoost";
        buffCostVar[0] = 20;
        buffEffectVar[0] = 0.5f;
        buffDurationVar[0] = 1;

        this.buffBuy[1].clickCallback = () => { this.PurchaseBuff(1); };
        buffNames[1] = "B2 - ExpBoost";
        buffCostVar[1] = 20;
        buffEffectVar[1] = 0.5f;
        buffDurationVar[1] = 1;

        this.buffBuy[2].clickCallback = () => { this.PurchaseBuff(2); };
        buffNames[2] = "B3 - CashBoost";
        buffCostVar[2] = 120;
        buffEffectVar[2] = 1;
        buffDurationVar[2] = 3;

        this.buffBuy[3].clickCallback = () => { this.PurchaseBuff(3); };
        buffNames[3] = "B4 - ExpBoost";
        buffCostVar[3] = 120;
        buffEffectVar[3] = 1;
        buffDurationVar[3] = 3;

        this.buffBuy[4].clickCallback = () => { this.PurchaseBuff(4); };
        buffNames[4] = "B5 - CashBoost";
        buffCostVar[4] = 400f;
        buffEffectVar[4] = 2;
        buffDurationVar[4] = 5;

        this.buffBuy[5].clickCallback = () => { this.PurchaseBuff(5); };
        buffNames[5] = "B6 - ExpBoost";
        buffCostVar[5] = 400f;
        buffEffectVar[5] = 2;
        buffDurationVar[5] = 5;

        this.buffBuy[6].clickCallback = () => { this.PurchaseBuff(6); };
        buffNames[6] = "B7 - CashBoost";
        buffCostVar[6] = 1600;
        buffEffectVar[6] = 4;
        buffDurationVar[6] = 10;

        this.buffBuy[7].clickCallback = () => { this.PurchaseBuff(7); };
        buffNames[7] = "B8 - ExpBoost";
        buffCostVar[7] = 1600;
        buffEffectVar[7] = 4;
        buffDurationVar[7] = 10;

        this.buffBuy[8].clickCallback = () => { this.PurchaseBuff(8); };
        buffNames[8] = "B9 - CashBoost";
        buffCostVar[8] = 6400;
        buffEffectVar[8] = 8;
        buffDurationVar[8] = 20;

        this.buffBuy[9].clickCallback = () => { this.PurchaseBuff(9); };
        buffNames[9] = "B10 - ExpBoost";
        buffCostVar[9] = 6400;
        buffEffectVar[9] = 8;
        buffDurationVar[9] = 20;

        // Assumes each of the four buff text arrays has at least 10 entries, or the loop throws
        // IndexOutOfRangeException.
        for (int i = 0; i < buffNames.Length; i++)
        {
            this.buffName[i].SetUnlocalizedText(buffNames[i]);
            this.buffCost[i].SetUnlocalizedText((buffCostVar[i]).ToString());
            this.buffBoost[i].SetUnlocalizedText((buffEffectVar[i]).ToString());
            this.buffDuration[i].SetUnlocalizedText((buffDurationVar[i]).ToString());
        }

        expPerRun = new float[61];
        totalRuns = new float[61];
        expNeedPerLevel = new float[61];

        float tempExp = 0;
        for (int i = 1; i < 61; i++)
        {
            // Both curves grow with the square of the level. For level 1, expPerRun is about 5.07
            // and totalRuns is about 1.014.
            expPerRun[i] = (i * i) / 0.19726f;
            totalRuns[i] = (i * i) / 0.986301f;
            // This is the run-count increase from the previous level to this one. Index 0 stays 0,
            // so level 1 uses the whole of totalRuns[1].
            tempExp = totalRuns[i] - totalRuns[i - 1];
            // Level 1 needs about 1.014 × 5.07 ≈ 5.14 experience. Level 2 needs (4.056 − 1.014) ×
            // 20.28 ≈ 61.7.
            expNeedPerLevel[i] = tempExp * expPerRun[i];
            GeneratedPlugin.DebugLog("level " + i + " exp Needed to Level = " + expNeedPerLevel[i]);
        }

        clothesNames = new string[12];
        clothesNames[0] = "Boots1 - Cash Boost";
        clothesNames[1] = "Boots2 - Cash Boost";
        clothesNames[2] = "Boots3 - Cash Boost";
        clothesNames[3] = "Hats1 -- Cash Boost";
        clothesNames[4] = "Hats2 -- Cash Boost";
        clothesNames[5] = "Hats3 -- Cash Boost";
        clothesNames[6] = "Pants1 - ExpBoost";
        clothesNames[7] = "Pants2 - ExpBoost";
        clothesNames[8] = "Pants3 - ExpBoost";
        clothesNames[9] = "Jackets1 - ExpBoost";
        clothesNames[10] = "Jackets2 - ExpBoost";
        clothesNames[11] = "Jackets3 - ExpBoost";

        // As with the buffs, each UI name array must be at least as long as its name table.
        for (int i = 0; i < clothesNames.Length; i++)
        {
            this.clothesName[i].SetUnlocalizedText(clothesNames[i]);
        }

        currencyNames = new string[10];
        currencyNames[0] = "Cash 1";
        currencyNames[1] = "Cash 2";
        currencyNames[2] = "Cash 3";
        currencyNames[3] = "Cash 4";
        currencyNames[4] = "Cash 5";
        currencyNames[5] = "Exp 1";
        currencyNames[6] = "Exp 2";
        currencyNames[7] = "Exp 3";
        currencyNames[8] = "Exp 4";
        currencyNames[9] = "Exp 5";

        for (int i = 0; i < currencyNames.Length; i++)
        {
            this.realCurrencyName[i].SetUnlocalizedText(currencyNames[i]);
        }

        gearNames = new string[10];
        gearNames[0] = "board 1 - points bonus";
        gearNames[1] = "board 2 - points bonus";
        gearNames[2] = "board 3 - points bonus";
        gearNames[3] = "board 4 - points bonus";
        gearNames[4] = "board 5 - points bonus";
        gearNames[5] = "board 6 - points bonus";
        gearNames[6] = "board 7 - points bonus";
        gearNames[7] = "board 8 - points bonus";
        gearNames[8] = "board 9 - points bonus";
        gearNames[9] = "board 10 - points bonus";

        for (int i = 0; i < gearNames.Length; i++)
        {
            this.gearName[i].SetUnlocalizedText(gearNames[i]);
        }

        trickNames = new string[10];
        trickNames[0] = "Backflip";
        trickNames[1] = "FrontFlip";
        trickNames[2] = "360 Awesome Spin";
        trickNames[3] = "360 Backspin";
        trickNames[4] = "720 Awesomer Spin";
        trickNames[5] = "720 Backspinner";
        trickNames[6] = "1080 something";
        trickNames[7] = "1080 Something else";
        trickNames[8] = "100000 billionz";
        trickNames[9] = "Google";

        for (int i = 0; i < trickNames.Length; i++)
        {
            this.tricksName[i].SetUnlocalizedText(trickNames[i]);
        }
    }

    /// <summary>
    /// Hides every panel and then shows the requested one, so exactly one panel stays active. An
    /// index past panels.Length throws.
    /// </summary>
    private void SetupPanels(int panel)
    {
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].SetActive(false);
        }
        panels[panel].SetActive(true);
    }

    private void NextRun()
    {
        // Panel 0 is the run view. Buffs are refreshed before stats so this run's boosts apply to
        // the experience and cash rolled next.
        this.SetupPanels(0);
        this.RefreshBuffs();
        this.RefreshStats();
    }

    /// <summary>
    /// Shows a buy button only when its cost is at most totalCash. With 120 cash, buffs 0 to 3 show
    /// and buffs 4 to 9 are hidden.
    /// </summary>
    private void BuyBuffsButton()
    {
        this.SetupPanels(1);
        for (int i = 0; i < 10; i++)
        {
            if (buffCostVar[i] > totalCash)
            { buffBuy[i].gameObject.SetActive(false); }
            else { buffBuy[i].gameObject.SetActive(true); }
        }
    }

    private void PurchaseBuff(int i)
    {
        GeneratedPlugin.DebugLog("i = " + i);
        if (buffSlot < 3)
        {
            // Calling BuyBuffsButton after the deduction re-checks affordability against the
            // reduced cash, though SetupPanels(0) below then switches back to the run view.
            this.totalCash -= buffCostVar[i];
            this.BuyBuffsButton();
            this.equippedItems[4 + buffSlot].SetUnlocalizedText(buffNames[i]);
            // A slot is taken only if this buff was inactive. Buying an active buff again resets
            // its remaining runs without using a new slot.
            if (this.buffSlotDuration[i] <= 0f) { this.buffSlot += 1; }
            this.buffSlotDuration[i] = buffDurationVar[i];
        }
        ScreenPersistent.instance.text_coins.SetUnlocalizedText(this.totalCash.ToString());
        this.SetupPanels(0);
    }

    /// <summary>
    /// Recomputes the boosts from scratch each run. Buff 2 bought with duration 3 counts down 3, 2,
    /// 1 and adds 1 to the cash boost on each of those three runs.
    /// </summary>
    private void RefreshBuffs()
    {
        this.buffBoostVarExp = 0;
        this.buffBoostVarCash = 0;
        for (int i = 4; i < 7; i++)
        { equippedItems[i].SetUnlocalizedText("Buff Empty"); }
        int tempSlot = 0;
        for (int i = 0; i < 10; i++)
        {
            if (buffSlotDuration[i] > 0f)
            {
                buffSlotDuration[i] -= 1;
                equippedItems[4 + tempSlot].SetUnlocalizedText(buffNames[i]);
                // Even indices are the cash buffs and odd indices the experience buffs, matching
                // the name table.
                if (i % 2 == 0) { buffBoostVarCash += buffEffectVar[i]; }
                else { buffBoostVarExp += buffEffectVar[i]; }
                tempSlot += 1;
                // Frees the purchase slot on the run where the duration reaches zero. The buff
                // still counts toward that run's boost.
                if (buffSlotDuration[i] == 0) { buffSlot -= 1; }
            }
        }
    }

    internal float CalculateScoreGained()
    {
        float tempScore = score;
        return tempScore;
    }

    internal float CalculateExpGained()
    {
        float tempExp = 1;

        // At level 1 levelBoostVar is not recomputed and keeps its current value, which is 0 on a
        // fresh instance.
        if (playerLevel > 1)
        {
        // This reduces to level² × 0.25, because expPerRun scales with i². At level 2 it is 1.0,
        // so with no buffs tempExp is 2 and a run yields 5 × 2 × 0.9–1.1, truncated to 9 to 11.
        this.levelBoostVar = expPerRun[playerLevel] / expPerRun[1] *0.25f;
        }
        GeneratedPlugin.DebugLog("level boost var = " + this.levelBoostVar);
        tempExp += this.levelBoostVar + this.buffBoostVarExp;
        this.experience = (int)((this.baseExp * tempExp) * UnityEngine.Random.Range(.9f, 1.1f));
        this.totalExperience += this.experience;
        // Levels up at most once per call and carries the surplus over. The bound keeps
        // playerLevel at or below 60, the last valid index.
        if (this.playerLevel < this.expNeedPerLevel.Length - 1 && this.totalExperience > this.expNeedPerLevel[playerLevel])
        {
            this.totalExperience -= this.expNeedPerLevel[playerLevel];
            this.playerLevel++;
        }
        return this.experience;
    }

    internal float CalculateCashGained()
    {
        float tempCash = 1;
        // Reuses the levelBoostVar set by CalculateExpGained, so RefreshStats must call that
        // method first. Calling this one earlier would apply the previous run's level boost.
        tempCash += this.levelBoostVar + this.buffBoostVarCash;
        this.cash = (int)((this.baseCash * tempCash) * UnityEngine.Random.Range(.9f, 1.1f));
        this.totalCash += this.cash;
        return this.cash;
    }

    private void RefreshStats()
    {
        // The order matters: experience sets the level boost that the cash calculation then uses.
        experience = CalculateExpGained();
        cash = CalculateCashGained();
        score = CalculateScoreGained();
        moneySpent += moneySpentGained;
        numRuns++;
        ScreenPersistent.instance.text_coins.SetUnlocalizedText(this.totalCash.ToString());
        ScreenPersistent.instance.text_level.SetUnlocalizedText(this.playerLevel.ToString());
        this.expEarned.SetUnlocalizedText(this.experience.ToString());
        this.cashEarned.SetUnlocalizedText(this.cash.ToString());
        this.scoreText.SetUnlocalizedText(this.score.ToString());
        this.moneySpentText.SetUnlocalizedText(this.moneySpent.ToString());
        this.numRunsText.SetUnlocalizedText(this.numRuns.ToString());
        // Resets the per-run amount so the next run does not add it into moneySpent again.
        this.moneySpentGained = 0;
    }

    private void BuyClothes()
    {
        this.SetupPanels(2);
    }

    private void BuyCurrency()
    {
        this.SetupPanels(3);
    }

    private void BuyGear()
    {
        this.SetupPanels(4);
    }

    private void BuyTricks()
    {
        this.SetupPanels(5);
    }

    /// <summary>
    /// Clears gui callbacks.
    /// </summary>
    public override void OnDespawn()
    {
        // Only the category handlers are removed here. The buff buttons keep their lambdas until
        // Init replaces them on the next spawn.
        this.buttonNextRun.clickCallback -= this.NextRun;
        this.buttonClothes.clickCallback -= this.BuyClothes;
        this.buttonCurrency.clickCallback -= this.BuyCurrency;
        this.buttonBuffs.clickCallback -= this.BuyBuffsButton;
        this.buttonGear.clickCallback -= this.BuyGear;
        this.buttonTricks.clickCallback -= this.BuyTricks;
    }
}
