/*
 * Tooltip popup placed over a chosen BingoSlot, showing its icon, progress and rewards. The caller
 * sets selectBox before the view updates; OnUpdateView then redraws from it, and Hide clears it.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using System;

public class BingoTooltipWidget : PopupBaseTooltip
{
    Transform childView;
    public BingoSlot selectBox;

    protected override void Start()
    {
        base.Start();
        childView = transform.FindChild("Child");

        SetupViewTransform(childView);
    }

    protected override void OnUpdateView()
    {
        ResetLayout();
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        // Cleared so a later update cannot redraw from a stale slot; selectBox must be set again
        // before the next show.
        selectBox = null;
        base.Hide();
    }

    void OnNavigateBack()
    {
        Hide();
    }

    void ResetLayout()
    {
        // Moves the content to the slot's world position and mirrors its icon and gift box. The
        // label reads the description, a newline, then the progress, such as "3 / 5"; the reward
        // background shows only while the box is Closed.
        childView.position = selectBox.transform.position;

        string suffix = "_On";
        string resource = selectBox.bingoBox.Action.ToString() + suffix;
        var icon = childView.Find("Select/Opened/Icon").GetComponent<UITexture>();
        icon.mainTexture = ResourceHelper.GetBingoIconTexture(resource);
        childView.Find("Select/Opened/GiftBox").gameObject.SetActive(selectBox.bingoBox.BoxState == BingoBoxState.Closed);
        childView.Find("Label").GetComponent<UILabel>().text = selectBox.actionDesc + "\n" + selectBox.bingoBox.Value.ToString() + " / " + selectBox.bingoBox.GoalValue.ToString();
        childView.Find("Reward/Coin/Label").GetComponent<UILabel>().text = selectBox.bingoBox.RewardCoin.ToNumberString();
        childView.Find("Reward/Exp/Label").GetComponent<UILabel>().text = selectBox.bingoBox.RewardExp.ToNumberString();
        childView.Find("Reward/BG").gameObject.SetActive(selectBox.bingoBox.BoxState == BingoBoxState.Closed);
    }
}
