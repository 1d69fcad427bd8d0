/*
 * Lists every fame rank with its rewards in a scrollable grid. Start copies all Fame records once.
 * Each view update sorts them by descending ID, destroys the previous slot objects and adds one
 * slot per rank from the rewardSlot prefab. It then looks up that rank's payment bonus and lets
 * FameRewardSlot fill the slot. FameRewardCellData pairs a Fame with a settable Index.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using System.Collections.Generic;
using UnityEngine;

public class FameRewardCellData : IReuseCellData
{
    public Fame Fame;    
    public int Index { get; set; }

    public FameRewardCellData(int index, Fame fame)
    {
        Index = index;
        Fame = fame; 
    }
}

public class FameRewardInfoWidget : PopupBaseType1
{
    public UIGrid uiGrid;
    public GameObject rewardSlot;
    /// <summary>
    /// Filled once in Start and re-sorted on each view update.
    /// </summary>
    private List<Fame> fameList = new List<Fame>();
    private List<GameObject> rewardObjList = new List<GameObject>();

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.Find("Child"));

        foreach (var item in BlueprintStorage.Instance.Tables.Fame.Records)
        {
            fameList.Add(item.Value);
        }
    }

    protected override void OnUpdateView()
    {
        ResetLayout();
    }

    private void ResetLayout()
    {
        // obj2.ID - obj1.ID sorts descending: IDs 1, 3, 2 become 3, 2, 1.
        fameList.Sort((obj1, obj2) =>
        {
            return obj2.ID - obj1.ID;
        });

        // The grid's parent holds the scroll view, which is passed to each slot so that dragging a
        // slot scrolls the list.
        UIScrollView scrollView = uiGrid.transform.parent.GetComponent<UIScrollView>();
        
        for (int i = 0; i < rewardObjList.Count; i++)
        {
            if (rewardObjList[i] != null)
            {
                // Unparented before Destroy because Destroy takes effect only at the end of the
                // frame; otherwise the grid's Reposition below would still lay out the old slots.
                rewardObjList[i].transform.parent = null;
                Destroy(rewardObjList[i]);
            }
        }
        rewardObjList.Clear();

        if (fameList != null)
        {
            for (int i = 0; i < fameList.Count; i++)
            {
                FamePaymentBonus percent = null;
                // A new slot is added on every view update; slots from the previous update are removed above.
                GameObject rewardObj = NGUITools.AddChild(uiGrid.gameObject, rewardSlot);
                rewardObjList.Add(rewardObj);
                // Named by sorted position, with the highest ID at index 0.
                rewardObj.name = i.ToString();

                // Find percent Value
                foreach (var VARIABLE in BlueprintStorage.Instance.Tables.FamePaymentBonus.Records)
                {
                    // First bonus record for this rank's ID; null when none matches.
                    if (VARIABLE.Value.Fame == fameList[i].ID)
                    {
                        percent = VARIABLE.Value;
                        break;
                    }
                }

                rewardObj.GetComponent<FameRewardSlot>().UpdateView(fameList[i], scrollView, percent);
            }
        }


        uiGrid.Reposition();
    }

    public void OnClickFameInfo()
    {
        if (IsExpanded() == false)
        {
            return;
        }

        WidgetManager.Instance.ShowWidget("Fame Info Widget");
    }

    public void OnClickClose()
    {
        if (IsExpanded() == false)
        {
            return;
        }

        if (WidgetManager.Instance.IsWidgetActive("Ranking Widget") || WidgetManager.Instance.IsWidgetActive("SocialInfo Widget"))
        {
            Hide();
        }
        else
        {
            Hide();
            UIManager.Instance.ChangeToBasicState();
        }
    }

    private void OnNavigateBack()
    {
        OnClickClose();
    }

   
}
