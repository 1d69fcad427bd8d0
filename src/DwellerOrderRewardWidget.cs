/*
 * Popup that lists every dweller-order reward, split into three reuse grids by reward group. Each
 * refresh clears all grids, walks the DwellerOrderReward table once and appends one
 * DwellerOrderRewardData per record to the grid for its group, numbering entries separately in
 * each grid. It then lays out every grid in one pass. Records whose group matches none of the
 * three constants are not shown.
 */
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;

public class DwellerOrderRewardWidget : PopupBaseType1
{
    public UIReuseGrid[] itemGrid;

    /// <summary>
    /// RewardGroup values. B, A and S records go to itemGrid[0], [1] and [2], so the inspector
    /// array needs at least three grids.
    /// </summary>
    const int GradeB = 1000;
    const int GradeA = 1001;
    const int GradeS = 1002;

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.Find("Child"));
    }
    protected override void OnUpdateView()
    {
        UpdateView();
    }

    private void UpdateView()
    {
        ClearAllItemGrid();

        transform.Find("Child/Title").GetComponent<UILabel>().text = StringUtil.GetUIString("Dweller_Order_Reward_Title");

        // Separate counters make each grid's Index start at 0. For example, records in groups B,
        // S, B get indices 0, 0, 1.
        int indexB = 0, indexA = 0, indexS = 0;

        foreach (KeyValuePair<int, DwellerOrderReward> keyValue in BlueprintStorage.Instance.Tables.DwellerOrderReward.Records)
        {
            if (keyValue.Value.RewardGroup == DwellerOrderRewardWidget.GradeB)
            {
                itemGrid[0].AddItem(new DwellerOrderRewardData(indexB, null, keyValue.Value.ID), false);
                indexB++;
            }
            else if (keyValue.Value.RewardGroup == DwellerOrderRewardWidget.GradeA)
            {
                itemGrid[1].AddItem(new DwellerOrderRewardData(indexA, null, keyValue.Value.ID), false);
                indexA++;
            }
            else if (keyValue.Value.RewardGroup == DwellerOrderRewardWidget.GradeS)
            {
                itemGrid[2].AddItem(new DwellerOrderRewardData(indexS, null, keyValue.Value.ID), false);
                indexS++;
            }
        }

        UpdateAllItemGrid();
    }

    private void ClearAllItemGrid()
    {
        for (int i = 0; i < itemGrid.Length; i++)
        {
            itemGrid[i].ResetPosition();
            itemGrid[i].ClearItem(false);
        }
    }

    private void UpdateAllItemGrid()
    {
        for (int i = 0; i < itemGrid.Length; i++)
        {
            // Items were added with false, so each grid is drawn only here, in a single UpdateAll
            // after the spring is disabled.
            itemGrid[i].transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
            itemGrid[i].UpdateAll();
        }
    }

    public void OnClickClose()
    {
        Hide();
    }

    void OnNavigateBack()
    {
        OnClickClose();
    }
}
