/*
 * Popup listing the reward tiers for one ranking category. It adds one RankingRewardSlot per entry
 * in currentRewards, passing myRank so the tier containing it is highlighted, then sets the
 * description for the category. Callers set category, currentRewards and myRank before the view
 * updates.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;

public class RankingRewardWidget : PopupBaseType1 
{
    public GameObject rewardSlot;

    /// <summary>
    /// category 어떤 컨텐츠 종류 보상을 보여줄 것인가.
    /// </summary>
    public RankingCategory category;
    /// <summary>
    /// currentRewards 보여줄 보상 데이터들.
    /// </summary>
    public List<RankingReward> currentRewards;
    /// <summary>
    /// myRank 내 등급.
    /// </summary>
    public int myRank;

    /// <summary>
    /// Grid that holds the reward rows; its parent holds the scroll view.
    /// </summary>
    public UIGrid uiGrid;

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
    /// ResetLayout 보상에 대한 내용을 넣는다.
    /// </summary>
    private void ResetLayout()
    {
        // Passed to each row so a drag on it scrolls the list.
        UIScrollView scrollView = uiGrid.transform.parent.GetComponent<UIScrollView>();
        // With a null list no rows are added, but the grid is still repositioned and the
        // description set.
        if(currentRewards != null)
        {
            for (short i = 0; i < currentRewards.Count; ++i)
            {
                // Adds rows without removing existing children of the grid.
                GameObject cell = NGUITools.AddChild(uiGrid.gameObject, rewardSlot);
                cell.name = i.ToString();
                cell.GetComponent<RankingRewardSlot>().UpdateView(currentRewards[i], scrollView, myRank);
            }
        }

        uiGrid.Reposition();

        SetRewardDesc();
    }

    /// <summary>
    /// SetRewardDesc 보상받기 설명.
    /// </summary>
    private void SetRewardDesc()
    {
        string getterDesc = string.Empty;

        string prefix = "Ranking_Reward_";
        // Categories other than the three handled cases leave the description empty.
        switch (category)
        {
            case RankingCategory.TownVisitor:
                getterDesc = StringUtil.GetUIString(prefix + "Visitor_Desc");
                break;
            case RankingCategory.RaftPoint:
                getterDesc = StringUtil.GetUIString(prefix + "Raft_Desc");
                break;
            case RankingCategory.PondFishing:
                getterDesc = StringUtil.GetUIString(prefix + "PondFish_Desc");
                break;
            default:
                break;
        }

        transform.Find("Child/Desc").GetComponent<UILabel>().text = getterDesc;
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
