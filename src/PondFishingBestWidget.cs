/*
 * Shows the local player's three best contest catches, their combined weight, a rank with a crown
 * for the top three, and a countdown to the contest close. OnUpdateView reads the record, sorts
 * its sizes largest first into oldFishSizeList, fills three slots, then SetRankView draws the
 * total and rank. CurrentRank tells a caller where a new size would land, and GetBestListTarget
 * returns that slot while marking targetIndex, so the slot's next redraw plays its FX; the FX
 * coroutine clears the mark when done. OnUpdateState refreshes the timer each tick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PondFishingBestWidget : PopupBaseType1
{
    /// <summary>
    /// Last remaining time drawn; it is compared in whole seconds, so the label is rewritten at
    /// most once per second.
    /// </summary>
    TimeSpan pondFishingRemainingTime = new TimeSpan();
    public Transform pondFishingTime = null;
    public List<Transform> sizeSlot = new List<Transform>();

    /// <summary>
    /// Sizes from the last OnUpdateView, largest first; CurrentRank ranks a new catch against this
    /// list.
    /// </summary>
    List<int> oldFishSizeList = new List<int>();
    /// <summary>
    /// Slot whose next UpdateSlot plays the FX; -1 means none. GetBestListTarget sets it and the
    /// end of the animation resets it.
    /// </summary>
    int targetIndex = -1;

    protected override void Start()
    {
        base.Start();

        oldFishSizeList.Clear();

        SetupViewTransform(this.transform.FindChild("Child"));
    }

    protected override void OnUpdateState()
    {
        UpdatePondFishingTime();
    }

    protected override void OnUpdateView()
    {
        PondFishingPlayerData myData = ManagerBase<DataManager>.Instance.GetTown().FishingContest.MyRecord;

        if (myData == null)
        {
            return;
        }
        
        var list = myData.FishSizeList;
        // Sort then Reverse gives descending order, e.g. 200, 500, 300 becomes 500, 300, 200, so
        // slot 0 holds the heaviest.
        list.Sort();
        list.Reverse();
        oldFishSizeList = list;

        // Three slots are always drawn; missing entries go in as size 0, which UpdateSlot shows as
        // a dash.
        for (int i = 0; i < 3; i++)
        {
            if (i < list.Count)
                UpdateSlot(i, list[i]);
            else
                UpdateSlot(i, 0);
        }

        SetRankView();
    }

    void SetRankView()
    {
        PondFishingPlayerData myData = ManagerBase<DataManager>.Instance.GetTown().FishingContest.MyRecord;

        int rank = (myData != null) ? myData.Rank : 0;
        Transform textRank = transform.Find("Child/Rank/Weight/Contest-Rank");

        int totalSize = (myData != null) ? myData.GetTotalWeight() : 0;
        Transform crown = transform.Find("Child/Rank/Weight/Icon-Rank");
        // No weight yet: hide the crown and show dashes instead of a rank.
        if (totalSize <= 0) //순위 X
        {
            crown.gameObject.SetActive(false);
            GameObject.Find("Child/Rank/Weight/Weight-Value").GetComponent<UILabel>().text = StringUtil.GetUIString("Unit_Kilogram", "- ");
            textRank.GetComponent<UILabel>().text = string.Empty;
        }
        else//순위 O
        {
            // The total is scaled by 0.001 before formatting, e.g. 4500 is formatted from 4.5.
            transform.Find("Child/Rank/Weight/Weight-Value").GetComponent<UILabel>().text = StringUtil.GetWeight((float)totalSize * 0.001f);
            string weightString = ManagerBase<DataManager>.Instance.Blackboard.GetStringFromExpr(
                StringUtil.GetUIString("PondFishing_Rank"),
                NumberExternsions.ToNumberString(rank));
            // Only ranks 1 to 3 get a crown, with a sprite name built from the rank number.
            if (1 <= rank && rank <= 3)//순위 생김
            {
                crown.gameObject.SetActive(true);
                textRank.GetComponent<UILabel>().text = weightString;
                crown.GetComponent<UISprite>().spriteName = "CrownNo" + myData.Rank + "S";
            }
            else//순위 안생김(최신정보반영 안됨)
            {
                // A positive weight with a rank outside 1 to 3 still shows the rank text, but
                // without a crown.
                textRank.GetComponent<UILabel>().text = weightString;
                crown.gameObject.SetActive(false);
            }
        }
    }

    void UpdateSlot(int index, int size)
    {
        string weightString;
        if (size == 0)
        {
            weightString = StringUtil.GetUIString("Unit_Kilogram", "- ");
        }
        else
        {
            weightString = StringUtil.GetWeight((float)size * 0.001f);
        }

        // FX plays only on the slot that GetBestListTarget marked.
        if (targetIndex == index)
        {
            PlaySizeFX(sizeSlot[index]);
        }

        sizeSlot[index].FindChild("Label-Value").GetComponent<UILabel>().text = weightString;
    }
    /// <summary>
    /// Walks the descending list and returns the first index 0 to 2 whose size is at or below size;
    /// for 500, 300, 200 and size 350 the loop stops at 1. With no match, an empty list gives 0, a
    /// list of one or two gives Count - 1 (500 with size 100 gives 0), and a full list gives 3.
    /// </summary>
    public int CurrentRank(int size)
    {
        // 들어가야 할 랭킹
        int targetRank = -1;    // 현재 획득한 무게로 -1 -> 0 -> 1 -> 2 -> 3 등록
        for (int i = 0; i < 3;)
        {
            if (i < oldFishSizeList.Count)
            {
                if (oldFishSizeList[i] <= size)
                {
                    targetRank = i;
                    break;
                }
            }
            else
            {
                break;
            }
            ++i;
        }
        if (targetRank == -1)
        {
            // 최초 등록
            if (oldFishSizeList.Count == 0)
            {
                targetRank = 0;
            }
            else if (oldFishSizeList.Count < 3)
            {
                targetRank = oldFishSizeList.Count - 1;
            }
            else
            {
                targetRank = 3;
            }
        }

        return targetRank;
    }

    public Transform GetBestListTarget(int index)
    {
        // An index of 3 or more is clamped to the last slot and leaves targetIndex alone, so no FX
        // is queued for it.
        if (index >= 3)
        {
            index = 2;
        }
        else
        {
            targetIndex = index;
        }

        return sizeSlot[index];
    }

    public void UpdatePondFishingInfo()
    {
        OnUpdateView();
    }

    #region Animation
    public void PlaySizeFX(Transform obj)
    {
        Transform target = obj.Find("FX");
        target.gameObject.SetActive(true);
        StartCoroutine(PlaySpriteAnimation(target.GetComponent<UISpriteAnimation>()));
    }
    IEnumerator PlaySpriteAnimation(UISpriteAnimation anim)
    {
        anim.Play();

        while (anim.isPlaying)
        {
            yield return null;
        }

        anim.gameObject.SetActive(false);
        // Clears the mark so later redraws of this slot don't replay the FX.
        targetIndex = -1;
    }
    #endregion

    /// <summary>
    /// 낚시터 컨테스트 남은 시간을 표시한다.
    /// </summary>
    /// <param name="hasRecord">시작했으면 남은 시간 표시하게</param>
    void UpdatePondFishingTime(bool hasRecord = true)
    {
        TownData town = ManagerBase<DataManager>.Instance.GetTown();

        if (town == null)
            return;

        if (town.IsPondFishingStarted())
        {
            var remainingTime = town.FishingContest.WillCloseAt - ManagerBase<NetworkManager>.Instance.Now;
            // The int casts truncate, so 59.9 and 59.1 seconds count as equal and skip the redraw.
            if ((int)pondFishingRemainingTime.TotalSeconds != (int)remainingTime.TotalSeconds)
            {
                // With hasRecord false the cached time still advances, but the label is left as it
                // is.
                if (hasRecord && pondFishingTime != null)
                {
                    pondFishingTime.GetComponent<UILabel>().text = StringUtil.GetShortTimeSpanString(remainingTime);
                }

                pondFishingRemainingTime = remainingTime;
            }
        }
    }
}
