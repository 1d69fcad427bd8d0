/*
 * Reads the server's change records for experience, money, fame and items and turns them into
 * totals, into acquisition lists for display, or into in-place updates of the local avatar's
 * storages. It also prices skipped waiting times in crystals using tiered blueprint tables, and
 * builds a fixed NPC town from a serialized preset. It loads and applies word filters, computes
 * aquarium and livestock values, and converts numbers to and from a 32-letter code. The Adjust
 * methods change the change records they are given, so any Get call made afterwards sees the
 * reduced deltas. Time-based results depend on NetworkManager's Now and BlueprintStorage tables
 * being ready before the call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;


/// <summary>
/// The class is static and non-nested, which C# requires for ApplyFilter to be declared as a string
/// extension method. It holds no instance state; the only shared values are the two base32
/// constants near the end.
/// </summary>
public static class DataHelper
{
    /// <summary>
    /// Returns false when any item with a nonzero ItemRef needs more than each storage holds. The
    /// seed and storage amounts are compared one at a time and never added together, so count 5
    /// against 3 and 4 gives false. Items with ItemRef 0 are skipped, and an empty list returns
    /// true.
    /// </summary>
    public static bool IsEnoughOrder(StorageStuffData seedData, StorageStuffData storageData, List<QuavaRix.MaterialItem> items)
    {
        // The loop does not stop at the first shortfall; result only ever goes from true to false.
        bool result = true;
        for(int i=0;i<items.Count;i++)
        {
            var item = items[i];
            // Both comparisons have to hold for the item to fail. Finding enough in either storage
            // alone is therefore sufficient for that item.
            if(item.ItemRef != 0 && item.Count > seedData.FindItemByRefID(item.ItemRef) && item.Count > storageData.FindItemByRefID(item.ItemRef))
            {
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// Single-item form of the check above. It has the same rule: the order is refused only when
    /// count is greater than the seed amount and also greater than the storage amount.
    /// </summary>
    public static bool IsEnoughOrder(StorageStuffData seedData, StorageStuffData storageData, int itemRefID, int count)
    {
        if (count > seedData.FindItemByRefID(itemRefID) && count > storageData.FindItemByRefID(itemRefID))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Adds up the DeltaExp of every change, from both its exp part and its level part. A null list
    /// or an empty list returns 0, and the records are not modified.
    /// </summary>
    public static int GetExpDelta(List<QuavaRix.AvatarLevelChangeBase> changes)
    {
        if (null == changes)
        {
            return 0;
        }

        int deltaExp = 0;
        for (int i = 0; i < changes.Count; ++i)
        {
            QuavaRix.AvatarLevelChangeBase change = changes[i];
            // One change can carry both parts, and when it does both deltas are added.
            if (null != change.AvatarLevelChangeExp)
            {
                deltaExp += change.AvatarLevelChangeExp.DeltaExp;
            }
            if (null != change.AvatarLevelChangeLevel)
            {
                deltaExp += change.AvatarLevelChangeLevel.DeltaExp;
            }
        }
        return deltaExp;
    }

    /// <summary>
    /// Takes reservedExps out of the SkillChangeExp deltas in list order, writes the reduced deltas
    /// back into the change objects, and returns what remains in total. For deltas 30 and 50 with
    /// 40 reserved, the first becomes 0 and the reserve 10; the second becomes 40; the result is
    /// 40. reservedExps is passed by value, so the caller's variable keeps its value while the
    /// records change.
    /// </summary>
    public static long AdjustSkillExp(List<QuavaRix.SkillChangeBase> changes, long reservedExps)
    {
        if (null == changes)
        {
            return 0;
        }

        long deltaExp = 0;
        for (int i = 0; i < changes.Count; ++i)
        {
            QuavaRix.SkillChangeBase change = changes[i];
            if (null != change.SkillChangeExp)
            {
                QuavaRix.SkillChangeExp skillExp = change.SkillChangeExp;
                
                // Once the reserve reaches zero, later deltas pass through unchanged but are still
                // counted in the total.
                if (0 < reservedExps)
                {
                    // Mathf.Min has no long overload, so both values go through the float overload
                    // here before being cast back to long.
                    long adjustExp = (long)Mathf.Min(skillExp.DeltaExp, reservedExps);
                    skillExp.DeltaExp -= adjustExp;
                    reservedExps -= adjustExp;
                }
                
                // The adjusted value is what gets summed, so the returned total already excludes
                // the reserve that was consumed.
                deltaExp += skillExp.DeltaExp;
            }
        }
        return deltaExp;
    }
    /// <summary>
    /// changes 中的经验\n
    /// 因个人经验 + 寵物经验 = 总经验, 所以调整经验改成该函数
    /// </summary>
    public static int AdjustExp(List<QuavaRix.AvatarLevelChangeBase> changes, int reservedExps)
    {
        if (null == changes)
        {
            return 0;
        }

        int deltaExp = 0;
        for (int i = 0; i < changes.Count; ++i)
        {
            QuavaRix.AvatarLevelChangeBase change = changes[i];
            if (null != change.AvatarLevelChangeExp)
            {
                int adjustExp = 0;
                // If a delta is negative while the reserve is positive, Min picks the delta. The
                // delta then becomes 0 and the reserve grows by its size.
                if(0 < reservedExps)
                {
                    adjustExp = Mathf.Min(change.AvatarLevelChangeExp.DeltaExp, reservedExps);
                    change.AvatarLevelChangeExp.DeltaExp -= adjustExp;
                    reservedExps -= adjustExp;
                }

                deltaExp += change.AvatarLevelChangeExp.DeltaExp;
            }
            // This reads the reserve left over after the exp part of the same change, not the
            // amount passed into the method.
            if (null != change.AvatarLevelChangeLevel)
            {
                int adjustExp = 0;
                if (0 < reservedExps)
                {
                    adjustExp = Mathf.Min(change.AvatarLevelChangeLevel.DeltaExp, reservedExps);
                    change.AvatarLevelChangeLevel.DeltaExp -= adjustExp;
                    reservedExps -= adjustExp;
                }

                deltaExp += change.AvatarLevelChangeLevel.DeltaExp;
            }
        }
        return deltaExp;
    }

    /// <summary>
    /// Adds only the positive coin deltas, so spending does not lower the result. For deltas +50,
    /// -20 and +10 it returns 60; a null list returns 0.
    /// </summary>
    public static int GetCoinDelta(List<QuavaRix.AvatarMoneyChangeBase> changes)
    {
        if (null == changes)
        {
            return 0;
        }

        int coinDelta = 0;
        for (int i = 0; i < changes.Count; ++i)
        {
            QuavaRix.AvatarMoneyChangeBase change = changes[i];
            if (null != change.AvatarMoneyChangeCoin && 0 < change.AvatarMoneyChangeCoin.DeltaCoin)
            {
                coinDelta += change.AvatarMoneyChangeCoin.DeltaCoin;
            }
        }
        return coinDelta;
    }
    /// <summary>
    /// Splits the coin deltas into deltaEarn, the sum of the positive ones, and deltaConsume, the
    /// sum of the negative ones, which stays zero or below. For +50, -20 and -5 the results are 50
    /// and -25. Zero deltas go to neither output.
    /// </summary>
    public static void GetCoinDelta(List<QuavaRix.AvatarMoneyChangeBase> changes, out int deltaEarn, out int deltaConsume)
    {
        // Both outputs are set before the null check, because C# requires every out parameter to
        // be assigned on every return path.
        deltaEarn = deltaConsume = 0;
        if (null == changes)
        {
            return;
        }

        for (int i = 0; i < changes.Count; ++i)
        {
            QuavaRix.AvatarMoneyChangeBase change = changes[i];
            if (null != change.AvatarMoneyChangeCoin)
            {
                if(0 < change.AvatarMoneyChangeCoin.DeltaCoin)
                {
                    deltaEarn += change.AvatarMoneyChangeCoin.DeltaCoin;
                }
                else if (0 > change.AvatarMoneyChangeCoin.DeltaCoin)
                {
                    deltaConsume += change.AvatarMoneyChangeCoin.DeltaCoin;
                }
            }
        }
    }
    /// <summary>
    /// Removes a signed reserve from coin deltas that have the same sign, writes the results back
    /// into the records, and returns the adjusted sum of all coin deltas. A positive reserve only
    /// reduces gains and a negative reserve only reduces costs. Deltas with the other sign, or any
    /// delta once the reserve is zero, are summed unchanged.
    /// </summary>
    public static int AdjustCoin(List<QuavaRix.AvatarMoneyChangeBase> changes, int reservedCoinDelta)
    {
        if (null == changes)
        {
            return 0;
        }

        int deltaCoin = 0;
        for (int i = 0; i < changes.Count; ++i)
        {
            QuavaRix.AvatarMoneyChangeBase change = changes[i];
            if (null != change.AvatarMoneyChangeCoin)
            {
                // Min caps the amount taken at the smaller of the gain and the reserve. With gain
                // 20 and reserve 50 the gain becomes 0 and the reserve 30.
                if (0 < reservedCoinDelta && 0 < change.AvatarMoneyChangeCoin.DeltaCoin)
                {
                    int adjustCoin = Mathf.Min(change.AvatarMoneyChangeCoin.DeltaCoin, reservedCoinDelta);
                    change.AvatarMoneyChangeCoin.DeltaCoin -= adjustCoin;
                    reservedCoinDelta -= adjustCoin;
                }
                else if (0 > reservedCoinDelta && 0 > change.AvatarMoneyChangeCoin.DeltaCoin)
                {
                    // With negative numbers, Max picks the one closer to zero. With reserve -30
                    // and deltas -20 then -50, the first becomes 0 with reserve -10, the second
                    // becomes -40, and -40 is returned.
                    int adjustCoin = Mathf.Max(change.AvatarMoneyChangeCoin.DeltaCoin, reservedCoinDelta);
                    change.AvatarMoneyChangeCoin.DeltaCoin -= adjustCoin;
                    reservedCoinDelta -= adjustCoin;
                }

                deltaCoin += change.AvatarMoneyChangeCoin.DeltaCoin;
            }
        }
        return deltaCoin;
    }

    /// <summary>
    /// Applies the AdjustCoin rules to crystal deltas: signs must match, Max is used for the
    /// negative side, the records are changed in place, and the adjusted sum is returned. Changes
    /// without a crystal part are skipped.
    /// </summary>
    public static int AdjustCrystal(List<QuavaRix.AvatarMoneyChangeBase> changes, int reservedCrystalDelta)
    {
        if (null == changes)
        {
            return 0;
        }

        int deltaCrystal = 0;
        for (int i = 0; i < changes.Count; ++i)
        {
            QuavaRix.AvatarMoneyChangeBase change = changes[i];
            if (null != change.AvatarMoneyChangeCrystal)
            {
                // A positive reserve only reduces positive crystal deltas; reserve 15 against a
                // delta of 10 leaves 0 and reserve 5.
                if (0 < reservedCrystalDelta && 0 < change.AvatarMoneyChangeCrystal.DeltaCrystal)
                {
                    int adjustCrystal = Mathf.Min(change.AvatarMoneyChangeCrystal.DeltaCrystal, reservedCrystalDelta);
                    change.AvatarMoneyChangeCrystal.DeltaCrystal -= adjustCrystal;
                    reservedCrystalDelta -= adjustCrystal;
                }
                else if (0 > reservedCrystalDelta && 0 > change.AvatarMoneyChangeCrystal.DeltaCrystal)
                {
                    // A negative reserve only reduces negative deltas, by the smaller of the two
                    // amounts; reserve -5 against -12 leaves -7.
                    int adjustCrystal = Mathf.Max(change.AvatarMoneyChangeCrystal.DeltaCrystal, reservedCrystalDelta);
                    change.AvatarMoneyChangeCrystal.DeltaCrystal -= adjustCrystal;
                    reservedCrystalDelta -= adjustCrystal;
                }

                deltaCrystal += change.AvatarMoneyChangeCrystal.DeltaCrystal;
            }
        }
        return deltaCrystal;
    }

    /// <summary>
    /// Applies the AdjustCoin rules to heart deltas. Changes without a heart part do not affect the
    /// reserve or the returned sum.
    /// </summary>
    public static int AdjustHeart(List<QuavaRix.AvatarMoneyChangeBase> changes, int reservedHeartDelta)
    {
        if (null == changes)
        {
            return 0;
        }

        int deltaHeart = 0;
        for (int i = 0; i < changes.Count; ++i)
        {
            QuavaRix.AvatarMoneyChangeBase change = changes[i];
            if (null != change.AvatarMoneyChangeHeart)
            {
                // Both branches need a nonzero reserve whose sign matches the delta. A reserve of
                // 0 leaves every heart delta as it is.
                if (0 < reservedHeartDelta && 0 < change.AvatarMoneyChangeHeart.DeltaHeart)
                {
                    int adjustHeart = Mathf.Min(change.AvatarMoneyChangeHeart.DeltaHeart, reservedHeartDelta);
                    change.AvatarMoneyChangeHeart.DeltaHeart -= adjustHeart;
                    reservedHeartDelta -= adjustHeart;
                }
                else if (0 > reservedHeartDelta && 0 > change.AvatarMoneyChangeHeart.DeltaHeart)
                {
                    // Max of two negatives takes the smaller reduction, so the reserve never goes
                    // past zero.
                    int adjustHeart = Mathf.Max(change.AvatarMoneyChangeHeart.DeltaHeart, reservedHeartDelta);
                    change.AvatarMoneyChangeHeart.DeltaHeart -= adjustHeart;
                    reservedHeartDelta -= adjustHeart;
                }

                deltaHeart += change.AvatarMoneyChangeHeart.DeltaHeart;
            }
        }
        return deltaHeart;
    }

    /// <summary>
    /// Adds only the positive crystal deltas of the changes that have a crystal part; a null or
    /// empty list gives 0.
    /// </summary>
    public static int GetCrystalDelta(List<QuavaRix.AvatarMoneyChangeBase> changes)
    {
        if (null == changes)
        {
            return 0;
        }

        int crystalDelta = 0;
        for (int i = 0; i < changes.Count; ++i)
        {
            QuavaRix.AvatarMoneyChangeBase change = changes[i];
            if (null != change.AvatarMoneyChangeCrystal && 0 < change.AvatarMoneyChangeCrystal.DeltaCrystal)
            {
                crystalDelta += change.AvatarMoneyChangeCrystal.DeltaCrystal;
            }
        }
        return crystalDelta;
    }
    /// <summary>
    /// Sorts crystal deltas into a positive earn total and a non-positive consume total; zero
    /// deltas are counted in neither.
    /// </summary>
    public static void GetCrystalDelta(List<QuavaRix.AvatarMoneyChangeBase> changes, out int deltaEarn, out int deltaConsume)
    {
        deltaEarn = deltaConsume = 0;
        if (null == changes)
        {
            return;
        }

        for (int i = 0; i < changes.Count; ++i)
        {
            QuavaRix.AvatarMoneyChangeBase change = changes[i];
            if (null != change.AvatarMoneyChangeCrystal)
            {
                if (0 < change.AvatarMoneyChangeCrystal.DeltaCrystal)
                {
                    deltaEarn += change.AvatarMoneyChangeCrystal.DeltaCrystal;
                }
                else if(0 > change.AvatarMoneyChangeCrystal.DeltaCrystal)
                {
                    deltaConsume += change.AvatarMoneyChangeCrystal.DeltaCrystal;
                }
            }
        }
    }

    /// <summary>
    /// Adds only the positive heart deltas, so a list that only spends hearts returns 0.
    /// </summary>
    public static int GetHeartDelta(List<QuavaRix.AvatarMoneyChangeBase> changes)
    {
        if (null == changes)
        {
            return 0;
        }

        int heartDelta = 0;
        for (int i = 0; i < changes.Count; ++i)
        {
            QuavaRix.AvatarMoneyChangeBase change = changes[i];
            if (null != change.AvatarMoneyChangeHeart && 0 < change.AvatarMoneyChangeHeart.DeltaHeart)
            {
                heartDelta += change.AvatarMoneyChangeHeart.DeltaHeart;
            }
        }
        return heartDelta;
    }
    /// <summary>
    /// Sorts heart deltas into a positive earn total and a non-positive consume total. The outputs
    /// are assigned before the null check so that they always hold a value.
    /// </summary>
    public static void GetHeartDelta(List<QuavaRix.AvatarMoneyChangeBase> changes, out int deltaEarn, out int deltaConsume)
    {
        deltaEarn = deltaConsume = 0;
        if (null == changes)
        {
            return;
        }

        for (int i = 0; i < changes.Count; ++i)
        {
            QuavaRix.AvatarMoneyChangeBase change = changes[i];
            if (null != change.AvatarMoneyChangeHeart)
            {
                if (0 < change.AvatarMoneyChangeHeart.DeltaHeart)
                {
                    deltaEarn += change.AvatarMoneyChangeHeart.DeltaHeart;
                }
                else if (0 > change.AvatarMoneyChangeHeart.DeltaHeart)
                {
                    deltaConsume += change.AvatarMoneyChangeHeart.DeltaHeart;
                }
            }
        }
    }

    /// <summary>
    /// Gives the crystal price of finishing a production wait now. The remaining time is measured
    /// against NetworkManager's Now and looked up in the TimeCost rows. The first row where the
    /// previous row's ProductionTime is below the remaining minutes and its own ProductionTime is
    /// at or above them gives the price. With thresholds 5, 30 and 60, a wait of 12.5 minutes uses
    /// the second row, and a wait of 90 minutes finds no row and returns 0.
    /// </summary>
    public static int CalcCrystalOnSkipProductionTime(DateTime endAt)
    {
        TimeSpan span = endAt - ManagerBase<NetworkManager>.Instance.Now;
        // A wait that has already ended, or ends exactly now, costs nothing, and the table is not
        // read.
        if (span <= TimeSpan.Zero)
        {
            return 0;
        }

        List<QuavaRix.Blueprint.TimeCost> times = BlueprintStorage.Instance.GetTimeCostList();
        // lastMinute holds the previous row's threshold, so each row covers the range above the
        // earlier row up to its own value. This only forms non-overlapping bands if the column
        // rises from row to row.
        double lastMinute = 0;
        for (int i = 0; i < times.Count; ++i)
        {
            double minute = times[i].ProductionTime;
            // Both ends come from the same ProductionTime column. The Crystal column used on the
            // next line is shared by every skip type.
            if (lastMinute < span.TotalMinutes && span.TotalMinutes <= minute)
            {
                return times[i].Crystal;
            }
            lastMinute = minute;
        }
        return 0;
    }

    /// <summary>
    /// Prices a building wait with the same banded lookup, using the BuildTime column as the upper
    /// bound of each row's range. Remaining time past the last BuildTime returns 0.
    /// </summary>
    public static int CalcCrystalOnSkipBuildTime(DateTime endAt)
    {
        TimeSpan span = endAt - ManagerBase<NetworkManager>.Instance.Now;
        if (span <= TimeSpan.Zero)
        {
            return 0;
        }

        List<QuavaRix.Blueprint.TimeCost> times = BlueprintStorage.Instance.GetTimeCostList();
        double lastMinute = 0;
        for (int i = 0; i < times.Count; ++i)
        {
            // When the BuildTime values are not in rising order, a row whose range is empty is
            // passed over without a match.
            double minute = times[i].BuildTime;
            if (lastMinute < span.TotalMinutes && span.TotalMinutes <= minute)
            {
                return times[i].Crystal;
            }
            lastMinute = minute;
        }
        return 0;
    }

    /// <summary>
    /// Prices a dweller-order wait with the banded lookup on DwellerOrderTime. Ended waits and
    /// waits longer than every row both return 0.
    /// </summary>
    public static int CalcCrystalOnSkipDwellerOrderTime(DateTime endAt)
    {
        TimeSpan span = endAt - ManagerBase<NetworkManager>.Instance.Now;
        if (span <= TimeSpan.Zero)
        {
            return 0;
        }

        List<QuavaRix.Blueprint.TimeCost> times = BlueprintStorage.Instance.GetTimeCostList();
        double lastMinute = 0;
        for (int i = 0; i < times.Count; ++i)
        {
            double minute = times[i].DwellerOrderTime;
            if (lastMinute < span.TotalMinutes && span.TotalMinutes <= minute)
            {
                return times[i].Crystal;
            }
            lastMinute = minute;
        }
        return 0;
    }

    /// <summary>
    /// Multiplies the Stuff blueprint's CrystalCost by count, for example cost 3 and count 4 gives
    /// 12. A ref or count of 0 returns 0 before the table is read, and so does a missing blueprint
    /// entry.
    /// </summary>
    public static int CalcCrystalOnItemPrice(int itemRefID, int count)
    {
        if (0 == itemRefID || 0 == count)
        {
            return 0;
        }

        QuavaRix.Blueprint.Stuff stuffRef = BlueprintStorage.Instance.Tables.Stuff[itemRefID];
        // This only covers the case where the table indexer returns null for an unknown ref.
        if (null == stuffRef)
        {
            return 0;
        }

        int crystal = stuffRef.CrystalCost * count;
        return crystal;
    }

    /// <summary>
    /// Prices the remaining board-order wait with the banded lookup on the BoardOrderWaitingTime
    /// column.
    /// </summary>
    public static int CalcCrystalOnSkipBoardOrderWaiting(DateTime endAt)
    {
        TimeSpan span = endAt - ManagerBase<NetworkManager>.Instance.Now;
        if (span <= TimeSpan.Zero)
        {
            return 0;
        }

        List<QuavaRix.Blueprint.TimeCost> times = BlueprintStorage.Instance.GetTimeCostList();
        double lastMinute = 0;
        for (int i = 0; i < times.Count; ++i)
        {
            double minute = times[i].BoardOrderWaitingTime;
            if (lastMinute < span.TotalMinutes && span.TotalMinutes <= minute)
            {
                return times[i].Crystal;
            }
            lastMinute = minute;
        }
        return 0;
    }

    /// <summary>
    /// Prices the remaining letter wait with the banded lookup on the LetterTime column.
    /// </summary>
    public static int CalcCrystalOnSkipLetterWaiting(DateTime endAt)
    {
        TimeSpan span = endAt - ManagerBase<NetworkManager>.Instance.Now;
        if (span <= TimeSpan.Zero)
        {
            return 0;
        }

        List<QuavaRix.Blueprint.TimeCost> times = BlueprintStorage.Instance.GetTimeCostList();
        double lastMinute = 0;
        for (int i = 0; i < times.Count; ++i)
        {
            double minute = times[i].LetterTime;
            if (lastMinute < span.TotalMinutes && span.TotalMinutes <= minute)
            {
                return times[i].Crystal;
            }
            lastMinute = minute;
        }
        return 0;
    }

    /// <summary>
    /// Prices the remaining random-box wait with the banded lookup on the RandomBoxTime column.
    /// </summary>
    public static int CalcCrystalOnSkipRandomBoxWaiting(DateTime endAt)
    {
        TimeSpan span = endAt - ManagerBase<NetworkManager>.Instance.Now;
        if (span <= TimeSpan.Zero)
        {
            return 0;
        }

        List<QuavaRix.Blueprint.TimeCost> times = BlueprintStorage.Instance.GetTimeCostList();
        double lastMinute = 0;
        for (int i = 0; i < times.Count; ++i)
        {
            double minute = times[i].RandomBoxTime;
            if (lastMinute < span.TotalMinutes && span.TotalMinutes <= minute)
            {
                return times[i].Crystal;
            }
            lastMinute = minute;
        }
        return 0;
    }

    /// <summary>
    /// Prices the remaining fishing-token wait with the banded lookup on the PondFishingTokenTime
    /// column.
    /// </summary>
    public static int CalcCrystalOnSkipPondFishingTokenWaiting(DateTime endAt)
    {
        TimeSpan span = endAt - ManagerBase<NetworkManager>.Instance.Now;
        if (span <= TimeSpan.Zero)
        {
            return 0;
        }

        List<QuavaRix.Blueprint.TimeCost> times = BlueprintStorage.Instance.GetTimeCostList();
        double lastMinute = 0;
        for (int i = 0; i < times.Count; ++i)
        {
            double minute = times[i].PondFishingTokenTime;
            if (lastMinute < span.TotalMinutes && span.TotalMinutes <= minute)
            {
                return times[i].Crystal;
            }
            lastMinute = minute;
        }
        return 0;
    }

    /// <summary>
    /// Prices the remaining specialty-maker hand cooldown with the banded lookup on the
    /// SpecialtyMakerHandCoolTime column.
    /// </summary>
    public static int CalcCrystalOnSkipSpecialtyHand(DateTime endAt)
    {
        TimeSpan span = endAt - ManagerBase<NetworkManager>.Instance.Now;
        if (span <= TimeSpan.Zero)
        {
            return 0;
        }

        List<QuavaRix.Blueprint.TimeCost> times = BlueprintStorage.Instance.GetTimeCostList();
        double lastMinute = 0;
        for (int i = 0; i < times.Count; ++i)
        {
            double minute = times[i].SpecialtyMakerHandCoolTime;
            if (lastMinute < span.TotalMinutes && span.TotalMinutes <= minute)
            {
                return times[i].Crystal;
            }
            lastMinute = minute;
        }
        return 0;
    }

    /// <summary>
    /// Returns a single value taken from the last change that qualifies; nothing is added up. A
    /// FameChangeFame part gives its NewFamePoint, and a FameChangePoint part gives its
    /// DeltaFamePoint. Both parts qualify only when their NewFamePoint is positive. If both are
    /// present in one change, the point part is checked second and its value wins.
    /// </summary>
    public static int GetFameDelta(List<QuavaRix.FameChangeBase> changes)
    {
        int fameDelta = 0;
        if (null != changes)
        {
            foreach (QuavaRix.FameChangeBase change in changes)
            {
                if (null != change.FameChangeFame && change.FameChangeFame.NewFamePoint > 0)
                {
                    // This is plain assignment, so a later qualifying change replaces the value
                    // from an earlier one.
                    fameDelta = change.FameChangeFame.NewFamePoint;
                }
                if(null != change.FameChangePoint && change.FameChangePoint.NewFamePoint > 0)
                {
                    fameDelta = change.FameChangePoint.DeltaFamePoint;
                }
            }
        }

        return fameDelta;
    }

    /// <summary>
    /// Builds one Artifact entry for each artifact count change whose NewItemCount is positive. The
    /// entry's count is that new total, not a delta, and entries for the same ref are not merged. A
    /// null list gives an empty list, not null.
    /// </summary>
    public static List<MyAvatarData.AssetAcquisition> GetAcquiredArtifacts(List<QuavaRix.ArtifactChangeBase> artifactChanges)
    {
        List<MyAvatarData.AssetAcquisition> acquiredArtifacts = new List<MyAvatarData.AssetAcquisition>();
        if(null != artifactChanges)
        {
            foreach(QuavaRix.ArtifactChangeBase change in artifactChanges)
            {
                if (null != change.ArtifactItemChangeCount)
                {
                    QuavaRix.ArtifactItemChangeCount countChange = change.ArtifactItemChangeCount;
                    if (0 < countChange.NewItemCount)
                    {
                        acquiredArtifacts.Add(new MyAvatarData.AssetAcquisition()
                        {
                            blueprintType = typeof(QuavaRix.Blueprint.Artifact),
                            refID = countChange.ArtifactRef,
                            count = countChange.NewItemCount
                        });
                    }
                }
            }
        }

        return acquiredArtifacts;
    }

    /// <summary>
    /// Builds one Ticket entry for each ticket change with a positive DeltaCount, so a lost ticket
    /// produces no entry. Unlike the artifact version, count here is the delta. A null input gives
    /// an empty list.
    /// </summary>
    public static List<MyAvatarData.AssetAcquisition> GetAcquiredTickets(List<QuavaRix.TicketChangeBase> ticketChanges)
    {
        List<MyAvatarData.AssetAcquisition> acquiredTickets = new List<MyAvatarData.AssetAcquisition>();
        if (null != ticketChanges)
        {
            foreach (QuavaRix.TicketChangeBase change in ticketChanges)
            {
                if (null != change.TicketItemChangeCount)
                {
                    QuavaRix.TicketItemChangeCount countChange = change.TicketItemChangeCount;
                    if (0 < countChange.DeltaCount)
                    {
                        acquiredTickets.Add(new MyAvatarData.AssetAcquisition()
                        {
                            blueprintType = typeof(QuavaRix.Blueprint.Ticket),
                            refID = countChange.TicketRef,
                            count = countChange.DeltaCount
                        });
                    }
                }
            }
        }

        return acquiredTickets;
    }

    /// <summary>
    /// 集合种子库+仓库的变化\n
    /// Crop的NewCount为Silo物品的NewCount\n
    /// Stuff的NewCount为Barn物品的NewCount
    /// </summary>
    public static List<MyAvatarData.AssetAcquisition> GetAcquiredItems(List<QuavaRix.SiloChangeBase> siloChanges, List<QuavaRix.BarnChangeBase> barnChanges, List<QuavaRix.FurnitureChangeBase> furnitureChanges)
    {
        // Silo gains become Crop entries and barn gains become Stuff entries, each merged by type
        // and ref. Furniture gains are appended without merging. The same refID from the silo and
        // from the barn therefore gives two separate entries.
        List<MyAvatarData.AssetAcquisition> acquiredItems = new List<MyAvatarData.AssetAcquisition>();
        if(null != siloChanges)
        {
            foreach (QuavaRix.SiloChangeBase change in siloChanges)
            {
                if (null != change.SiloItemChangeCount)
                {
                    QuavaRix.SiloItemChangeCount changeSet = change.SiloItemChangeCount;
                    if (0 < changeSet.DeltaItemCount)
                    {
                        // Find returns the same object that is stored in the list, so changing
                        // existed below also changes the entry in acquiredItems.
                        MyAvatarData.AssetAcquisition existed = acquiredItems.Find(obj => obj.blueprintType == typeof(QuavaRix.Blueprint.Crop) && obj.refID == changeSet.SiloItemRef);
                        if(null == existed)
                        {
                            // storageCount starts from the NewTypeCount carried by the first
                            // change for this ref.
                            acquiredItems.Add(new MyAvatarData.AssetAcquisition()
                            {
                                blueprintType = typeof(QuavaRix.Blueprint.Crop),
                                refID = changeSet.SiloItemRef,
                                count = changeSet.DeltaItemCount,
                                storageCount = changeSet.NewTypeCount
                            });
                        }
                        else
                        {
                            // For a merged ref, both count and storageCount grow by the delta.
                            // Silo deltas 3 then 2 with a first NewTypeCount of 40 give count 5
                            // and storageCount 42.
                            existed.count += changeSet.DeltaItemCount;
                            existed.storageCount += changeSet.DeltaItemCount;
                        }
                    }
                }
            }
        }
        if(null != barnChanges)
        {
            foreach (QuavaRix.BarnChangeBase change in barnChanges)
            {
                if(null != change.BarnItemChangeCount)
                {
                    QuavaRix.BarnItemChangeCount changeSet = change.BarnItemChangeCount;
                    if (0 < changeSet.DeltaItemCount)
                    {
                        // The lookup is limited to Stuff entries, so a Crop entry with the same
                        // ref is never merged with a barn gain.
                        MyAvatarData.AssetAcquisition existed = acquiredItems.Find(obj => obj.blueprintType == typeof(QuavaRix.Blueprint.Stuff) && obj.refID == changeSet.BarnItemRef);
                        if(null == existed)
                        {
                            acquiredItems.Add(new MyAvatarData.AssetAcquisition()
                            {
                                blueprintType = typeof(QuavaRix.Blueprint.Stuff),
                                refID = changeSet.BarnItemRef,
                                count = changeSet.DeltaItemCount,
                                storageCount = changeSet.NewTypeCount
                            });
                        }
                        else
                        {
                            existed.count += changeSet.DeltaItemCount;
                            existed.storageCount += changeSet.DeltaItemCount;
                        }
                    }
                }
            }
        }
        if(null != furnitureChanges)
        {
            foreach (QuavaRix.FurnitureChangeBase change in furnitureChanges)
            {
                if(null != change.FurnitureItemChangeCount)
                {
                    QuavaRix.FurnitureItemChangeCount countChange = change.FurnitureItemChangeCount;
                    // Only increases in the unused furniture count are treated as acquisitions;
                    // changes to the used count are not read. No storageCount is set.
                    if (0 < countChange.DeltaUnusedCount)
                    {
                        acquiredItems.Add(new MyAvatarData.AssetAcquisition()
                        {
                            blueprintType = typeof(QuavaRix.Blueprint.Furniture),
                            refID = countChange.FurnitureRef,
                            count = countChange.DeltaUnusedCount
                        });
                    }
                }
            }
        }

        return acquiredItems;
    }
    
    /// <summary>
    /// Applies a server count to one item in the cloth bag whose type matches. If no such bag
    /// exists nothing is changed, but the HUD new-icon flag is still marked dirty.
    /// </summary>
    public static void ChangeClothBagItemCount(MyAvatarData avatarData, QuavaRix.ClothBagChangeItemCount change)
    {
        List<QuavaRix.ClothBag> clothBagList = avatarData.ClothBagList;
        QuavaRix.ClothBag targetClothBag = null == avatarData.ClothBagList ? null : avatarData.ClothBagList.Find(delegate (QuavaRix.ClothBag a) { return (a.ClothBagType == change.ClothBagType); });

        if (null != targetClothBag)
        {
            // The item list can be null, so the lookup treats a missing list as an item that is
            // not there.
            QuavaRix.ClothBagItem targetItem = null == targetClothBag.ItemList ? null : targetClothBag.ItemList.Find(delegate (QuavaRix.ClothBagItem a) { return (a.EquipmentRef == change.EquipmentRef); });
            if (null == targetItem)
            {
                // A new item takes NewItemCount exactly as sent. The remove-on-zero rule below is
                // only applied to items that already exist.
                targetItem = new QuavaRix.ClothBagItem();
                targetItem.EquipmentRef = change.EquipmentRef;
                targetItem.ItemCount = change.NewItemCount;
                if(null == targetClothBag.ItemList)
                {
                    targetClothBag.ItemList = new List<QuavaRix.ClothBagItem>();
                }
                targetClothBag.ItemList.Add(targetItem);
            }
            else
            {
                // A count of zero or below removes an existing item, so the bag only keeps items
                // with positive counts.
                if (0 >= change.NewItemCount)
                {
                    targetClothBag.ItemList.Remove(targetItem);
                }
                else
                {
                    targetItem.ItemCount = change.NewItemCount;
                }
            }
        }

        MainHUDWidget.SetDirtyNewIcon();
    }

    /// <summary>
    /// Keeps the furniture storage in line with one server change, keyed by FurnitureRef. An entry
    /// is removed when both its used and unused counts are zero, created from the Furniture
    /// blueprint when it is missing, and otherwise overwritten with the new counts.
    /// </summary>
    public static void ChangeFurnitureCount(MyAvatarData avatarData, QuavaRix.FurnitureItemChangeCount change)
    {
        StorageFurnitureData furnitureStorage = avatarData.FurnitureStorage;
        // An entry with both counts at zero is removed here and never created by the branch below.
        if(0 == change.NewUsedCount && 0 == change.NewUnusedCount)
        {
            furnitureStorage.Items.Remove(change.FurnitureRef);
        }
        else if(false == furnitureStorage.Items.ContainsKey(change.FurnitureRef))
        {
            QuavaRix.Blueprint.Furniture refData = BlueprintStorage.Instance.Tables.Furniture[change.FurnitureRef];
            StorageFurnitureItemData newFurniture = new StorageFurnitureItemData()
            {
                RefID = change.FurnitureRef,
                FurnitureRef = refData,
                UnusedCount = change.NewUnusedCount,
                UsedCount = change.NewUsedCount
            };
            furnitureStorage.Items.Add(change.FurnitureRef, newFurniture);
        }
        else
        {
            // GetItem is only reached after ContainsKey has succeeded. The null check is there for
            // a null value stored under that key.
            StorageFurnitureItemData existed = furnitureStorage.GetItem(change.FurnitureRef);
            if (null != existed)
            {
                existed.UnusedCount = change.NewUnusedCount;
                existed.UsedCount = change.NewUsedCount;
            }
        }
    }

    /// <summary>
    /// 变换种子库的数量
    /// </summary>
    public static void ChangeSiloCount(MyAvatarData avatarData, QuavaRix.SiloItemChangeCount change)
    {
        // Writes one silo change into SeedStorage: a count of 0 removes the entry, a missing entry
        // is created from the Stuff blueprint, and an existing entry has its count replaced.
        // TotalCount is then set to the server's NewTypeCount in every case, whichever branch ran.
        StorageStuffData stuffStorage = avatarData.SeedStorage;
        if (0 == change.NewItemCount)
        {
            stuffStorage.Items.Remove(change.SiloItemRef);
        }
        else if (false == stuffStorage.Items.ContainsKey(change.SiloItemRef))
        {
            QuavaRix.Blueprint.Stuff refData = BlueprintStorage.Instance.Tables.Stuff[change.SiloItemRef];
            StorageStuffItemData newStuff = new StorageStuffItemData()
            {
                StuffRef = refData,
                Count = change.NewItemCount
            };
            stuffStorage.Items.Add(change.SiloItemRef, newStuff);
        }
        else
        {
            StorageStuffItemData existed = stuffStorage.GetItem(change.SiloItemRef);
            if (null != existed)
            {
                existed.Count = change.NewItemCount;
            }
        }
        // The total comes from the server and is not recalculated from Items, so it stays correct
        // even when the entry was removed.
        stuffStorage.TotalCount = change.NewTypeCount;
    }

    /// <summary>
    /// 变换仓库的数量
    /// </summary>
    public static void ChangeBarnCount(MyAvatarData avatarData, QuavaRix.BarnItemChangeCount change)
    {
        // Mirrors ChangeSiloCount but works on StuffStorage and BarnItemRef. It removes an entry
        // at zero, creates a missing one, or updates an existing one, and always copies
        // NewTypeCount into TotalCount.
        StorageStuffData stuffStorage = avatarData.StuffStorage;
        if (0 == change.NewItemCount)
        {
            stuffStorage.Items.Remove(change.BarnItemRef);
        }
        else if(false == stuffStorage.Items.ContainsKey(change.BarnItemRef))
        {
            // New barn entries are resolved through the Stuff blueprint table, the same table the
            // silo uses.
            QuavaRix.Blueprint.Stuff refData = BlueprintStorage.Instance.Tables.Stuff[change.BarnItemRef];
            StorageStuffItemData newStuff = new StorageStuffItemData()
            {
                StuffRef = refData,
                Count = change.NewItemCount
            };
            stuffStorage.Items.Add(change.BarnItemRef, newStuff);
        }
        else
        {
            StorageStuffItemData existed = stuffStorage.GetItem(change.BarnItemRef);
            if (null != existed)
            {
                existed.Count = change.NewItemCount;
            }
        }
        stuffStorage.TotalCount = change.NewTypeCount;
    }

    /// <summary>
    /// 变换神殊数量
    /// </summary>
    public static void ChangeArtifactCount(MyAvatarData avatarData, QuavaRix.ArtifactItemChangeCount change)
    {
        // Replaces or adds an artifact's count in ArtifactItemList, creating the list first if it
        // is null. A NewItemCount of 0 leaves the entry in place with a count of 0 instead of
        // removing it.
        QuavaRix.ArtifactInfo artifactInfo = avatarData.ArtifactInfo;
        if(null == artifactInfo.ArtifactItemList)
        {
            artifactInfo.ArtifactItemList = new List<QuavaRix.ArtifactItem>();
        }
        // Matching is done by ArtifactRef, so each ref has at most one entry as long as all
        // additions go through this method.
        QuavaRix.ArtifactItem existed = artifactInfo.ArtifactItemList.Find(obj => obj.ArtifactRef == change.ArtifactRef);
        if (null != existed)
        {
            existed.ItemCount = change.NewItemCount;
        }
        else
        {
            artifactInfo.ArtifactItemList.Add(new QuavaRix.ArtifactItem() { ArtifactRef = change.ArtifactRef, ItemCount = change.NewItemCount });
        }
    }

    public static void ChangeSpecialtyCount(MyAvatarData avatarData, QuavaRix.SpecialtyItemChangeCount change)
    {
        // Specialty counts follow the artifact rules. The list is created lazily, the entry is
        // matched by SpecialtyRef, and a zero count stays in the list.
        if (null == avatarData.SpecialtyItemList)
        {
            avatarData.SpecialtyItemList = new List<QuavaRix.SpecialtyItem>();
        }
        QuavaRix.SpecialtyItem existed = avatarData.SpecialtyItemList.Find(obj => obj.SpecialtyRef == change.SpecialtyRef);
        if (null != existed)
        {
            existed.ItemCount = change.NewItemCount;
        }
        else
        {
            avatarData.SpecialtyItemList.Add(new QuavaRix.SpecialtyItem() { SpecialtyRef = change.SpecialtyRef, ItemCount = change.NewItemCount });
        }
    }

    /// <summary>
    /// 变换陈年标签纸数量
    /// </summary>
    public static void ChangeTicketCount(MyAvatarData avatarData, QuavaRix.TicketItemChangeCount change)
    {
        // Sets a ticket's count and removes it from Ticket.Items at zero. When a RandomBox ticket
        // is added or still has a count left, the local timestamp for new random tickets is set to
        // server Now. Both HUD flags are marked dirty on every path.
        TicketItemData existed = avatarData.Ticket.GetItem(change.TicketRef);
        if(null != existed)
        {
            existed.Count = change.NewCount;
            // Removing at zero happens before the RandomBox check, so using up the last random
            // ticket does not update the timestamp.
            if(0 == existed.Count)
            {
                avatarData.Ticket.Items.Remove(change.TicketRef);
            }
            else if(QuavaRix.Blueprint.TicketType.RandomBox == existed.TicketRef.Type)
            {
                ManagerBase<DataManager>.Instance.GetLocal().SetData(PlayerLocalData.Key.Timestamp_NewRandomTicket, ManagerBase<NetworkManager>.Instance.Now);
            }
        }
        else
        {
            // A ticket that is not yet held is added with NewCount as given, and its blueprint is
            // looked up in the Ticket table.
            TicketItemData newTicket = new TicketItemData();
            newTicket.RefID = change.TicketRef;
            newTicket.Count = change.NewCount;
            newTicket.TicketRef = BlueprintStorage.Instance.Tables.Ticket[change.TicketRef];
            avatarData.Ticket.Items.Add(newTicket.RefID, newTicket);

            if (newTicket.TicketRef.Type == QuavaRix.Blueprint.TicketType.RandomBox)
            {
                ManagerBase<DataManager>.Instance.GetLocal().SetData(PlayerLocalData.Key.Timestamp_NewRandomTicket, ManagerBase<NetworkManager>.Instance.Now);
            }
        }
        // The sub-menu and new-icon flags are raised for removals as well, so the HUD redraws
        // after any ticket change.
        MainHUDWidget.SetDirtySubMenu();
        MainHUDWidget.SetDirtyNewIcon();
    }

    /// <summary>
    /// 根據種類類型取得對應的倉庫
    /// </summary>
    public static StorageStuffData GetStorage(QuavaRix.Blueprint.StuffType type)
    {
        // Silo type selects SeedStorage and every other StuffType selects StuffStorage, both from
        // the avatar returned by DataManager.
        return (QuavaRix.Blueprint.StuffType.Silo == type) ? ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage : ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
    }

    /// <summary>
    /// Fills townBag with a fixed NPC town read from a Thrift compact-encoded preset. It sets a
    /// placeholder resident and then converts each keyed object collection into the matching town
    /// structure. Keys without a case, including Livestock, are ignored in the loop. Livestock is
    /// picked up in advance and attached to ranches.
    /// </summary>
    public static void GetNpcTown(QuavaRix.TownBag townBag)
    {
        TextAsset townDataRes = ResourceHelper.Load(E_BUNDLE_TYPE.GameData, -1, "Presets/NpcTownData.bytes", typeof(TextAsset)) as TextAsset;
        ThriftSerializer serializer = new ThriftSerializer(ThriftProtocols.Compact);
        // Deserialize reads the whole preset. The Thrift protocol used here has to match the one
        // the preset bytes were written with.
        CData.NpcTownData townData = serializer.Deserialize<CData.NpcTownData>(new MemoryStream(townDataRes.bytes));

        // The resident's nickname is taken from the Npc blueprint entry with ID 2007.
        QuavaRix.Blueprint.Npc npcRef = BlueprintStorage.Instance.Tables.Npc[2007];

        //virtual resident
        townBag.Resident.AvatarId = -1;
        townBag.Resident.LevelPoint = 60;
        townBag.Resident.Nickname = npcRef.Name;
        
        townBag.Relation = QuavaRix.TownRelation.NpcTown;
        // Livestock is found before the loop so that ranches can collect their animals no matter
        // where the Livestock collection appears in the list.
        CData.TownObjectCollection livestockCollection = townData.ObjectCollections.Find((obj) =>
        {
            return "Livestock" == obj.Key;
        });

        foreach (CData.TownObjectCollection objectCollection in townData.ObjectCollections)
        {
            switch (objectCollection.Key)
            {
                // Each factory gets one held product whose ItemRef is the object's SubData.
                // FinishAt is DateTime.MaxValue, so the product never counts as finished.
                case "Factory":
                    {
                        townBag.FactoryList = new List<QuavaRix.Factory>();
                        foreach (CData.TownObjectData objectData in objectCollection.Objects)
                        {
                            QuavaRix.Factory newItem = new QuavaRix.Factory()
                            {
                                FactoryNo = (int)objectData.Id,
                                FactoryRef = objectData.Ref,
                                Pos = new QuavaRix.GrPos() { X = objectData.Pos.X, Y = objectData.Pos.Y },
                                Direction = (QuavaRix.Blueprint.Direction)Enum.Parse(typeof(QuavaRix.Blueprint.Direction), objectData.Direction.ToString()),
                                State = QuavaRix.FactoryState.Normal,
                                ProductList = new List<QuavaRix.FactoryProduct>()
                                {
                                    new QuavaRix.FactoryProduct() { ProductNo = 0, ItemRef = (int)objectData.SubData, FinishAt = System.DateTime.MaxValue, State = QuavaRix.FactoryProductState.Hold}
                                },
                            };

                            townBag.FactoryList.Add(newItem);
                        }
                    }
                    break;
                // Decorations whose ref is not in the Artifact table are skipped silently, and no
                // warning is logged.
                case "FieldDeco":
                    {
                        townBag.FieldDecoList = new List<QuavaRix.FieldDeco>();

                        foreach (CData.TownObjectData objectData in objectCollection.Objects)
                        {
                            QuavaRix.Blueprint.Artifact itemRef = BlueprintStorage.Instance.Tables.Artifact[objectData.Ref];
                            if (null == itemRef)
                            {
                                continue;
                            }

                            QuavaRix.FieldDeco newItem = new QuavaRix.FieldDeco()
                            {
                                FieldDecoNo = (int)objectData.Id,
                                ArtifactRef = objectData.Ref,
                                Pos = new QuavaRix.GrPos() { X = objectData.Pos.X, Y = objectData.Pos.Y },
                                Direction = (QuavaRix.Blueprint.Direction)Enum.Parse(typeof(QuavaRix.Blueprint.Direction), objectData.Direction.ToString())
                            };

                            townBag.FieldDecoList.Add(newItem);
                        }
                    }
                    break;
                case "Facility":
                    {
                        townBag.FacilityList = new List<QuavaRix.Facility>();
                        foreach (CData.TownObjectData objectData in objectCollection.Objects)
                        {
                            QuavaRix.Blueprint.Facility itemRef = BlueprintStorage.Instance.Tables.Facility[objectData.Ref];
                            if (null == itemRef)
                            {
                                continue;
                            }

                            QuavaRix.Facility newItem = new QuavaRix.Facility()
                            {
                                FacilityNo = (int)objectData.Id,
                                FacilityRef = objectData.Ref,
                                Pos = new QuavaRix.GrPos() { X = objectData.Pos.X, Y = objectData.Pos.Y },
                                Direction = (QuavaRix.Blueprint.Direction)Enum.Parse(typeof(QuavaRix.Blueprint.Direction), objectData.Direction.ToString()),
                                BuildAt = ManagerBase<NetworkManager>.Instance.Now.AddMinutes(-1),
                                State = QuavaRix.FacilityState.Normal
                            };

                            townBag.FacilityList.Add(newItem);
                        }
                    }
                    break;
                // Trees start Growing with FruitAt one day ago, measured on the device clock, not
                // on NetworkManager's Now.
                case "Tree":
                    {
                        townBag.TreeList = new List<QuavaRix.Tree>();
                        foreach (CData.TownObjectData objectData in objectCollection.Objects)
                        {
                            QuavaRix.Tree newItem = new QuavaRix.Tree()
                            {
                                TreeNo = (int)objectData.Id,
                                TreeRef = objectData.Ref,
                                Pos = new QuavaRix.GrPos() { X = objectData.Pos.X, Y = objectData.Pos.Y },
                                State = QuavaRix.TreeState.Growing,
                                FruitAt = System.DateTime.Now.AddDays(-1)
                            };

                            townBag.TreeList.Add(newItem);
                        }
                    }
                    break;
                case "Shop":
                    {
                        townBag.ShopList = new List<QuavaRix.Shop>();
                        foreach (CData.TownObjectData objectData in objectCollection.Objects)
                        {
                            // Shops whose ref is not in the Shop table are skipped silently.
                            QuavaRix.Blueprint.Shop itemRef = BlueprintStorage.Instance.Tables.Shop[objectData.Ref];
                            if (null == itemRef)
                            {
                                continue;
                            }

                            QuavaRix.Shop newItem = new QuavaRix.Shop()
                            {
                                ShopNo = (int)objectData.Id,
                                ShopRef = objectData.Ref,
                                Pos = new QuavaRix.GrPos() { X = objectData.Pos.X, Y = objectData.Pos.Y },
                                Direction = (QuavaRix.Blueprint.Direction)Enum.Parse(typeof(QuavaRix.Blueprint.Direction), objectData.Direction.ToString()),
                            };

                            townBag.ShopList.Add(newItem);
                        }
                    }
                    break;
                // Only the first object in the collection is used, and Objects must contain at
                // least one entry. An unknown ref logs a warning and leaves townBag.BeautyShop
                // unchanged.
                case "BeautyShop":
                    {
                        CData.TownObjectData objectData = objectCollection.Objects[0];
                        QuavaRix.Blueprint.BeautyShop itemRef = BlueprintStorage.Instance.Tables.BeautyShop[objectData.Ref];
                        if (null == itemRef)
                        {
                            DCon.LogWarning("ShopRef is invalid. ShopRef:" + objectData.Ref);
                            // This break exits the switch case, so the loop continues with the
                            // next collection.
                            break;
                        }
                        townBag.BeautyShop = new QuavaRix.BeautyShop()
                        {
                            BeautyShopRef = objectData.Ref,
                            Pos = new QuavaRix.GrPos() { X = objectData.Pos.X, Y = objectData.Pos.Y },
                            Direction = (QuavaRix.Blueprint.Direction)Enum.Parse(typeof(QuavaRix.Blueprint.Direction), objectData.Direction.ToString()),
                            State = QuavaRix.BeautyShopState.Normal,
                        };
                    }
                    break;
                // Only the first object is used, and there is no blueprint check, so any ref is
                // accepted.
                case "Aquarium":
                    {
                        CData.TownObjectData objectData = objectCollection.Objects[0];
                        townBag.Aquarium = new QuavaRix.Aquarium()
                        {
                            AquariumRef = objectData.Ref,
                            Pos = new QuavaRix.GrPos() { X = objectData.Pos.X, Y = objectData.Pos.Y },
                            Direction = (QuavaRix.Blueprint.Direction)Enum.Parse(typeof(QuavaRix.Blueprint.Direction), objectData.Direction.ToString()),
                            State = QuavaRix.AquariumState.Normal,
                        };
                    }
                    break;
                case "House":
                    {
                        // House is created here. The HouseDeco, Linoleum, WallPaper and Partition
                        // cases below use townBag.House, so House must already be set when they
                        // run.
                        CData.TownObjectData objectData = objectCollection.Objects[0];
                        townBag.House = new QuavaRix.House()
                        {
                            HouseRef = objectData.Ref,
                            Pos = new QuavaRix.GrPos() { X = objectData.Pos.X, Y = objectData.Pos.Y },
                            Direction = (QuavaRix.Blueprint.Direction)Enum.Parse(typeof(QuavaRix.Blueprint.Direction), objectData.Direction.ToString())
                        };
                    }
                    break;
                case "HouseDeco":
                    {
                        // Unlike the top-level lists, the house sub-lists are created only when
                        // null and then appended to. This keeps whatever was already there.
                        if (null == townBag.House.DecoItemList)
                        {
                            townBag.House.DecoItemList = new List<QuavaRix.DecoItem>();
                        }
                        foreach (CData.TownObjectData objectData in objectCollection.Objects)
                        {
                            QuavaRix.DecoItem item = new QuavaRix.DecoItem()
                            {
                                ItemNo = (int)objectData.Id,
                                ItemRef = objectData.Ref,
                                Pos = new QuavaRix.GrPos3() { X = objectData.Pos.X, Y = objectData.Pos.Y, Z = (short)objectData.SubData },
                                Direction = (QuavaRix.Blueprint.Direction)Enum.Parse(typeof(QuavaRix.Blueprint.Direction), objectData.Direction.ToString())
                            };

                            townBag.House.DecoItemList.Add(item);
                        }
                    }
                    break;
                case "Linoleum":
                    {
                        if (null == townBag.House.LinoleumList)
                        {
                            townBag.House.LinoleumList = new List<QuavaRix.Linoleum>();
                        }
                        foreach (CData.TownObjectData objectData in objectCollection.Objects)
                        {
                            // The object ID becomes the slot number, cast to short. The ref is
                            // stored as a FurnitureRef.
                            QuavaRix.Linoleum item = new QuavaRix.Linoleum()
                            {
                                SlotNo = (short)objectData.Id,
                                FurnitureRef = objectData.Ref,
                            };

                            townBag.House.LinoleumList.Add(item);
                        }
                    }
                    break;
                case "WallPaper":
                    {
                        if (null == townBag.House.WallPaperList)
                        {
                            townBag.House.WallPaperList = new List<QuavaRix.WallPaper>();
                        }
                        foreach (CData.TownObjectData objectData in objectCollection.Objects)
                        {
                            QuavaRix.WallPaper item = new QuavaRix.WallPaper()
                            {
                                SlotNo = (short)objectData.Id,
                                FurnitureRef = objectData.Ref,
                            };

                            townBag.House.WallPaperList.Add(item);
                        }
                    }
                    break;
                case "Partition":
                    {
                        if (null == townBag.House.PartitionList)
                        {
                            townBag.House.PartitionList = new List<QuavaRix.Partition>();
                        }
                        foreach (CData.TownObjectData objectData in objectCollection.Objects)
                        {
                            QuavaRix.Partition item = new QuavaRix.Partition()
                            {
                                SlotNo = (short)objectData.Id,
                                FurnitureRef = objectData.Ref,
                            };

                            townBag.House.PartitionList.Add(item);
                        }
                    }
                    break;
                // Farms take their crop from SubData. GrowAt is one day ago on the device clock.
                case "Farm":
                    {
                        townBag.FarmList = new List<QuavaRix.Farm>();
                        foreach (CData.TownObjectData objectData in objectCollection.Objects)
                        {
                            QuavaRix.Farm farmData = new QuavaRix.Farm()
                            {
                                FarmNo = (int)objectData.Id,
                                FarmRef = objectData.Ref,
                                Pos = new QuavaRix.GrPos() { X = objectData.Pos.X, Y = objectData.Pos.Y },
                                CropRef = (int)objectData.SubData,
                                GrowAt = System.DateTime.Now.AddDays(-1)
                            };

                            townBag.FarmList.Add(farmData);
                        }
                    }
                    break;
                case "Site":
                    {
                        // Sites only store their refs. Position and direction in the preset are
                        // not read.
                        townBag.SiteList = new List<int>();

                        foreach (CData.TownObjectData objectData in objectCollection.Objects)
                        {
                            townBag.SiteList.Add(objectData.Ref);
                        }
                    }
                    break;
                case "Ranch":
                    {
                        townBag.RanchList = new List<QuavaRix.Ranch>();

                        foreach (CData.TownObjectData objectData in objectCollection.Objects)
                        {
                            // livestockList stays null when the preset has no Livestock
                            // collection. It is an empty list when the collection exists but has
                            // no matches for this ranch.
                            List<QuavaRix.Livestock> livestockList = null;
                            if (null != livestockCollection)
                            {
                                livestockList = new List<QuavaRix.Livestock>();
                                if (null != livestockCollection.Objects)
                                {
                                    foreach (CData.TownObjectData livestock in livestockCollection.Objects)
                                    {
                                        // A livestock object belongs to the ranch whose ID equals
                                        // the livestock's SubData. ProduceAt is set to MaxValue,
                                        // so the animals never produce.
                                        if (livestock.SubData == objectData.Id)
                                        {
                                            livestockList.Add(new QuavaRix.Livestock()
                                            {
                                                LivestockNo = (short)livestock.Id,
                                                LivestockRef = livestock.Ref,
                                                RanchNo = (int)objectData.Id,
                                                ProduceAt = System.DateTime.MaxValue
                                            });
                                        }
                                    }
                                }
                            }

                            QuavaRix.Ranch ranchData = new QuavaRix.Ranch()
                            {
                                RanchNo = (int)objectData.Id,
                                RanchRef = objectData.Ref,
                                Pos = new QuavaRix.GrPos() { X = objectData.Pos.X, Y = objectData.Pos.Y },
                                Direction = (QuavaRix.Blueprint.Direction)Enum.Parse(typeof(QuavaRix.Blueprint.Direction), objectData.Direction.ToString()),
                                State = QuavaRix.RanchState.Normal,
                                LivestockList = livestockList
                            };

                            townBag.RanchList.Add(ranchData);
                        }
                    }
                    break;
                case "SlotBuilding":
                    {
                        townBag.SlotBuildingList = new List<QuavaRix.SlotBuilding>();
                        foreach (CData.TownObjectData objectData in objectCollection.Objects)
                        {
                            // Slot buildings with an unknown ref log a warning and are left out.
                            // The rest of the collection is still processed.
                            QuavaRix.Blueprint.SlotBuilding itemRef = BlueprintStorage.Instance.Tables.SlotBuilding[objectData.Ref];
                            if (null == itemRef)
                            {
                                DCon.LogWarning("SlotBuilding is invalid. SlotBuildingRef:" + objectData.Ref);
                                continue;
                            }

                            QuavaRix.SlotBuilding newItem = new QuavaRix.SlotBuilding()
                            {
                                SlotBuildingNo = (int)objectData.Id,
                                SlotBuildingRef = objectData.Ref,
                                Pos = new QuavaRix.GrPos() { X = objectData.Pos.X, Y = objectData.Pos.Y },
                                Direction = (QuavaRix.Blueprint.Direction)Enum.Parse(typeof(QuavaRix.Blueprint.Direction), objectData.Direction.ToString()),
                                State = QuavaRix.SlotBuildingState.Normal
                            };
                            townBag.SlotBuildingList.Add(newItem);
                        }
                    }
                    break;
                case "WareHouse":
                    {
                        townBag.WareHouseList = new List<QuavaRix.WareHouse>();
                        foreach (CData.TownObjectData objectData in objectCollection.Objects)
                        {
                            QuavaRix.WareHouse newItem = new QuavaRix.WareHouse()
                            {
                                WareHouseNo = (int)objectData.Id,
                                WareHouseRef = objectData.Ref,
                                Pos = new QuavaRix.GrPos() { X = objectData.Pos.X, Y = objectData.Pos.Y },
                                Direction = (QuavaRix.Blueprint.Direction)Enum.Parse(typeof(QuavaRix.Blueprint.Direction), objectData.Direction.ToString()),
                            };

                            townBag.WareHouseList.Add(newItem);
                        }
                    }
                    break;
                case "SpecialtyMaker":
                    {
                        townBag.SpecialtyMakerList = new List<QuavaRix.SpecialtyMaker>();
                        foreach (CData.TownObjectData objectData in objectCollection.Objects)
                        {
                            // Specialty makers are checked against the Specialty table, not a
                            // maker table, and unknown refs are logged and skipped.
                            QuavaRix.Blueprint.Specialty itemRef = BlueprintStorage.Instance.Tables.Specialty[objectData.Ref];
                            if (null == itemRef)
                            {
                                DCon.LogWarning("Specialty is invalid. SpecialtyRef:" + objectData.Ref);
                                continue;
                            }

                            QuavaRix.SpecialtyMaker newItem = new QuavaRix.SpecialtyMaker()
                            {
                                SpecialtyMakerNo = (int)objectData.Id,
                                SpecialtyRef = objectData.Ref,
                                Pos = new QuavaRix.GrPos() { X = objectData.Pos.X, Y = objectData.Pos.Y },
                                Direction = (QuavaRix.Blueprint.Direction)Enum.Parse(typeof(QuavaRix.Blueprint.Direction), objectData.Direction.ToString()),
                            };

                            townBag.SpecialtyMakerList.Add(newItem);
                        }
                    }
                    break;
            }
        }
    }
    
    /// <summary>
    /// 從Grade + 1找直屬更上一級的房子
    /// </summary>
    public static QuavaRix.Blueprint.House GetNextGradeHouse(int grade)
    {
        // Returns the first House record, in the order Records is enumerated, whose Grade is
        // exactly one above the given grade. It returns null when no such grade exists.
        QuavaRix.Blueprint.House result = null;

        foreach (var records in BlueprintStorage.Instance.Tables.House.Records)
        {
            if (records.Value.Grade == grade + 1)
            {
                result = records.Value;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// 從Grade + 1找直屬更上一級的店舖
    /// </summary>
    public static QuavaRix.Blueprint.Shop GetNextGradeShop(QuavaRix.Blueprint.ShopType type, int grade)
    {
        // Returns the first Shop record with the same ShopType and exactly the next grade, or
        // null. Shops of other types are ignored even when their grade matches.
        QuavaRix.Blueprint.Shop result = null;

        foreach (var records in BlueprintStorage.Instance.Tables.Shop.Records)
        {
            if (type == records.Value.ShopType && records.Value.Grade == grade + 1)
            {
                result = records.Value;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// 讀取檔案並取得名稱過濾表
    /// </summary>
    public static List<string> LoadNameFilter()
    {
        // Loads the name filter preset and decodes it as a Thrift compact WordFilter. If decoding
        // gives null, this returns null, which CanUseName and ApplyFilter both treat as no
        // filtering.
        TextAsset nameFilterRes = ResourceHelper.Load(E_BUNDLE_TYPE.GameData, -1, "Presets/NameFilter.bytes", typeof(TextAsset)) as TextAsset;
        ThriftSerializer serializer = new ThriftSerializer(ThriftProtocols.Compact);
        CData.WordFilter wordFilter = serializer.Deserialize<CData.WordFilter>(new MemoryStream(nameFilterRes.bytes));

        return null == wordFilter ? null : wordFilter.Words;
    }

    /// <summary>
    /// 讀取檔案並取得chat的過濾表
    /// </summary>
    public static List<string> LoadChatFilter()
    {
        // Decodes the chat preset the same way, but returns an empty list where the name loader
        // returns null. Callers can therefore iterate the result without a null check.
        TextAsset nameFilterRes = ResourceHelper.Load(E_BUNDLE_TYPE.GameData, -1, "Presets/ChatFilter.bytes", typeof(TextAsset)) as TextAsset;
        ThriftSerializer serializer = new ThriftSerializer(ThriftProtocols.Compact);
        CData.WordFilter wordFilter = serializer.Deserialize<CData.WordFilter>(new MemoryStream(nameFilterRes.bytes));

        return null == wordFilter ? new List<string>() : wordFilter.Words;
    }

    /// <summary>
    /// 檢查是否有禁字存在
    /// </summary>
    public static bool CanUseName(string name, List<string> nameFilter)
    {
        // Rejects the name when any non-empty filter entry is a substring of it. string.Contains
        // is ordinal and case-sensitive, so "Bad" does not match the entry "bad".
        if(null != nameFilter)
        {
            foreach(string item in nameFilter)
            {
                // Empty entries are skipped because every string contains the empty string, and
                // one empty entry would otherwise reject every name.
                if(string.IsNullOrEmpty(item))
                {
                    continue;
                }

                if(name.Contains(item))
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// str中所有出現nameFilter中的字串都會被置成*
    /// </summary>
    public static string ApplyFilter(this string str, List<string> nameFilter)
    {
        // Null and empty input both give string.Empty, so the result is never null.
        if(string.IsNullOrEmpty(str))
        {
            return string.Empty;
        }

        string result = str.Trim();

        if(null != nameFilter)
        {
            foreach (string item in nameFilter)
            {
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }

                // The match test runs on the original str, but the replacement is done on the
                // trimmed result. Each match, whatever its length, becomes a single "*", so " a
                // bad bad " gives "a * *".
                if (str.Contains(item))
                {
                    result = result.Replace(item, "*");
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Adds the stored reward to the reward earned since fishRewardStartAt and caps the sum at
    /// coinLimit. Elapsed minutes are truncated before the multiplication and the product is
    /// truncated again. With remain 10, 7.9 minutes and rate 2.5: 7 × 2.5 = 17.5 becomes 17, the
    /// sum 27 is capped at a limit of 20, giving 20.
    /// </summary>
    public static int CalcAquariumReward(int remainFishReward, System.DateTime fishRewardStartAt, float fishRewardPerTime, int coinLimit)
    {
        int result = remainFishReward + (int)(((int)(ManagerBase<NetworkManager>.Instance.Now - fishRewardStartAt).TotalMinutes) * fishRewardPerTime);
        result = Mathf.Min(result, coinLimit);

        return result;
    }

    public static System.DateTime CalcAquariumMaxRewardTime(int remainFishReward, System.DateTime fishRewardStartAt, float fishRewardPerTime, int coinLimit)
    {
        // Adds ceil((coinLimit − remainFishReward) / rate) minutes to server Now. The int
        // difference is divided by a float, so the division is not integer division. With limit
        // 100, remain 10 and rate 4, 22.5 becomes 23 minutes. The time is counted from now, not
        // from fishRewardStartAt.
        System.DateTime result = ManagerBase<NetworkManager>.Instance.Now.AddMinutes(Mathf.CeilToInt((coinLimit - remainFishReward) / fishRewardPerTime));

        return result;
    }

    public static int calcCurrentLiveStockPrice(QuavaRix.Blueprint.Livestock targetRef)
    {
        // Chooses a price tier from how many of this livestock the player owns, compared with the
        // capacity of the ranch for its type. With a capacity of 10: counts 0 to 9 give Price1, 10
        // to 19 give Price2, and 20 or more give Price3.
        int count = ManagerBase<DataManager>.Instance.GetLiveStockCount(targetRef.ID);
        RanchData ranchData = new RanchData();
        // GetRanchByType fills ranchData through ref. When it returns 0, the price falls back to
        // Price1 and RanchRef is never read.
        int result = ManagerBase<DataManager>.Instance.GetRanchByType(targetRef.Type, ref ranchData);

        if (count == 0 || result == 0)
        {
            return targetRef.Price1;
        }
        else
        {
            if (count < ranchData.RanchRef.MaxLivestockQty)
            {
                return targetRef.Price1;
            }
            else
            {
                // Reaching twice the capacity moves the price to the third tier. The range in
                // between is priced at Price2.
                if (count >= ranchData.RanchRef.MaxLivestockQty * 2)
                {
                    return targetRef.Price3;
                }
                else
                {
                    return targetRef.Price2;
                }
            }
        }
    }
    
    /// <summary>
    /// A 32-character digit alphabet; each character's index in it is that digit's value. The
    /// encoder and decoder below both depend on this shared order.
    /// </summary>
    private const string base32 = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";
    /// <summary>
    /// The radix for both conversions. It must equal the length of base32, or encoded digits would
    /// not round-trip.
    /// </summary>
    private const int division = 32;

    /// <summary>
    /// 数值转base32
    /// </summary>
    public static string ChageValueToBase32(long value)
    {
        // Capacity 13 is enough for any positive long, because 32^12 = 2^60 is below 2^63.
        StringBuilder stringBuilder = new StringBuilder(13);
        // The loop is do-while, so a value of 0 still produces one digit: base32[0]. Only
        // non-negative values give remainders from 0 to 31 that can index the alphabet.
        do
        {
            // Digits are inserted at the front, so the most significant digit comes first. For 33:
            // the remainder 1 gives base32[1], then the quotient 1 gives base32[1] again, and the
            // two are written in that order.
            stringBuilder.Insert(0, base32[(int)(byte)(value % division)]);
            value /= division;
        } while (value != 0);
        return stringBuilder.ToString();
    }

    /// <summary>
    /// base32转数值\n
    /// </summary>
    /// <returns>返回数值，错误返回-1</returns>
    public static long ChageBase32ToLong(string text)
    {
        // Reads the digits from left to right as sum × 32 + digit. An empty string returns 0, and
        // any character not in base32 returns -1. IndexOf is case-sensitive, so lower-case letters
        // count as invalid.
        long sum = 0;
        foreach (var c in text)
        {
            var n = (long)base32.IndexOf(c);
            if (n < 0)
            {
                return -1;
            }
            // The arithmetic runs in the default unchecked context, so more than 12 digits can go
            // past the range of long without an exception.
            sum = sum * division + n;
        }
        return sum;
    }
}
