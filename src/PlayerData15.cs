/*
 * Tracks the player's research points, zomberries, credits, score, timed boosts, bonus grenades
 * and health packs, and persists them through profile save and load callbacks. Award and spend
 * methods change a balance together with lifetime totals, then send Sigslot signals, log analytics
 * events and report to PlayerInventory when it exists. The lifetime totals are what IsGoldFoulPlay
 * and IsResearchPointsFoulPlay compare against. Credits earned during a scenario sit in a separate
 * stage bucket until OnScenarioComplete banks them or OnQuitScenario drops them. Boosts and bonus
 * grenades carry expiry times in days and are pruned only when their getters run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerData15 : MonoBehaviour
{
    /// <summary>
    /// One timed multiplier. Its amount is added to the other live boosts of the same type, and
    /// expiryDate is an absolute time in days from CurrentTime.
    /// </summary>
    private class Boost
    {
        public PlayerData15.eBoostType boostType;
        public SecureFloat amount;
        public float expiryDate;
        public Boost()
        {
            amount = (SecureFloat)0f;
        }
    }

    public enum eBoostType
    {
        XP,
        SCORE,
        RESEARCH_POINTS
    }

    private static PlayerData15 g_instance = null;

    /// <summary>
    /// Starting research balance given on profile reset; it is also counted as earned so the
    /// research foul-play check includes it.
    /// </summary>
    public int m_startNumResearchPoints = 5;
    private SecureInt m_numResearchPoints = 0;
    private SecureInt m_numZomberries = 0;
    private SecureInt m_numCredits = 0;
    /// <summary>
    /// Credits awarded in the current scenario, kept apart from m_numCredits until the scenario
    /// completes; GetNumCredits and spending include both.
    /// </summary>
    private SecureInt m_creditsFromStage = 0;
    private SecureLong m_points = 0L;
    private int m_totalNumResearchPointsSpent = 0;
    private int m_totalNumResearchPointsEarned = 0;
    private int m_totalNumResearchPointsPaidFor = 0;
    private int m_totalNumResearchPointsFromBoost = 0;
    /// <summary>
    /// Fractional boosted research points carried between AwardResearchPoints calls until they add
    /// up to a whole point.
    /// </summary>
    private float m_bonusResearchPointsDelta = 0f;
    private int m_numZomberriesPaidFor = 0;
    private int m_numZomberriesCollected = 0;
    private int m_numZomberriesSpent = 0;
    private SecureInt m_healthPacks = 0;
    /// <summary>
    /// Highest score already reported by GetPointsDirty.
    /// </summary>
    private long m_maxPoints = 0;

    /// <summary>
    /// The capacities are initial sizes only; both lists grow as boosts and grenades are added.
    /// </summary>
    private List<Boost> m_boosts = new List<Boost>(3);
    private List<float> m_bonusGrenades = new List<float>(2);

    public static PlayerData15 Instance()
    {
        return g_instance;
    }

    #region Monobehaviour callback
    private void Awake()
    {
        g_instance = this;
    }

    private void OnResetProfile()
    {
        m_numCredits = 0;
        m_creditsFromStage = 0;
        m_points = 0;
        m_maxPoints = 0;
        // A reset profile starts with one health pack, not zero.
        m_healthPacks = 1;
        m_numZomberries = 0;
        m_numZomberriesPaidFor = 0;
        m_numZomberriesCollected = 0;
        m_numZomberriesSpent = 0;
        m_numResearchPoints = m_startNumResearchPoints;
        // The earned total starts equal to the starting balance, so balance plus spent stays
        // within allRP in IsResearchPointsFoulPlay on a fresh profile.
        m_totalNumResearchPointsEarned = m_startNumResearchPoints;
        m_totalNumResearchPointsSpent = 0;
        m_totalNumResearchPointsPaidFor = 0;
        m_totalNumResearchPointsFromBoost = 0;
        m_bonusResearchPointsDelta = 0f;
        m_boosts.Clear();
        m_bonusGrenades.Clear();
    }

    private void OnSaveProfile(SaveProfileUtil profile)
    {
        // The int keys m_points and m_maxPoints are always written as -1, and the real score goes
        // under the long keys. OnLoadProfile reads the int keys first and falls back to the long
        // keys only when the int value is negative.
        int dummyNum = -1;
        int dummymaxNum = -1;
        profile.SerialiseValue("m_points", ref dummyNum);
        profile.SerialiseValue("m_maxPoints", ref dummymaxNum);
        profile.SerialiseValue("m_pointsL", ref m_points);
        profile.SerialiseValue("m_maxPointsL", ref m_maxPoints);
        profile.SerialiseValue("m_numCredits", ref m_numCredits);
        profile.SerialiseValue("m_creditsFromStage", ref m_creditsFromStage);
        profile.SerialiseValue("m_numResearchPoints", ref m_numResearchPoints);
        profile.SerialiseValue("m_totalNumResearchPointsSpent", ref m_totalNumResearchPointsSpent);
        profile.SerialiseValue("m_totalNumResearchPointsEarned", ref m_totalNumResearchPointsEarned);
        profile.SerialiseValue("m_totalNumResearchPointsPaidFor", ref m_totalNumResearchPointsPaidFor);
        profile.SerialiseValue("m_totalNumResearchPointsFromBoost", ref m_totalNumResearchPointsFromBoost);
        profile.SerialiseValue("m_numZomberries", ref m_numZomberries);
        profile.SerialiseValue("m_numZomberriesPaidFor", ref m_numZomberriesPaidFor);
        profile.SerialiseValue("m_numZomberriesCollected", ref m_numZomberriesCollected);
        profile.SerialiseValue("m_numZomberriesSpent", ref m_numZomberriesSpent);
        profile.SerialiseValue("m_bonusResearchPointsDelta", ref m_bonusResearchPointsDelta);
        // Boosts are written as a count followed by per-index keys such as boostType0, amount0 and
        // expiryDate0; the loader reads the count first and rebuilds the list in the same order.
        int numBoosts = m_boosts.Count;
        profile.SerialiseValue("numBoosts", ref numBoosts);
        for (int i = 0; i < numBoosts; i++)
        {
            Boost boost = m_boosts[i];
            profile.SerialiseValue("boostType" + i, ref boost.boostType);
            profile.SerialiseValue("amount" + i, ref boost.amount);
            profile.SerialiseValue("expiryDate" + i, ref boost.expiryDate);
        }

        int numGrenades = m_bonusGrenades.Count;
        profile.SerialiseValue("numGrenades", ref numGrenades);
        for (int i = 0; i < numGrenades; i++)
        {
            // Only each grenade's expiry time is stored; the count of live grenades is recomputed
            // from these by GetNumBonusGrenades.
            float expiryDate = m_bonusGrenades[i];
            profile.SerialiseValue("grenadeExpiry" + i, ref expiryDate);
        }

        profile.SerialiseValue("m_healthPacks", ref m_healthPacks);
    }

    private void OnLoadProfile(LoadProfileUtil profile)
    {
        int dummyNum = -1;
        int dummymaxNum = -1;
        profile.SerialiseValue("m_points", ref dummyNum);
        profile.SerialiseValue("m_maxPoints", ref dummymaxNum);
        // A non-negative int score takes both values from the int keys and skips the long keys
        // entirely. With the -1 written by OnSaveProfile, the long keys are used.
        if (dummyNum >= 0)
        {
            m_points = dummyNum;
            m_maxPoints = dummymaxNum;
        }
        else
        {
            profile.SerialiseValue("m_pointsL", ref m_points);
            profile.SerialiseValue("m_maxPointsL", ref m_maxPoints);
        }

        profile.SerialiseValue("m_numCredits", ref m_numCredits);
        profile.SerialiseValue("m_creditsFromStage", ref m_creditsFromStage);
        profile.SerialiseValue("m_numResearchPoints", ref m_numResearchPoints);
        profile.SerialiseValue("m_totalNumResearchPointsSpent", ref m_totalNumResearchPointsSpent);
        profile.SerialiseValue("m_totalNumResearchPointsEarned", ref m_totalNumResearchPointsEarned);
        profile.SerialiseValue("m_totalNumResearchPointsPaidFor", ref m_totalNumResearchPointsPaidFor);
        profile.SerialiseValue("m_totalNumResearchPointsFromBoost", ref m_totalNumResearchPointsFromBoost);
        profile.SerialiseValue("m_numZomberries", ref m_numZomberries);
        profile.SerialiseValue("m_numZomberriesPaidFor", ref m_numZomberriesPaidFor);
        profile.SerialiseValue("m_numZomberriesCollected", ref m_numZomberriesCollected);
        profile.SerialiseValue("m_numZomberriesSpent", ref m_numZomberriesSpent);
        profile.SerialiseValue("m_bonusResearchPointsDelta", ref m_bonusResearchPointsDelta);
        int numBoosts = 0;
        profile.SerialiseValue("numBoosts", ref numBoosts);
        // The lists are replaced, not appended to, so loading discards any boosts or grenades held
        // before the load. Expired entries are kept until a getter prunes them.
        m_boosts = new List<Boost>(numBoosts);
        for (int i = 0; i < numBoosts; i++)
        {
            Boost boost = new Boost();
            profile.SerialiseValue("boostType" + i, ref boost.boostType);
            profile.SerialiseValue("amount" + i, ref boost.amount);
            profile.SerialiseValue("expiryDate" + i, ref boost.expiryDate);
            m_boosts.Add(boost);
        }

        int numGrenades = 0;
        profile.SerialiseValue("numGrenades", ref numGrenades);
        m_bonusGrenades = new List<float>(numGrenades);
        for (int i = 0; i < numGrenades; i++)
        {
            float expiryDate = 0f;
            profile.SerialiseValue("grenadeExpiry" + i, ref expiryDate);
            m_bonusGrenades.Add(expiryDate);
        }

        profile.SerialiseValue("m_healthPacks", ref m_healthPacks);
        // The foul-play check only logs an analytics event and a warning; the loaded balances are
        // kept as read.
        DetectFoulPlay("Loading Profile");

        // The loaded score is then replaced by whatever SyncHighScore returns for it.
        m_points = GooglePlayController.Instance().SyncHighScore(m_points);
    }

    private void OnStartScenario()
    {
    }

    private void OnScenarioComplete()
    {
        // Banks the scenario's credits: 100 banked and 30 from the stage become 130 banked and 0
        // from the stage, whereas quitting leaves 100.
        m_numCredits += m_creditsFromStage;
        m_creditsFromStage = 0;
    }

    private void OnQuitScenario()
    {
        m_creditsFromStage = 0;
    }
    #endregion

    public bool IsGoldFoulPlay()
    {
        // Flags spending more zomberries than were ever bought or collected: 50 paid, 20 collected
        // and 80 spent is flagged. AdjustZomberries changes only the balance, so it is not counted
        // here.
        return m_numZomberriesSpent > (m_numZomberriesPaidFor + m_numZomberriesCollected);
    }

    public bool IsResearchPointsFoulPlay()
    {
        // With non-negative values the third test covers the other two. For example, 5 earned, 0
        // boosted and 10 paid give allRP 15, so a balance of 6 with 10 spent (16) is flagged.
        // AdjustResearchPoints changes the balance without touching these totals.
        int allRP = (m_totalNumResearchPointsEarned + m_totalNumResearchPointsFromBoost + m_totalNumResearchPointsPaidFor);
        return m_totalNumResearchPointsSpent > allRP || m_numResearchPoints > allRP || (m_numResearchPoints + m_totalNumResearchPointsSpent) > allRP;
    }

    #region Mode Points Selection
    public int GetNumResearchPoints()
    {
        return m_numResearchPoints;
    }

    public int GetNumPlays(eMode mode)
    {
        // HACK: Original game had the player play the first scenario
        // a numbers of times for sequential unlocks. We don't want that any more.
        // This hack is required to work around some problems with the way the game
        // stores play counts, to avoid a signifiant change.
        return 5;
    }

    public float GetXPMultiplier()
    {
        return 1f;
    }
    #endregion

    public void AwardIAPResearchPoints(int num, Purchases.eProduct product)
    {
        // Purchased points count toward m_totalNumResearchPointsPaidFor so the foul-play check
        // allows for them; no Sigslot signal is sent for purchases.
        m_numResearchPoints += num;
        m_totalNumResearchPointsPaidFor += num;

        Dictionary<string, string> parameters = AnalyticsTracker.Instance().GetParamsDictionary();
        parameters.Add("CurrentStage", GameStateDataController.Instance().GetCurrentStageIndex().ToString());
        parameters.Add("TimeInMinutes", string.Empty + TimeData.Instance().GetTotalMinutesPlayed());
        parameters.Add("Amount", string.Empty + num);
        AnalyticsTracker.Instance().LogEvent("RP_IAP", parameters);

        if (PlayerInventory.Instance() != null)
        {
            PlayerInventory.Instance().ItemPurchased(PlayerInventory.TOKEN_RESEARCH, num, product);
        }
    }

    public void AwardResearchPoints(int num)
    {
        m_totalNumResearchPointsEarned += num;
        m_numResearchPoints += num;
        SigslotController.SendSignal("OnResearchPointsRewarded", new object[]
        {
            num
        });

        // Boost fractions accumulate. With a 0.25 research boost, awarding 6 makes the delta 1.5,
        // giving 1 bonus point and carrying 0.5; a later award of 2 brings it to 1.0 and gives
        // another. GetBoostAmount also removes expired boosts of every type.
        m_bonusResearchPointsDelta += num * Instance().GetBoostAmount(eBoostType.RESEARCH_POINTS);
        int awardAsInt = 0;
        while (m_bonusResearchPointsDelta >= 1f)
        {
            awardAsInt += 1;
            m_bonusResearchPointsDelta -= 1f;
        }

        if (awardAsInt > 0)
        {
            m_totalNumResearchPointsFromBoost += awardAsInt;
            m_numResearchPoints += awardAsInt;
            SigslotController.SendSignal("OnResearchPointsBoostAwarded", new object[]
            {
                awardAsInt
            });
        }

        if (PlayerInventory.Instance() != null)
        {
            // The inventory is told about the base award and the boost bonus as one amount, with
            // NUM_PRODUCTS as the product.
            PlayerInventory.Instance().ItemPurchased(PlayerInventory.TOKEN_RESEARCH, num + awardAsInt, Purchases.eProduct.NUM_PRODUCTS);
        }
    }

    public void SpendResearchPoints(Researchable researchable)
    {
        int num = researchable.m_researchPoints;
        // The researchable's m_researchPoints is its cost. The balance is reduced by it without a
        // foul-play check, and the spent total rises so IsResearchPointsFoulPlay can compare
        // later.
        m_numResearchPoints -= num;
        m_totalNumResearchPointsSpent += num;
        SigslotController.SendSignal("OnResearchPointsSpent", new object[]
        {
            num
        });
        
        if (PlayerInventory.Instance() != null)
        {
            PlayerInventory.Instance().ItemConsumed(PlayerInventory.TOKEN_RESEARCH, num);
        }

        Dictionary<string, string> parameters = AnalyticsTracker.Instance().GetParamsDictionary();
        parameters.Add("CurrentStage", GameStateDataController.Instance().GetCurrentStageIndex().ToString());
        parameters.Add("TimeInMinutes", TimeData.Instance().GetTotalMinutesPlayed().ToString());
        parameters.Add("Currency", "Research Points");
        parameters.Add("Amount", num.ToString());
        parameters.Add("Item", researchable.GetItemName());
        parameters.Add("UnlockNumber", researchable.GetResearchableNumber().ToString());
        AnalyticsTracker.Instance().LogEvent("GameCurrencySpent", parameters);
    }

    public void AdjustResearchPoints(int amount)
    {
        // Clamps at zero, so a balance of 3 with amount -5 gives 0; lifetime totals are left
        // unchanged.
        m_numResearchPoints = Mathf.Max(m_numResearchPoints + amount, 0);
    }

    public int GetTotalNumResearchPointsSpent()
    {
        return m_totalNumResearchPointsSpent;
    }

    public int GetTotalNumResearchPointsEarned()
    {
        return m_totalNumResearchPointsEarned;
    }

    public int GetNumZomberries()
    {
        return m_numZomberries;
    }

    private void DetectFoulPlay(string actionDescription)
    {
        // Reports only; no balance or total is changed when foul play is found.
        if (IsGoldFoulPlay() || IsResearchPointsFoulPlay())
        {
            Dictionary<string, string> parameters = AnalyticsTracker.Instance().GetParamsDictionary();
            parameters.Add("Action", actionDescription);
            AnalyticsTracker.Instance().LogEvent("FoulPlay", parameters);
            Debug.LogWarning("Foul play detected: " + actionDescription);
        }
    }

    public void SpendZomberries(int num, string itemDescription)
    {
        // The balance and spent total are updated before the foul-play check, so the check sees
        // this spend, and NewBalance logs the balance after it.
        m_numZomberries -= num;
        m_numZomberriesSpent += num;
        DetectFoulPlay("Spending");
        
        Dictionary<string, string> parameters = AnalyticsTracker.Instance().GetParamsDictionary();
        parameters.Add("CurrentStage", GameStateDataController.Instance().GetCurrentStageIndex().ToString());
        parameters.Add("TimeInMinutes", TimeData.Instance().GetTotalMinutesPlayed().ToString());
        parameters.Add("Currency", "Gold");
        parameters.Add("Amount", num.ToString());
        parameters.Add("NewBalance", m_numZomberries.ToString());
        parameters.Add("Item", itemDescription);
        AnalyticsTracker.Instance().LogEvent("GameCurrencySpent", parameters);

        if (PlayerInventory.Instance() != null)
        {
            PlayerInventory.Instance().ItemConsumed(PlayerInventory.TOKEN_GOLD, num);
        }
    }

    public void AwardZomberries(int num, string description)
    {
        m_numZomberries += num;
        // Non-purchased zomberries count as collected for IsGoldFoulPlay.
        m_numZomberriesCollected += num;
        SigslotController.SendSignal("OnZomberriesRewarded", new object[]
        {
            num
        });

        Dictionary<string, string> parameters = AnalyticsTracker.Instance().GetParamsDictionary();
        parameters.Add("CurrentStage", GameStateDataController.Instance().GetCurrentStageIndex().ToString());
        parameters.Add("TimeInMinutes", string.Empty + TimeData.Instance().GetTotalMinutesPlayed());
        parameters.Add("Amount", string.Empty + num);
        parameters.Add("From", string.Empty + description);
        AnalyticsTracker.Instance().LogEvent("GoldAwarded", parameters);
        if (PlayerInventory.Instance() != null)
        {
            PlayerInventory.Instance().ItemPurchased(PlayerInventory.TOKEN_GOLD, num, Purchases.eProduct.NUM_PRODUCTS);
        }
    }

    public void AwardIAPZomberries(int num, Purchases.eProduct product = Purchases.eProduct.NUM_PRODUCTS)
    {
        m_numZomberries += num;
        // Purchased zomberries count as paid for; the product defaults to NUM_PRODUCTS when no
        // store product is given.
        m_numZomberriesPaidFor += num;

        Dictionary<string, string> parameters = AnalyticsTracker.Instance().GetParamsDictionary();
        parameters.Add("CurrentStage", GameStateDataController.Instance().GetCurrentStageIndex().ToString());
        parameters.Add("TimeInMinutes", string.Empty + TimeData.Instance().GetTotalMinutesPlayed());
        parameters.Add("Amount", string.Empty + num);
        AnalyticsTracker.Instance().LogEvent("Gold_IAP", parameters);
        
        if (PlayerInventory.Instance() != null)
        {
            PlayerInventory.Instance().ItemPurchased(PlayerInventory.TOKEN_GOLD, num, product);
        }
    }

    public void AdjustZomberries(int amount)
    {
        // Clamps at zero and leaves the paid, collected and spent totals unchanged.
        m_numZomberries = Mathf.Max(m_numZomberries + amount, 0);
    }

    public int GetNumCredits()
    {
        // Includes credits from the current stage that have not yet been banked.
        return m_numCredits + m_creditsFromStage;
    }

    public void SpendCredits(int num, string description)
    {
        int origCost = num;
        // The inventory is told the full cost before it is split between the two credit buckets.
        if (PlayerInventory.Instance() != null)
        {
            PlayerInventory.Instance().ItemConsumed(PlayerInventory.TOKEN_CREDITS, num);
        }

        // Stage credits are spent first, then banked credits: with 30 from the stage and 100
        // banked, spending 50 leaves 0 and 80. Analytics logs the original cost.
        if (m_creditsFromStage > 0)
        {
            int creditsToAdd = Mathf.Min(m_creditsFromStage, num);
            m_creditsFromStage -= creditsToAdd;
            num -= creditsToAdd;
        }

        m_numCredits -= num;

        Dictionary<string, string> parameters = AnalyticsTracker.Instance().GetParamsDictionary();
        parameters.Add("CurrentStage", GameStateDataController.Instance().GetCurrentStageIndex().ToString());
        parameters.Add("TimeInMinutes", TimeData.Instance().GetTotalMinutesPlayed().ToString());
        parameters.Add("Currency", "Credits");
        parameters.Add("Amount", origCost.ToString());
        parameters.Add("Item", description);
        AnalyticsTracker.Instance().LogEvent("GameCurrencySpent", parameters);
    }

    public void AdjustCredits(int amount)
    {
        // A negative amount drains stage credits before banked ones. For example, stage 10, banked
        // 5 and amount -20 leave stage 0 and banked max(5 - 10, 0) = 0. A positive amount goes
        // only to banked credits.
        if (amount < 0)
        {
            // On negative adjustment remove from stage credits too
            int adjust = -amount;
            if (m_creditsFromStage > 0)
            {
                int adjustFromStage = Mathf.Min(m_creditsFromStage, adjust);
                m_creditsFromStage -= adjustFromStage;
                adjust -= adjustFromStage;
            }
            m_numCredits = Mathf.Max(m_numCredits - adjust, 0);
        }
        else
        {
            m_numCredits = Mathf.Max(m_numCredits + amount, 0);
        }
    }

    public void AwardCredits(int num)
    {
        // Awarded credits go to the stage bucket, so they are lost if the scenario is quit before
        // it completes.
        m_creditsFromStage += num;
        if (PlayerInventory.Instance() != null)
        {
            PlayerInventory.Instance().ItemPurchased(PlayerInventory.TOKEN_CREDITS, num, Purchases.eProduct.NUM_PRODUCTS);
        }
    }

    public void AwardIAPCredits(int num, Purchases.eProduct product)
    {
        // Purchased credits go straight to the banked total and survive a quit.
        m_numCredits += num;
        if (PlayerInventory.Instance() != null)
        {
            PlayerInventory.Instance().ItemPurchased(PlayerInventory.TOKEN_CREDITS, num, product);
        }
    }

    public long GetPoints()
    {
        return m_points;
    }

    public void AwardPoints(int num)
    {
        m_points += num;
        SigslotController.SendSignal("OnPointsRewarded", new object[]
        {
            num
        });

        // Score boosts are floored per award, not carried: a 0.5 boost on 7 points adds 3, and the
        // remaining half point is dropped.
        int awardAsInt = Mathf.FloorToInt(num * Instance().GetBoostAmount(eBoostType.SCORE));
        if (awardAsInt > 0)
        {
            m_points += awardAsInt;
            SigslotController.SendSignal("OnWarPointsBoostAwarded", new object[]
            {
                awardAsInt
            });
        }
    }

    public void PointsSyncedFromServer(int serverPoints)
    {
        // Only ever raises the local score; a lower server value is ignored.
        if (serverPoints > m_points)
        {
            m_points = serverPoints;
        }
    }

    public bool GetPointsDirty()
    {
        // Has a side effect: a new high updates m_maxPoints, so only the first call after the
        // score rises returns true.
        if (m_points > m_maxPoints)
        {
            m_maxPoints = m_points;
            return true;
        }
        return false;
    }

    public void AwardBoost(eBoostType type, float amount, float durationInDays)
    {
        Boost boost = new Boost();
        boost.boostType = type;
        boost.amount = (SecureFloat)amount;
        // Boosts stack rather than replace: each award adds a separate entry that expires on its
        // own.
        boost.expiryDate = CurrentTime.GetCurrentTimeInDays() + durationInDays;
        m_boosts.Add(boost);
        // The notification manager receives the duration in seconds, not the absolute expiry.
        NotificationManager.Instance().SetBoostExpireTime(type, MathUtils.DaysToSeconds(durationInDays));
    }

    public float GetBoostAmount(eBoostType type)
    {
        float total = 0f;
        float now = CurrentTime.GetCurrentTimeInDays();
        // Walks backwards so RemoveAt does not shift unvisited entries. Expired boosts of any type
        // are removed, and one expiring exactly now still counts.
        for (int i = m_boosts.Count - 1; i >= 0; i--)
        {
            if (m_boosts[i].expiryDate < now)
            {
                m_boosts.RemoveAt(i);
            }
            else if (m_boosts[i].boostType == type)
            {
                total += m_boosts[i].amount;
            }
        }
        return total;
    }

    public void AddBonusGrenade(float durationInDays)
    {
        m_bonusGrenades.Add(CurrentTime.GetCurrentTimeInDays() + durationInDays);
    }

    public int GetNumBonusGrenades()
    {
        int count = 0;
        float now = CurrentTime.GetCurrentTimeInDays();
        // Uses the same backward prune as GetBoostAmount: expired grenades are removed and the
        // rest are counted, so the count can drop between calls without any spend.
        for (int i = m_bonusGrenades.Count - 1; i >= 0; i--)
        {
            if (m_bonusGrenades[i] < now)
            {
                m_bonusGrenades.RemoveAt(i);
            }
            else
            {
                count++;
            }
        }
        return count;
    }

    public int GetNumHealthPacks()
    {
        return m_healthPacks;
    }

    public void AddHealthPacks(int num)
    {
        m_healthPacks += num;
    }

    public void SpendHealthPack()
    {
        m_healthPacks--;
        // Spending with no packs left keeps the count at zero.
        m_healthPacks = Math.Max(0, m_healthPacks);
    }
}
