/*
 * Shows a popup for a raft that is waiting to open. It lists up to three raft columns with their
 * item icons. While the popup is expanded, it counts down to the raft's open time and refreshes
 * the remaining time and the crystal cost to skip once per second. When the wait ends, or the
 * player pays to skip, it returns to the basic state and later switches to the "Raft Widget" view.
 * Start must run first because it finds the view transform and the start button that the other
 * methods use.
 */
using Core;
using QuavaRix;
using System.Collections;
using UnityEngine;

public class RaftWaitWidget : PopupBaseType1
{
    private Transform btnStart;

    //-------------------------------------------------------------------------
    protected override void Start()
    {
        base.Start();

        SetupViewTransform(transform.Find("Child"));
        btnStart = viewTransform.Find("Button");
    }

    protected override void OnBeginExpand()
    {
        StartCoroutine(UpdateTime());
    }

    protected override void OnUpdateView()
    {
        var raft = ManagerBase<DataManager>.Instance.GetRaft();

        // Sorts the shared column list in place by ColumnNo, so slot i shows columns in number
        // order; for example, columns numbered 2, 0, 1 fill slots 0, 1, 2 as 0, 1, 2.
        raft.Columns.Sort((RaftColumn obj1, RaftColumn obj2) => obj1.ColumnNo - obj2.ColumnNo);

        var container = viewTransform.Find("Container");
        // The container has fixed children named "0" to "2", and any beyond the column count are
        // hidden; with two columns, child "2" is disabled.
        for (int i = 0; i < 3; i++)
        {
            var child = container.Find(i.ToString());
            if (i >= raft.Columns.Count)
            {
                child.gameObject.SetActive(false);
                continue;
            }

            child.gameObject.SetActive(true);
            RaftWaitBoxSlot slot = container.Find(i.ToString()).GetComponent<RaftWaitBoxSlot>();
            slot.UpdateSlot(raft.Columns[i]);

            child.Find("Slot/Inactive").gameObject.SetActive(false);
            child.Find("Slot/Open").gameObject.SetActive(true);
            child.Find("Slot/Open/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(raft.Columns[i].ItemRef);
            child.Find("Slot/FrameOn0").gameObject.SetActive(true);
            child.Find("Slot/FrameOff0").gameObject.SetActive(false);
        }

        container.GetComponent<UIGrid>().repositionNow = true;

        GOHelper.GetComponent<TDoubleClickButton>(btnStart.gameObject);
    }

    /// <summary>
    /// Waits in real time, so the countdown keeps ticking even when the game's time scale is
    /// changed.
    /// </summary>
    private IEnumerator UpdateTime()
    {
        var crystalCount = viewTransform.Find("Button/Value").GetComponent<UILabel>();
        var raftData = ManagerBase<DataManager>.Instance.GetRaft();

        while (true)
        {
            var spanTime = raftData.WillOpenAt - ManagerBase<NetworkManager>.Instance.Now;
            // The int cast truncates, so 0.8 seconds left already counts as finished.
            if ((int)spanTime.TotalSeconds > 0)
            {
                viewTransform.Find("Time/Frame/Value").GetComponent<UILabel>().text = StringUtil.GetFullTimeSpanString(spanTime);
                int crystal = DataHelper.CalcCrystalOnSkipProductionTime(raftData.WillOpenAt);
                crystalCount.text = crystal.ToNumberString();
                yield return new WaitForSecondsRealtime(1.0f);
            }
			else
            {
                // Scheduled before the state change, so after 1.5 seconds the raft view replaces
                // the basic state.
                ManagerBase<TimerManager>.Instance.RunAfter(1.5f, (ITimer _) => ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Raft Widget")));
                ManagerBase<UIManager>.Instance.ChangeToBasicState();
                yield break;
            }
        }
    }

    public void OnClickClose()
    {
        if (!IsExpanded())
            return;

        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    private void OnNavigateBack() => OnClickClose();

    public void OnClickSkip()
    {
        if (!IsExpanded())
            return;

        RaftData raftData = ManagerBase<DataManager>.Instance.GetRaft();
        // The skip cost is taken from the open time at click time. On success, the raft view opens
        // after one second if it is not already active; otherwise the diamond shop is shown.
        if (raftData.WillOpenAt > ManagerBase<NetworkManager>.Instance.Now)
        {
            int crystal = DataHelper.CalcCrystalOnSkipProductionTime(raftData.WillOpenAt);
            NetworkHelper.SendRaftOpenNow(
                crystal,
                () => ManagerBase<TimerManager>.Instance.RunAfter(1f, (ITimer _) => { if (!ManagerBase<WidgetManager>.Instance.IsWidgetActive("Raft Widget")) ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Raft Widget")); }),
                () => ManagerBase<UIManager>.Instance.ShowDiamondShopWidget());
            // Closes the popup at once, without waiting for the network reply.
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
        }
    }
}
