/*
 * Popup listing ranking results, with one RankingResultSlot per entry in lastRankingResult that
 * has reward data. Each view update rebuilds the grid from scratch. When the server answers a
 * collect request, SetRankingResultState writes the new state into the matching entries and
 * rebuilds, so each slot's button and label reflect it.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;

public class RankingResultWidget : PopupBaseType1 
{
    public GameObject blackFrame;
    public GameObject resultSlot;
    public UIGrid uiGrid;

    /// <summary>
    /// Entries are changed in place by SetRankingResultState and read on every rebuild.
    /// </summary>
    public List<RankingResultRecord> lastRankingResult = new List<RankingResultRecord>();

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnUpdateView()
    {
        ResetLayout();
    }

    /// <summary>
    /// SetRankingResultState 서버에서 컨텐츠 보상 획득시 응답으로 내려온 상태를 갱신하는 함수.
    /// </summary>
    /// <param name="weekId">서버에 요청 보낸 컨텐츠 ID</param>
    /// <param name="category">컨텐츠 카테고리</param>
    /// <param name="state">상태</param>
    public void SetRankingResultState(long weekId, RankingCategory category, RankingRewardCollectState state)
    {
        // 완료 처리.
        for (int i = 0; i < lastRankingResult.Count; i++)
        {
            // Matches on both turn id and category. Every match is updated; with no match only the
            // rebuild happens.
            if (lastRankingResult[i].TurnId == weekId && lastRankingResult[i].Category == category)
            {
                lastRankingResult[i].RewardCollectState = state;
            }
        }
        ResetLayout();
    }

    private void ResetLayout()
    {
        // Children are copied to a list first because they are detached and destroyed in the loop
        // below.
        List<Transform> children = new List<Transform>();
        foreach (Transform child in uiGrid.transform)
        {
            children.Add(child);
        }
        for(int i = 0; i < children.Count; i++)
        {
            // Detaching takes the old cell out of the grid at once, since Destroy only takes
            // effect at the end of the frame; without this, Reposition below would still lay out
            // the old cells.
            children[i].parent = null;
            Destroy(children[i].gameObject);
            children[i] = null;
        }

        // The scroll view is expected on the grid's parent and is passed to each slot for drag
        // scrolling.
        UIScrollView scrollView = uiGrid.transform.parent.GetComponent<UIScrollView>();
        for(short i = 0; i < lastRankingResult.Count; ++i)
        {
            if (lastRankingResult[i].RankingReward == null)
            {
                // Results without reward data get no row.
                continue;
            }

            GameObject cell = NGUITools.AddChild(uiGrid.gameObject, resultSlot);
            // Named by index in lastRankingResult, so skipped entries leave gaps in the names.
            cell.name = i.ToString();
            cell.GetComponent<RankingResultSlot>().UpdateView(lastRankingResult[i], scrollView);
        }

        uiGrid.Reposition();
    }

    #region 이벤트.
    /// <summary>
    /// 닫기 버튼 클릭시
    /// </summary>
    public void OnClickClose()
    {
        Shrink();
    }

    /// <summary>
    /// Back navigation closes the popup the same way the close button does.
    /// </summary>
    private void OnNavigateBack()
    {
        OnClickClose();
    }
    #endregion
}
