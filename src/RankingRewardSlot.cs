/*
 * Draws one reward tier row: a rank range label, the Mine background when myRank falls within
 * RankMin to RankMax, a crown chosen by RankMin, and up to three reward cells. The cells are
 * children named "1", "2" and "3" under Child/Reward. All are hidden first, then filled in order:
 * coin, crystal, heart, equipment, furniture, stuff. Rewards beyond the third cell are not shown.
 */
using UnityEngine;
using QuavaRix;

public class RankingRewardSlot : MonoBehaviour
{
    /// <summary>
    /// Stored so SetRewardView can read it after UpdateView.
    /// </summary>
    private RankingReward rankingReward;

    /// <summary>
    /// 해당 슬롯 갱신.
    /// </summary>
    /// <param name="rankingReward">보상에 대한 데이터</param>
    /// <param name="myRank">내 등급</param>
    public void UpdateView(RankingReward rankingReward, UIScrollView scrollView, int myRank)
    {
        this.rankingReward = rankingReward;
        var child = transform.FindChild("Child");
        // Lets a drag on this row scroll the parent list.
        child.GetComponent<UIDragScrollView>().scrollView = scrollView;

        // ex. 1~3 등, 4~9등, 10~19등.
        if(rankingReward.RankMin <= myRank && myRank <= rankingReward.RankMax)// 내 등급이랑 같은가.
        {
            // Both bounds are inclusive. For example, a tier of 4 to 9 with myRank 9 uses the Mine
            // background.
            child.Find("BG/Mine").gameObject.SetActive(true);
            child.Find("BG/Other").gameObject.SetActive(false);
            // A single-rank tier shows one rank string. Otherwise two Ranking_Rank strings are
            // joined with "~", for example the strings for 4 and 9.
            child.Find("BG/Mine/LabelRank").GetComponent<UILabel>().text = (rankingReward.RankMin == rankingReward.RankMax) ? StringUtil.GetUIString("Ranking_Rank", rankingReward.RankMin.ToString()) : StringUtil.GetUIString("Ranking_Rank", rankingReward.RankMin.ToString()) + "~" + StringUtil.GetUIString("Ranking_Rank", rankingReward.RankMax.ToString());
        }
        else
        {
            // Same label text, written into the Other background.
            child.Find("BG/Mine").gameObject.SetActive(false);
            child.Find("BG/Other").gameObject.SetActive(true);
            child.Find("BG/Other/LabelRank").GetComponent<UILabel>().text = (rankingReward.RankMin == rankingReward.RankMax) ? StringUtil.GetUIString("Ranking_Rank", rankingReward.RankMin.ToString()) : StringUtil.GetUIString("Ranking_Rank", rankingReward.RankMin.ToString()) + "~" + StringUtil.GetUIString("Ranking_Rank", rankingReward.RankMax.ToString());
        }

        // 순위에 따른 왕관 이미지 설정.
        child.Find("Crown/1").gameObject.SetActive(rankingReward.RankMin == 1);
        // Keyed to RankMin only, so a tier of 1 to 3 shows crown 1.
        child.Find("Crown/2").gameObject.SetActive(rankingReward.RankMin == 2);
        child.Find("Crown/3").gameObject.SetActive(rankingReward.RankMin == 3);

        // 리워드 칸 데이터 설정.
        SetRewardView();
    }

    /// <summary>
    /// SetRewardView 보상 항목들을 설정하는 함수.
    /// </summary>
    private void SetRewardView()
    {
        var reward = transform.FindChild("Child/Reward");

        // Hides every cell so cells from an earlier reward do not stay visible.
        for (int i = 0; i < reward.childCount; i++)
        {
            reward.GetChild(i).gameObject.SetActive(false);
        }

        // Name of the next free cell, starting at 1; once it passes 3 no cell remains.
        int slotIndex = 1;
        if (this.rankingReward.Coin != 0)
        {
            reward.Find(slotIndex.ToString() + "/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Coin");
            reward.Find(slotIndex.ToString() + "/Label").GetComponent<UILabel>().text = this.rankingReward.Coin.ToNumberString();
            // Currency cells have no grade sprite.
            reward.Find(slotIndex.ToString() + "/Grade").gameObject.SetActive(false);
            reward.FindChild(slotIndex.ToString()).gameObject.SetActive(true);
            slotIndex++;
        }
        if (this.rankingReward.Crystal != 0)
        {
            reward.Find(slotIndex.ToString() + "/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Crystal");
            reward.Find(slotIndex.ToString() + "/Label").GetComponent<UILabel>().text = this.rankingReward.Crystal.ToNumberString();
            reward.Find(slotIndex.ToString() + "/Grade").gameObject.SetActive(false);
            reward.FindChild(slotIndex.ToString()).gameObject.SetActive(true);
            slotIndex++;
        }
        if (this.rankingReward.Heart != 0)
        {
            reward.Find(slotIndex.ToString() + "/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Heart");
            reward.Find(slotIndex.ToString() + "/Label").GetComponent<UILabel>().text = this.rankingReward.Heart.ToNumberString();
            reward.Find(slotIndex.ToString() + "/Grade").gameObject.SetActive(false);
            reward.FindChild(slotIndex.ToString()).gameObject.SetActive(true);
            slotIndex++;
        }
        // 보상 슬롯공간이 넘쳐서 더 붙일 공간이 없을 시 리턴.
        if (slotIndex > 3)
        {
            return;
        }
        if (this.rankingReward.Equipment != null)
        {
            // The check is inside the loop because a list can hold more items than there are free
            // cells. For example, coin plus three equipment fills cell 1 with coin and cells 2 and
            // 3 with two equipment; the third is dropped.
            for (int i = 0; i < this.rankingReward.Equipment.Count; i++)
            {
                // 보상 슬롯공간이 넘쳐서 더 붙일 공간이 없을 시 리턴.
                if (slotIndex > 3)
                {
                    return;
                }
                reward.Find(slotIndex.ToString() + "/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetEquipmentIconTextureById(this.rankingReward.Equipment[i].ItemRef);
                // Item cells show the entry's Count with plain ToString, while currency cells use
                // ToNumberString.
                reward.Find(slotIndex.ToString() + "/Label").GetComponent<UILabel>().text = this.rankingReward.Equipment[i].Count.ToString();
                // The grade sprite comes from the Equipment blueprint table for the item's
                // ItemRef.
                GUIUtil.SetEquipmentGrade(reward.Find(slotIndex.ToString() + "/Grade").GetComponent<UISprite>(), BlueprintStorage.Instance.Tables.Equipment[this.rankingReward.Equipment[i].ItemRef].Grade);
                reward.FindChild(slotIndex.ToString()).gameObject.SetActive(true);
                slotIndex++;
            }
        }
        // 보상 슬롯공간이 넘쳐서 더 붙일 공간이 없을 시 리턴.
        if (slotIndex > 3)
        {
            return;
        }
        if (this.rankingReward.Furniture != null)
        {
            for (int i = 0; i < this.rankingReward.Furniture.Count; i++)
            {
                // 보상 슬롯공간이 넘쳐서 더 붙일 공간이 없을 시 리턴.
                if (slotIndex > 3)
                {
                    return;
                }
                // Furniture cells hide the grade sprite.
                reward.Find(slotIndex.ToString() + "/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetFurnitureIconTextureById(this.rankingReward.Furniture[i].ItemRef);
                reward.Find(slotIndex.ToString() + "/Label").GetComponent<UILabel>().text = this.rankingReward.Furniture[i].Count.ToString();
                reward.Find(slotIndex.ToString() + "/Grade").gameObject.SetActive(false);
                reward.FindChild(slotIndex.ToString()).gameObject.SetActive(true);
                slotIndex++;
            }
        }
        // 보상 슬롯공간이 넘쳐서 더 붙일 공간이 없을 시 리턴.
        if (slotIndex > 3)
        {
            return;
        }
        if (this.rankingReward.Stuff != null)
        {
            for (int i = 0; i < this.rankingReward.Stuff.Count; i++)
            {
                // 보상 슬롯공간이 넘쳐서 더 붙일 공간이 없을 시 리턴.
                if (slotIndex > 3)
                {
                    return;
                }
                // Stuff cells use the icon looked up by ItemRef and hide the grade sprite.
                reward.Find(slotIndex.ToString() + "/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(this.rankingReward.Stuff[i].ItemRef);
                reward.Find(slotIndex.ToString() + "/Label").GetComponent<UILabel>().text = this.rankingReward.Stuff[i].Count.ToString();
                reward.Find(slotIndex.ToString() + "/Grade").gameObject.SetActive(false);
                reward.FindChild(slotIndex.ToString()).gameObject.SetActive(true);
                slotIndex++;
            }
        }
        // Reached only when every list is done before the cells run out; the early returns above
        // skip this call.
        reward.GetComponent<UIGrid>().Reposition();
    }
}
