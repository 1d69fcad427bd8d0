using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;

/// <summary>
/// Rankings fetched from the town server during this session, kept so that switching tabs does
/// not ask again: one ranking per category and period, one record per fame hall, and the fame
/// ranking.
/// </summary>
public class RankingListData
{
    public FameRanking fameRankingData;

    private Dictionary<KeyValuePair<RankingCategory, RankingPeriod>, Ranking> rankings = new Dictionary<KeyValuePair<RankingCategory, RankingPeriod>, Ranking>();
    private Dictionary<int, QuavaRix.FameHall> fameHalls = new Dictionary<int, QuavaRix.FameHall>();

    public void SetRankingData(RankingCategory category, RankingPeriod period, Ranking ranking)
    {
        rankings[new KeyValuePair<RankingCategory, RankingPeriod>(category, period)] = ranking;
    }

    public Ranking GetRankingData(RankingCategory category, RankingPeriod period)
    {
        Ranking ranking;
        rankings.TryGetValue(new KeyValuePair<RankingCategory, RankingPeriod>(category, period), out ranking);
        return ranking;
    }

    public bool IsCachedRankingData(RankingCategory category, RankingPeriod period)
    {
        return GetRankingData(category, period) != null;
    }

    /// <summary>
    /// Rewards of the cached ranking, or null when that ranking was not fetched.
    /// </summary>
    public List<RankingReward> GetRankingReward(RankingCategory category, RankingPeriod period)
    {
        Ranking ranking = GetRankingData(category, period);
        return ranking != null ? ranking.RankingRewardList : null;
    }

    public void SetFameHallData(int hallNo, QuavaRix.FameHall hall)
    {
        fameHalls[hallNo] = hall;
    }

    public QuavaRix.FameHall GetFameHallData(int hallNo)
    {
        QuavaRix.FameHall hall;
        fameHalls.TryGetValue(hallNo, out hall);
        return hall;
    }

    public bool IsCachedFameHallData(int hallNo)
    {
        return GetFameHallData(hallNo) != null;
    }

    public bool IsCachedFameRankingData()
    {
        return fameRankingData != null;
    }
}
