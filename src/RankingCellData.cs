using QuavaRix;
using QuavaRix.Blueprint;

/// <summary>
/// Cell data for RankingSlot. Exactly one of FameRanking or Ranking is expected to be read, as
/// chosen by IsFameRanking.
/// </summary>
public class RankingCellData : IReuseCellData
{
    /// <summary>
    /// Index 몇번째 슬롯인가.
    /// </summary>
    public int Index { get; set; }
    /// <summary>
    /// FameRanking 업적 랭킹 데이터.
    /// </summary>
    public FameRankingRecord FameRanking;
    /// <summary>
    /// FameRankingData 업적 랭킹 공개 데이터.
    /// </summary>
    public FameRanking FameRankingData;
    /// <summary>
    /// Ranking 일반 랭킹 데이터.
    /// </summary>
    public RankingRecord Ranking;
    /// <summary>
    /// RankingCategory 컨텐츠별 랭킹인가.
    /// </summary>
    public RankingCategory RankingCategory;
    /// <summary>
    /// IsCliked 이 슬롯이 선택되었는가.
    /// </summary>
    public bool IsCliked;
    /// <summary>
    /// IsMyRankSlot 이 슬롯이 내 등급 슬롯인가.
    /// </summary>
    public bool IsMyRankSlot;
    /// <summary>
    /// IsFameRanking 이 슬롯이 업적 랭킹 슬롯인가.
    /// </summary>
    public bool IsFameRanking;

    /// <summary>
    /// RankingCellData 생성자.
    /// </summary>
    public RankingCellData(int index, FameRankingRecord fRanking, RankingRecord ranking, RankingCategory rankingCategory, bool isClicked, bool isMyRankSlot, FameRanking fRankingData)
    {
        this.Index = index;
        // Fame mode is decided only by whether fRanking is non-null; a non-null fRanking wins even
        // if ranking is also given.
        this.IsFameRanking = fRanking != null ? true : false;
        this.FameRanking = fRanking;
        this.Ranking = ranking;
        this.RankingCategory = rankingCategory;
        this.IsCliked = isClicked;
        this.IsMyRankSlot = isMyRankSlot;
        this.FameRankingData = fRankingData;
    }
}
