/*
 * Fills one row of the contest ranking list, either as an empty placeholder for a rank or with a
 * player's profile, three catch sizes, total weight, rank and fame reward. Both setups store the
 * rank and end in UpdateCrown, and SetRank changes only the rank and crown.
 */
using UnityEngine;

public class PondFishingRankSlot : MonoBehaviour
{    
    /// <summary>
    /// Rank used for the crown; it can differ from the record's Rank shown in the label.
    /// </summary>
    private int rank = 0;
    public int Rank { get { return this.rank; } }

    public void SetupEmptySlot(int rank)
    {
        this.rank = rank;
        transform.Find("Profile").gameObject.SetActive(false);
        transform.Find("NoProfile").gameObject.SetActive(true);
        transform.Find("Rank").gameObject.SetActive(false);
        transform.Find("Record").gameObject.SetActive(false);
        transform.Find("Reward").gameObject.SetActive(false);
        transform.Find("NoReward").gameObject.SetActive(true);
        UpdateCrown();
    }

    public void SetupSlot(PondFishingPlayerData record, int rank)
    {
        this.rank = rank;

        transform.Find("NoProfile").gameObject.SetActive(false);

        var profile = transform.Find("Profile");
        profile.gameObject.SetActive(true);
        profile.Find("Name").GetComponent<UILabel>().text = record.Nickname;

        Transform picIcon = profile.Find("Pic");
        // A placeholder is shown first, and the downloaded thumbnail replaces it only if it
        // arrives non-null.
        picIcon.GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
        GameManager.Tools.DownloadProfileThumbnail(record.PlayerID,
            GOAction<Texture2D>.New(picIcon.gameObject).OnLive(a =>
            {
                if (a != null)
                    picIcon.GetComponent<UITexture>().mainTexture = a;
            }));

        transform.Find("Rank").gameObject.SetActive(true);
        transform.Find("Record").gameObject.SetActive(true);

        int totalSize = 0;
        // Reads indexes 0 to 2 of FishSizeList, so the record needs at least three entries.
        // Positive sizes are summed and shown divided by 1000, others as a dash; for 1200, 800, 0
        // the total is 2000, formatted from 2.0.
        for (int i = 0; i < 3; i++)
        {
            int size = record.FishSizeList[i];
            if (size > 0)
            {
                totalSize += size;
                transform.Find("Record/Grid/" + i + "/Value").GetComponent<UILabel>().text = StringUtil.GetWeight((float)size / 1000f);
            }
            else
            {
                transform.Find("Record/Grid/" + i + "/Value").GetComponent<UILabel>().text = StringUtil.GetUIString("Unit_Kilogram", "- ");
            }
        }
        // With no weight at all, the rank label shows a dash instead of the record's rank.
        if (totalSize > 0)
        {
            transform.Find("Record/Size").GetComponent<UILabel>().text = StringUtil.GetUIString("PondFishing_TotalWeight",
                StringUtil.GetWeight((float)totalSize / 1000f));
            transform.Find("Rank").GetComponent<UILabel>().text = record.Rank.ToString();
        }
        else
        {
            transform.Find("Record/Size").GetComponent<UILabel>().text = StringUtil.GetUIString("PondFishing_TotalWeight",
                StringUtil.GetUIString("Unit_Kilogram", "- "));
            transform.Find("Rank").GetComponent<UILabel>().text = "-";
        }

        // A zero fame reward shows the NoReward object instead.
        if (record.RewardFame == 0)
        {
            transform.Find("Reward").gameObject.SetActive(false);
            transform.Find("NoReward").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("Reward").gameObject.SetActive(true);
            transform.Find("NoReward").gameObject.SetActive(false);
            transform.Find("Reward/Qty").GetComponent<UILabel>().text =
                NumberExternsions.ToNumberString(record.RewardFame);
        }

        UpdateCrown();
    }

    public void SetRank(int rank)
    {
        this.rank = rank;
        UpdateCrown();
    }

    private void UpdateCrown()
    {
        // Any rank of 3 or less, 0 included, shows the crown with a sprite named from the rank.
        if (rank <= 3)
        {
            transform.Find("Crown").gameObject.SetActive(true);
            transform.Find("Crown").GetComponent<UISprite>().spriteName = string.Format("CrownNo{0}", rank);
        }
        else
        {
            transform.Find("Crown").gameObject.SetActive(false);
        }
    }
}
