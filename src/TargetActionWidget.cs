/*
 * Builds the action menu for the object this popup follows. OnUpdateView destroys the previous
 * buttons and rebuilds buttonInfo from the UI manager's ActionCtrl.AvailiableActions. It then
 * sorts that list by blueprint priority, instantiates one button per entry, sizes the grid and
 * background, and refreshes the info and reward panels. The target always comes from the
 * TFollowObject on the same GameObject, so that component and the target's Identity must exist
 * before a refresh. Each button is named after its ActionButtonID, which is how the public
 * GetButton(ActionButtonID) finds it again.
 */
using System;
using System.Collections.Generic;
using Core;
using QuavaRix.Blueprint;
using UnityEngine;

public class TargetActionWidget : PopupBaseType0
{
    /// <summary>
    /// Pairs an available action with its TargetAction blueprint row, looked up by the string form
    /// of the button ID. The row can be null, and the sort in OnUpdateView allows for that.
    /// </summary>
    protected struct ButtonInfo
    {
        public ActionButtonID buttonID;
        public TargetAction targetActionRef;
        public ITargetAction action;
    }

    private Transform buttons;
    private GameObject actionButtonPrefab;
    private GameObject itemChooseButtonPrefab;
    private UIGrid buttonGrid;

    private List<ButtonInfo> buttonInfo = new List<ButtonInfo>();

    /// <summary>
    /// base.Awake runs first. The two prefabs are loaded once here and reused by every refresh. The
    /// Buttons transform is both the parent of new buttons and the UIGrid that lays them out.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        actionButtonPrefab =
            Resources.Load("Prefabs/Widgets/Target Action Button", typeof (GameObject)) as GameObject;
        itemChooseButtonPrefab =
            Resources.Load("Prefabs/Widgets/Storage Item Choose Button", typeof (GameObject)) as GameObject;

        buttons = transform.Find("Child/Buttons");
        SetupViewTransform(transform.Find("Child"));
        buttonGrid = transform.Find("Child/Buttons").GetComponent<UIGrid>();
    }

    protected override void OnUpdateView()
    {
        // Old buttons are removed before new ones are added under the same parent.
        ReleaseButtons();

        buttonInfo.Clear();
        foreach (var target in ManagerBase<UIManager>.Instance.ActionCtrl.AvailiableActions)
        {
            buttonInfo.Add(new ButtonInfo() {
                buttonID = target.ButtonID,
                targetActionRef = BlueprintStorage.Instance.Tables.TargetAction[
                    target.ButtonID.ToString()],
                action = target
            });
        }
        // Sorts by descending Priority with null rows last: priorities 5, null and 10 come out as
        // 10, 5, null. The subtraction is positive when obj2 ranks higher, which places obj2
        // first.
        buttonInfo.Sort((obj1, obj2) => {
            if (obj1.targetActionRef == null)
            {
                if (obj2.targetActionRef == null)
                    return 0;
                else
                    return 1;
            }

            if (obj2.targetActionRef == null)
                return -1;

            return obj2.targetActionRef.Priority - obj1.targetActionRef.Priority;
        });

        int buttonCount = buttonInfo.Count;
        foreach (var bInfo in buttonInfo)
        {
            var buttonID = bInfo.buttonID;
            Transform buttonObj = null;

            // Item-choose contexts get the storage-item button. UpdateItemQty runs before mineQty
            // is read, so the shown quantity is current.
            if (bInfo.action.Context is UIContextItemChooseButton)
            {
                buttonObj = GetButton(true);
                StorageItemChooseButton targetingButton = buttonObj.GetComponent<StorageItemChooseButton>();
                targetingButton.name = buttonID.ToString();
                targetingButton.action = bInfo.action;

                UIContextItemChooseButton context = bInfo.action.Context as UIContextItemChooseButton;
                context.UpdateItemQty();
                targetingButton.SetupQty1(BlueprintStorage.Instance.Tables.Stuff[context.itemRefID], context.mineQty);
            }
            else
            {
                // Every other action gets the plain action button, which reads both the action and
                // its blueprint row.
                buttonObj = GetButton(false);
                TargetActionButton targetingButton = buttonObj.GetComponent<TargetActionButton>();
                targetingButton.name = buttonID.ToString();
                targetingButton.UpdateView(bInfo.action, bInfo.targetActionRef);
            }
        }

        // Fewer than three buttons fit on one centred row, and this branch leaves the background
        // size unchanged.
        if (buttonCount < 3)
        {
            buttonGrid.transform.localPosition = Vector3.zero;
            buttonGrid.pivot = UIWidget.Pivot.Center;
            buttonGrid.maxPerLine = 3;
        }
        else
        {
            var target = GetComponent<TFollowObject>().target;
            var identity = target.GetComponent<Identity>();

            // Talktree targets put every button on a single row with 150 units of background per
            // button, so 4 buttons make it 600 wide.
            if (identity.instanceID.idType == IdentifierType.Talktree)
            {
                buttonGrid.transform.localPosition = Vector3.zero;
                buttonGrid.pivot = UIWidget.Pivot.Center;
                transform.Find("Child/Background").GetComponent<UISprite>().width = buttonCount * 150;
                buttonGrid.maxPerLine = buttonCount;
            }
            else
            {
                // Other targets wrap at three buttons per row. Background height is rows times 120
                // plus 45, so 4 buttons give ceil(4/3) = 2 rows and a height of 285.
                buttonGrid.pivot = UIWidget.Pivot.Bottom;
                transform.Find("Child/Background").GetComponent<UISprite>().width = 450;
                transform.Find("Child/Background").GetComponent<UISprite>().height =
                    Mathf.CeilToInt((float) buttonCount/3)*120 + 45;
                buttonGrid.maxPerLine = 3;
            }
        }

        // Reposition runs after pivot and maxPerLine are set, so the grid lays out with the new
        // values.
        buttonGrid.Reposition();
        UpdateInfoView();
        UpdatePointView();
    }

    protected override void OnBeginShrink()
    {
        // In tutorial mode, shrinking this popup also hides the touch arrow widget.
        if (ManagerBase<UIManager>.Instance.IsTutorialMode())
        {
            ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Surface Widget");
        }
    }

    private void UpdateInfoView()
    {
        var target = GetComponent<TFollowObject>().target;
        var identity = target.GetComponent<Identity>();
        Transform child = transform.FindChild("Info");
        child.GetComponent<TargetActionInfoView>().UpdateView(identity, target);
    }

    /// <summary>
    /// The flag picks the prefab. Scale and local position are reset after parenting so each button
    /// starts from a neutral transform before Reposition arranges the grid.
    /// </summary>
    private Transform GetButton(bool itemChoose)
    {
        GameObject buttonObj =
            UnityEngine.Object.Instantiate(itemChoose ? itemChooseButtonPrefab : actionButtonPrefab);
        buttonObj.transform.parent = buttons;
        buttonObj.transform.localScale = new Vector3(1, 1, 1);
        buttonObj.transform.localPosition = Vector3.zero;

        return buttonObj.transform;
    }

    private void ReleaseButtons()
    {
        NGUITools.DestroyChildren(buttons);
    }

    /// <summary>
    /// Returns the first child named after refId, or null when refId is not among the current
    /// buttons. The result is only meaningful after OnUpdateView has filled buttonInfo.
    /// </summary>
    public Transform GetButton(ActionButtonID refId)
    {
        foreach (var info in buttonInfo)
        {
            if (info.buttonID == refId)
            {
                return buttons.Find(info.buttonID.ToString());
            }
        }

        return null;
    }

    /// <summary>
    /// The reward panel shows only for a House target while the player is in their own town and
    /// GetMyHouse returns data; otherwise it is hidden. A widget without a Reward child skips all
    /// of this.
    /// </summary>
    private void UpdatePointView()
    {
        var child = transform.FindChild("Reward");
        if (child == null)
            return;

        var target = GetComponent<TFollowObject>().target;
        var identity = target.GetComponent<Identity>();

        bool active = false;
        if (identity.instanceID.idType == IdentifierType.House && ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            var houseData = ManagerBase<DataManager>.Instance.GetMyHouse();

            if (houseData != null)
            {
                child.gameObject.SetActive(true);
                child.Find("Point/Label").GetComponent<UILabel>().text = houseData.InteriorPoint.ToNumberString();
                active = true;
            }
        }

        child.gameObject.SetActive(active);
    }
}
