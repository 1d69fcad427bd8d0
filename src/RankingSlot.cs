/*
 * Reusable scroll-list cell for one ranking entry. Whether it reads the fame record or the regular
 * record depends on data.IsFameRanking, which is true when a fame record was supplied. UpdateData
 * takes the cell data and redraws crown, rank, level, name, score, background, selection and score
 * icon. A LevelPoint of 0 marks an empty slot: the name shows the unknown-user string, selection
 * is cleared and clicks are ignored. Valid clicks are passed to the parent RankingWidget.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class RankingSlot : UIReuseScrollViewCell 
{
    private const string Prefix = "Ranking_TapIc";

    private const string Visitor = "01Favor";
    private const string Raft = "02Raft";
    private const string Exp = "03Grown";
    private const string Follower = "04Favorp";
    private const string TownPoint = "05Happy";
    private const string Interior = "06Beauty";
    private const string Supply = "07Money";
    private const string PondFish = "08Fish";

    public RankingCellData data;

    public override void UpdateData (IReuseCellData cellData)
	{
		// The "as" cast gives null for any other cell data type, and UpdateView reads data without
		// a check, so cellData must be a RankingCellData.
		data = cellData as RankingCellData;
		UpdateView ();
	}

    /// <summary>
    /// UpdateView 각 항목 Slot UI를 갱신한다.
    /// </summary>
    public void UpdateView ()
	{
        var child = transform.Find("Child");

        // 빈 슬롯이냐.
        bool isInvalidSlot = (data.IsFameRanking) ? (data.FameRanking.LevelPoint == 0) : (data.Ranking.LevelPoint == 0);

        // 왕관
        if (data.IsFameRanking)
        {
            // Fame rows take crown and rank from the fame record; regular rows use the same layout
            // with the regular record.
            child.Find("Crown/1").gameObject.SetActive(data.FameRanking.Rank == 1);
            child.Find("Crown/2").gameObject.SetActive(data.FameRanking.Rank == 2);
            child.Find("Crown/3").gameObject.SetActive(data.FameRanking.Rank == 3);
            child.Find("Info/LabelRank").GetComponent<UILabel>().text = data.FameRanking.Rank.ToNumberString();
        }
        else
        {
            child.Find("Crown/1").gameObject.SetActive(data.Ranking.Rank == 1);
            child.Find("Crown/2").gameObject.SetActive(data.Ranking.Rank == 2);
            child.Find("Crown/3").gameObject.SetActive(data.Ranking.Rank == 3);
            child.Find("Info/LabelRank").GetComponent<UILabel>().text = data.Ranking.Rank.ToNumberString();
        }

        // 업적 등급.
        child.Find("Info/Level/Label").GetComponent<UILabel>().text = (data.IsFameRanking) ? data.FameRanking.LevelPoint.ToNumberString() : data.Ranking.LevelPoint.ToNumberString();
        // 유저 이름.
        child.Find("Info/Name").GetComponent<UILabel>().text = (isInvalidSlot) ? StringUtil.GetUIString("Alert_UnknownUser") : (data.IsFameRanking) ? data.FameRanking.Nickname : data.Ranking.Nickname;

        // 랭킹 점수.
        long pointValue = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarFame.FamePoint;
        // For fame rows, the local avatar's own row shows the current FamePoint from the local
        // avatar instead of the record's Score, and other avatars show Score. Regular rows ignore
        // pointValue.
        if (data.IsFameRanking && data.FameRanking.AvatarId != ManagerBase<DataManager>.Instance.GetMyAvatarID())
        {
            pointValue = data.FameRanking.Score;
        }
        child.Find("Info/Point").GetComponent<UILabel>().text = (data.IsFameRanking) ? pointValue.ToNumberString() : data.Ranking.Score.ToNumberString();

        // 하단 짝수 홀수 에셋으로 교체 될때의 처리
        Transform bg = null;
        // The own-rank row uses the Mine background and other rows use Other. The chosen
        // background also holds the Select and Normal children toggled below.
        if (data.IsMyRankSlot)
        {
            child.Find("BG/Mine").gameObject.SetActive(true);
            child.Find("BG/Other").gameObject.SetActive(false);
            bg = child.Find("BG/Mine");
        }
        else
        {
            child.Find("BG/Other").gameObject.SetActive(true);
            child.Find("BG/Mine").gameObject.SetActive(false);
            bg = child.Find("BG/Other");
        }

        // 선택됬는지.
        if (isInvalidSlot)
        {
            // Clearing the flag on the shared data keeps an empty slot unselected on later redraws
            // as well.
            data.IsCliked = false;
        }
        bg.FindChild("Select").gameObject.SetActive(data.IsCliked);
        bg.FindChild("Normal").gameObject.SetActive(!data.IsCliked);

        // 점수 아이콘 설정.
        string pointIconSpriteName = string.Empty;
        if (data.IsFameRanking)
        {
            // Fame rows show the FameIcon with a fixed suffix on the prefix and hide the
            // PointIcon.
            pointIconSpriteName = Prefix + "09Fame";
            child.Find("Info/PointIcon").gameObject.SetActive(false);
            child.Find("Info/FameIcon").gameObject.SetActive(true);
            child.Find("Info/FameIcon").GetComponent<UISprite>().spriteName = pointIconSpriteName;
        }
        else
        {
            pointIconSpriteName = Prefix;
            // Categories other than the three handled cases leave the sprite as the bare prefix.
            switch (data.RankingCategory)
            {
                case RankingCategory.TownVisitor:
                    pointIconSpriteName += Visitor;
                    break;
                case RankingCategory.RaftPoint:
                    pointIconSpriteName += RankingSlot.Raft;
                    break;
                case RankingCategory.PondFishing:
                    pointIconSpriteName += PondFish;
                    break;
                default:
                    break;
            }
            child.Find("Info/PointIcon").gameObject.SetActive(true);
            child.Find("Info/FameIcon").gameObject.SetActive(false);
            child.Find("Info/PointIcon").GetComponent<UISprite>().spriteName = pointIconSpriteName;
        }
    }

    /// <summary>
    /// OnClick 셀 클릭 이벤트.
    /// </summary>
    public void OnClick()
    {
        // Same empty-slot test as UpdateView; empty slots do not react to clicks.
        bool isInvalidSlot = (data.IsFameRanking) ? (data.FameRanking.LevelPoint == 0) : (data.Ranking.LevelPoint == 0);
        if (isInvalidSlot)
        {
            return;
        }

        // 클릭했을 때 상세 내용 Update.
        RankingWidget rankingWidget = GetComponentInParent<RankingWidget>();
        // The click is passed on only when a RankingWidget exists among this cell's parents.
        if(rankingWidget != null)
        {
            rankingWidget.OnClickSlot(this.gameObject);
        }
    }
}
