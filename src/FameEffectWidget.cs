/*
 * Shows the result of a fame rank change as a popup. On expansion it compares the avatar's current
 * FameRef with oldFameRef to pick the title, then fills the new rank's name and icons and the
 * reward slots. The reward table's Reposition then calls OnReposition, which plays the up or down
 * sound and animation. ShowParticle, ShowReward and FinishEffect are public and not called here.
 * FinishEffect clears isPlayEffect, and OnClickClose refuses to close until that flag is cleared;
 * when it does close, it empties and drops the avatar's FameChangeList.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using System.Collections.Generic;
using UnityEngine;
using Blueprint = QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class FameEffectWidget : PopupBaseType1
{
    public GameObject titleObj;
    public Transform oldFameIconObj;
    public Transform newNameLabel;
    public List<Transform> titleResults;
    public List<Transform> oldFameIcons;
    public GameObject downParticle;
    public GameObject upParticle;
    public Animation anim;
    public Transform RewardBG;  

    private MyAvatarData avatarData;
    private Transform childView;
    /// <summary>
    /// Rank ref that the current FameRef is compared with: greater means up, equal means stay,
    /// smaller means down. Nothing in this class sets it.
    /// </summary>
    public int oldFameRef;
    /// <summary>
    /// True from expansion until FinishEffect or HideFameEffect; while it is true, OnClickClose
    /// does nothing.
    /// </summary>
    private bool isPlayEffect;
    public UITable rewardTable;
    private List<RewardItem> rewardList;
    /// <summary>
    /// Number of reward slots the last UpdateRewardInfo made visible: ticket slots plus at most one
    /// payment slot.
    /// </summary>
    private int curRewardCount;

    protected override void Start()
    {
        base.Start();
        childView = transform.Find("Child");
        avatarData = DataManager.Instance.GetMyAvatar();
        // Hooked in Start, so each rewardTable.Reposition call from UpdateRewardInfo ends in
        // OnReposition and starts the animation.
        rewardTable.onReposition = OnReposition;        
        SetupViewTransform(childView);
    }

    protected override void OnBeginExpand()
    {
        // Set first so a close request made during the animation is ignored by OnClickClose.
        isPlayEffect = true;
        UpdateTitle();
        UpdateFameInfo();
        UpdateRewardInfo();
    }

    private void OnReposition()
    {
        // An equal rank takes the else branch, so a stay plays the same sound and animation as a
        // drop.
        if (avatarData.AvatarFame.FameRef > oldFameRef)
        {
            SoundManager.Instance.PlayUI(-1, "2D-Avatar-LevelUp", 0.4f);
            anim.Play("UIFameUp");
        }
        else
        {
            SoundManager.Instance.PlayUI(-1, "2D-Avatar-MakeOver", 0.4f);
            anim.Play("UIFameDown");
        }
    }

    private void HideFameEffect()
    {
        // Unlike OnClickClose, this path keeps FameChangeList and shows no alert.
        isPlayEffect = false;
        Hide();

        if (!WidgetManager.Instance.IsWidgetActive("Ranking Widget"))
        {
            UIManager.Instance.ChangeToBasicState();
        }
    }

    public void ShowParticle()
    {
        
        // Neither particle is shown when the rank is unchanged.
        if (avatarData.AvatarFame.FameRef > oldFameRef)
        {
            upParticle.SetActive(true);
        }
        else if (avatarData.AvatarFame.FameRef < oldFameRef)
        {
            downParticle.SetActive(true);
        }
    }

    private void UpdateTitle()
    {
        // Up shows titleResults[0]; stay and down share titleResults[1] and differ only in label
        // text, so the list needs at least two entries.
        if (avatarData.AvatarFame.FameRef > oldFameRef)
        {
            titleResults[0].gameObject.SetActive(true);
        }
        else
        {
            titleResults[1].gameObject.SetActive(true);
            string text = string.Empty;
            if (avatarData.AvatarFame.FameRef == oldFameRef)
            {
                text = StringUtil.GetUIString("FameRanking_Effect_Stay");
            }
            else
            {                
                text = StringUtil.GetUIString("FameRanking_Effect_Down");
            }            
            titleResults[1].Find("Label").GetComponent<UILabel>().text = text;
        }
    }

    private void UpdateFameInfo()
    {
        Blueprint.Fame fameData = BlueprintStorage.Instance.Tables.Fame[avatarData.AvatarFame.FameRef];

        newNameLabel.GetComponent<UILabel>().text = fameData.L10N().ExtName;

        // IconCount is stored as a string, and int.Parse throws on a non-numeric value. For
        // example, "2" places the icon row at (50, 78, 0), shows the first two icons with FameIcon
        // and hides the rest; a count of 3 or more uses the origin.
        int fameIconCount = int.Parse(fameData.IconCount);
        switch (fameIconCount)
        {
            case 1:
                oldFameIconObj.localPosition = new Vector3(100, 78, 0);
                break;
            case 2:
                oldFameIconObj.localPosition = new Vector3(50, 78, 0);
                break;
            default:
                oldFameIconObj.localPosition = Vector3.zero;
                break;
        }

        // Every icon beyond the count is hidden, so icons shown by an earlier expansion do not
        // linger.
        for (int i = 0; i < oldFameIcons.Count; i++)
        {
            if (i < fameIconCount)
            {
                oldFameIcons[i].GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName(fameData.FameIcon);
                oldFameIcons[i].gameObject.SetActive(true);
            }
            else
            {
                oldFameIcons[i].gameObject.SetActive(false);
            }
        }
    }

    private void UpdateRewardInfo()
    {
        // Every slot is taken, hidden ones too (GetChildList leaves out inactive children), so a
        // slot hidden by an earlier expansion can be filled and shown again.
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < rewardTable.transform.childCount; i++)
            list.Add(rewardTable.transform.GetChild(i));
        curRewardCount = 0;

        Blueprint.Fame fameData = BlueprintStorage.Instance.Tables.Fame[avatarData.AvatarFame.FameRef];
        rewardList = fameData.RewardTicket;
        FamePaymentBonus percent = null;

        // Find percent Value
        foreach (var VARIABLE in BlueprintStorage.Instance.Tables.FamePaymentBonus.Records)
        {
            if (VARIABLE.Value.Fame == fameData.ID)
            {
                percent = VARIABLE.Value;
                break;
            }
        }

        if (rewardList != null)
        {
            // Slots fill in order: tickets first, then one payment slot, then the rest are hidden.
            // For example, 3 tickets, 5 slots and a 10 percent bonus give tickets in slots 0 to 2,
            // "10%" in slot 3 and slot 4 hidden, so curRewardCount ends at 4. Tickets beyond the
            // slot count are not shown, nor is the bonus when no slot is left for it.
            for (int i = 0; i < list.Count; i++)
            {
                // Fill rewardItem
                if (rewardList.Count > i)
                {
                    RewardItem rewardItem = rewardList[i];
                    Blueprint.Ticket ticket =  BlueprintStorage.Instance.Tables.Ticket[rewardItem.ItemRef];

                    list[i].name = rewardItem.ItemRef.ToString();
                    list[i].GetComponent<UITexture>().mainTexture = ResourceHelper.GetTicketIconTextureByTicketRef(ticket);
                    list[i].Find("Label").GetComponent<UILabel>().text = rewardItem.Count.ToString();
                    list[i].gameObject.SetActive(true);
                    // curRewardCount counts visible slots and sizes the background in ShowReward;
                    // it is reset at the start of each expansion.
                    curRewardCount++;
                }
                // Fill Payment
                else if (percent != null && percent.Percent != 0)
                {
                    list[i].name = "Payment";
                    list[i].GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("BuffIcon_CrystalBuy_N");                    
                    list[i].Find("Label").GetComponent<UILabel>().text = string.Format("{0}%", percent.Percent);
                    list[i].gameObject.SetActive(true);
                    // Cleared so only one slot shows the bonus.
                    percent = null;
                    curRewardCount++;
                }
                //Deactive the Item
                else
                {
                    list[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // With no ticket list the whole reward area is hidden and no payment slot is shown,
            // even if a bonus exists.
            RewardBG.gameObject.SetActive(false);
            rewardTable.gameObject.SetActive(false);
        }
        // Lays out the slots and, through onReposition, starts the fame animation.
        rewardTable.Reposition();
    }

    public void ShowReward()
    {
        List<Transform> list = rewardTable.GetChildList();
        
        // With no visible rewards, the background stays hidden.
        if (curRewardCount == 0)
        {
            RewardBG.gameObject.SetActive(false);
        }
        else
        {
            // Each listed slot beyond curRewardCount narrows the 640-wide background by 100; for
            // example, 6 listed and 4 counted give 440 by 120.
            RewardBG.GetComponent<UISprite>().SetDimensions(640 - (100 * (list.Count - curRewardCount)), 120);
            RewardBG.gameObject.SetActive(true);
        }

        for (int i = 0; i < list.Count; i++)
        {
            // Only active slots fade in, through their TweenAlpha components.
            if (list[i].gameObject.activeSelf)
            {
                list[i].GetComponent<TweenAlpha>().PlayForward();
            }
        }
    }

    public void FinishEffect()
    {
        isPlayEffect = false;

        // Refreshes the main HUD's fame icon once the effect ends.
        WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").UpdateFameIcon();

        anim.Stop();
        // The close button appears only once the effect has finished.
        childView.Find("Button").gameObject.SetActive(true);
    }

    public void OnClickClose()
    {
        // Ignored while the effect plays or while the popup is not fully expanded.
        if (isPlayEffect == true)
        {
            return;
        }
        if (!IsExpanded())
        {
            return;
        }
        // The list is emptied before being set to null, so any other holder of the same list also
        // sees it empty.
        if (DataManager.Instance.GetMyAvatar().FameChangeList != null)
        {
            DataManager.Instance.GetMyAvatar().FameChangeList.Clear();
            DataManager.Instance.GetMyAvatar().FameChangeList = null;
        }

        Hide();
        WidgetManager.Instance.Alert(AlertMessageType.Info, "FameRanking_Info_Rwd");

        // Returns to the basic UI state unless the Ranking Widget is active.
        if (!WidgetManager.Instance.IsWidgetActive("Ranking Widget"))
        {
            UIManager.Instance.ChangeToBasicState();
        }
    }

    private void OnNavigateBack()
    {
        OnClickClose();
    }

}
