/*
 * Button in a storage item choose list that shows one stuff item with either its owned quantity or
 * its coin price, and forwards its use through an ITargetAction. The setup methods fill the icon
 * and labels and decide from the action whether the item is draggable. That choice also picks the
 * button frame and enables or disables the required DragDropStorageItemChooseItem. Update calls
 * UpdateState every frame so the lock, level label and enabled state follow the action. Pressing
 * shows an action tooltip and disables the drag component; a downward drag then re-enables it and
 * starts dragging, while a tap on a non-draggable item sends the action as a world event.
 */
using System;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

[RequireComponent(typeof(DragDropStorageItemChooseItem))]
public class StorageItemChooseButton : MonoBehaviour
{
    /// <summary>
    /// qty1 holds the owned-count view and price holds the coin-price view; each setup method shows
    /// one and hides the other.
    /// </summary>
    public Transform qty1;
    public Transform price;

    public ITargetAction action;
    public GameObject target;

    #region Inspector Variable

    /// <summary>
    /// This stays 0 until a setup method runs, and while it is 0 OnStorageItemPress shows no
    /// tooltip.
    /// </summary>
    private int stuffRefId;

    private bool draggable = false;

    private bool isPressed = false;
    private Vector3 pressPos = Vector3.zero;

    private float xDelta = 0f;
    private float yDelta = 0f;

    #endregion

    #region Drag Functions
    private void SetupDrag()
    {
        // An item is draggable only when an action exists and offers a draggable object; the drag
        // component is enabled or disabled to match.
        draggable = (action != null && action.GetDraggable() != null);

        DragDropStorageItemChooseItem item = GetComponent<DragDropStorageItemChooseItem>();
        item.cameraMoveAtEdge = true;
        item.enabled = draggable;

        UpdateButtonFrame();
    }


    #region Stuff
    public void SetupStuffItem(Stuff stuffRef)
    {
        stuffRefId = stuffRef.ID;

        int qty = 0;
        //barn(stuff)
        if (stuffRef.Type == StuffType.Barn)
        {
            // Barn items are counted from the stuff storage, all other types from the seed
            // storage.
            qty = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(stuffRefId);
        }
        else
        {
            qty = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(stuffRefId);
        }

        // With none owned, the button shows the buy price, read from the Crop table under the same
        // id as the stuff.
        if (qty == 0)
        {
            Crop crop = BlueprintStorage.Instance.Tables.Crop[stuffRefId];
            UpdatePriceView(stuffRef.Name, crop.Coin);
        }
        else
        {
            UpdateQty1View(stuffRef.Name, qty);
        }
        UpdateState();
    }


    public void SetupQty1(Stuff stuffRef, int qty)
    {
        stuffRefId = stuffRef.ID;
        UpdateQty1View(stuffRef.Name, qty);
        UpdateState();
    }

    private void UpdateQty1View(string textureName, int mineQty)
    {
        SetupDrag();
        qty1.gameObject.SetActive(true);
        price.gameObject.SetActive(false);
        transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName(textureName);
        UpdateQty1Value(mineQty);
    }

    private void UpdateQty1Value(int qty)
    {
        UILabel qtyLabel = qty1.Find("Mine").GetComponent<UILabel>();
        qtyLabel.text = qty.ToString();
        // Counts of zero or less are drawn red with a dark red outline; positive counts are white
        // with a brown outline.
        if (qty <= 0)
        {
            qtyLabel.color = Color.red;
            qtyLabel.effectColor = new Color(130f / 255f, 30f / 255f, 30f / 255f, 255f / 255f);
        }
        else
        {
            qtyLabel.color = Color.white;
            qtyLabel.effectColor = new Color(105f / 255f, 79f / 255f, 59f / 255f, 255f / 255f);
        }
    }

    public void UpdateQty1InProgress(int stuffRefID, StuffType stuffType)
    {
        int qty = 0;
        //barn(stuff)
        if (stuffType == StuffType.Barn)
        {
            qty = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(stuffRefID);
        }
        else
        {
            qty = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(stuffRefID);
        }
        // In multi-target selection the count includes items already held in the work state's
        // basket, e.g. 2 in storage plus 3 in the basket shows 5.
        if (ManagerBase<UIManager>.Instance.IsMultiTargetSelectionMode())
        {
            WorkStateBase workStateBase = ManagerBase<UIManager>.Instance.GetUIStateBase() as WorkStateBase;
            if (workStateBase != null)
            {
                qty += workStateBase.GetAssetBasket().GetItemCount(stuffRefID);
            }
        }
        UpdateQty1Value(qty);
    }

    private void SetStorageCount(int stuffRefId)
    {
        // The stuff storage is checked first, and the seed storage is used when that count is 0 or
        // less.
        int yeildQty = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(stuffRefId);
        if (yeildQty <= 0 )
        {
            yeildQty = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(stuffRefId);
        }

        Transform transParent = transform.Find("On/Storage");
        transParent.gameObject.SetActive(true);

        transParent.FindChild("Mine").GetComponent<UILabel>().text = yeildQty.ToString();
    }
    #endregion

    #region Silver
    public void UpdatePriceView(string textureName, int coinValue)
    {
        SetupDrag();
        qty1.gameObject.SetActive(false);
        price.gameObject.SetActive(true);
        transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName(textureName);

        MyAvatarData avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        Transform priceTransform = price.Find("Coin");
        priceTransform.gameObject.SetActive(true);

        UILabel priceLabel = priceTransform.Find("Value").GetComponent<UILabel>();

        priceLabel.text = coinValue.ToNumberString();
        // The price text is red in both cases; only the outline changes, dark red when the
        // avatar's coins are below the price and brown otherwise.
        priceLabel.color = Color.red;
        priceLabel.effectColor = (avatarData.Money.Coin < coinValue)? new Color(130f/255f, 30f/255f, 30f/255f, 255f/255f) : new Color(105f/255f, 79f/255f, 59f/255f, 255f/255f);
    }

    #endregion

    public void SwitchToDragView()
    {
        // The UISprite is destroyed, not disabled, so this change cannot be undone on the same
        // object.
        Destroy(GetComponent<UISprite>());

        transform.Find("On").gameObject.SetActive(false);
        transform.Find("Arrow").gameObject.SetActive(false);
    }


    #endregion

    #region World Event Response Functions
    //버튼 클릭
    public void OnClick()
    {
        // A draggable item is used by dragging it out of the list; a tap only shows its tooltip.
        if (draggable)
        {
            return;
        }

        if (action == null)
        {
            return;
        }

        if (!ManagerBase<UIManager>.Instance.IsPlayerActionable())
        {
            return;
        }

        ManagerBase<WorldEventManager>.Instance.SendEvent( E_WIDGET_EVENT.USER_ACTION_BUTTON_CLICKED , action );
    }

    public void OnDrag()
    {
        // A drag starts only for a draggable item whose drag component was disabled on press, and
        // only once the touch has moved more than 50 units down in total.
        if (draggable && GetComponent<DragDropStorageItemChooseItem>().enabled == false && UICamera.currentTouch.totalDelta.y < -50f) // is downward dragging
        {
            var dragScrollView = transform.GetComponent<UIDragScrollView>();
            if (dragScrollView != null && dragScrollView.scrollView != null)
            {
                UIPanel scrollPanel = dragScrollView.scrollView.panel;
                // Inside a scroll view the drag is dropped when the item lies left or right of the
                // panel's clipped area, or when the touch moves sideways faster than 2000 units
                // per second. For example, 30 units in 0.01 s gives 3000, so the gesture stays a
                // scroll.
                if (scrollPanel.clipOffset.x > this.transform.localPosition.x || scrollPanel.width + scrollPanel.clipOffset.x < this.transform.localPosition.x ||
                    Mathf.Abs(UICamera.currentTouch.totalDelta.x / UICamera.currentTouch.deltaTime) > 2000f)
                    return;
            }
            // The item is offset by the touch's last position plus its total delta before the drag
            // component takes over.
            Vector2 pos = UICamera.currentTouch.lastPos + UICamera.currentTouch.totalDelta;
            transform.localPosition += new Vector3(pos.x, pos.y, 0f);
            transform.GetComponent<DragDropStorageItemChooseItem>().enabled = true;
            transform.GetComponent<DragDropStorageItemChooseItem>().StartDragging();
        }
    }


    // Storage(Choose) Items에 툴팁 표기


    public void OnStorageItemPress()
    {
        //일단 mesgBox 일단 없애 주고
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Message");

        //버튼이 누를 수 없는 상태가 아닐 때 ( 시네마틱이 아닌 상황)

        if ((stuffRefId != 0) && (ManagerBase<UIManager>.Instance.IsCinematicMode() == false))
        {
            // The action tooltip is anchored to this button and filled from stuffRefId.
            TooltipActionButton actButton = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Action Button") as TooltipActionButton;
            actButton.UpdateView(this.transform, stuffRefId);
        }

        if (draggable == true)
        {
            // Disabling the drag component on press sets up OnDrag, which needs the component
            // disabled before it will start a drag.
            GetComponent<DragDropStorageItemChooseItem>().enabled = false;
        }
    }

    public void OnStorageItemRelease()
    {
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Action Button");
    }

    public void OnStorageItemDragOut()
    {
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Action Button");
    }
    #endregion


    private void UpdateButtonFrame()
    {
        UIButton button = transform.GetComponent<UIButton>();
        // Draggable items use the first frame sprite and the others use the second; both use the
        // same disabled sprite.
        if (action.GetDraggable() != null)
        {
            button.normalSprite = "ActionIcon_NBg1On";
            button.disabledSprite = "ActionIcon_NBg1Off";

        }
        else
        {
            button.normalSprite = "ActionIcon_NBg2On";
            button.disabledSprite = "ActionIcon_NBg1Off";
        }
    }

    void UpdateState()
    {
        if (action == null)
        {
            return;
        }

        action.UpdateState();
        Transform lockedTransform = this.transform.Find("Lock");
        Transform lvTransform = lockedTransform.Find("Lv");
        TButtonEnabler buttonEnabler = GetComponent<TButtonEnabler>();

        // Inactive actions disable the button and hide On; only a level shortfall also shows the
        // lock with the required level and hides the count.
        if (action.State == ActionState.Inactive)
        {
            buttonEnabler.enableButton = false;
            if (action.InactiveReason == ActionInactiveReason.NotEnoughLevel)
            {
                lockedTransform.gameObject.SetActive(true);
                lvTransform.GetComponent<UILabel>().text = StringUtil.GetLevel(action.LevLimit);

                qty1.gameObject.SetActive(false);
                this.transform.Find("On").gameObject.SetActive(false);
            }
            else
            {
                lockedTransform.gameObject.SetActive(false);
                this.transform.Find("On").gameObject.SetActive(false);
            }
        }
        else
        {
            buttonEnabler.enableButton = true;
            lockedTransform.gameObject.SetActive(false);
            this.transform.Find("On").gameObject.SetActive(true);
        }
    }

    private void Update()
    {
        // This runs every frame so the button follows changes in the action's state without
        // another setup call.
        UpdateState();
    }

}
