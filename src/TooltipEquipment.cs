/*
 * Shows an equipment item's name and owned count and, depending on an ActionMode, an Equip or Sell
 * button, then sizes its frame to fit and clamps itself inside the screen near a target.
 * UpdateView stores the item ID, target, mode and button state before expanding. OnUpdateView
 * builds the layout top-down with a running effectHeight, and OnUpdateState hides the tooltip once
 * the target moves on screen. OnClickEquip forwards the target to the avatar equip widget.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class TooltipEquipment : PopupBaseTooltip
{
    private Transform target ;

    private int equipmentRefID;
    private ActionMode actionMode;
    private bool buttonDisabled;
    private Vector3 targetPos;

    public TooltipEquipment()
        : base()
    {
    }

    public void UpdateView(int equipmentRefID, Transform target,
                           ActionMode actionMode = ActionMode.None,
                           bool buttonDisable = false)
    {
        this.equipmentRefID = equipmentRefID;
        this.target = target;
        this.actionMode = actionMode;
        this.buttonDisabled = buttonDisable;

        SetupViewTransform(this.transform.Find("DRT"));
        Expand();
    }

    protected override void OnUpdateView()
    {
        Equipment equipment = BlueprintStorage.Instance.Tables.Equipment[equipmentRefID];
        
        // display name
        viewTransform.Find("T/Title/Label").GetComponent<UILabel>().text = equipment.L10N().ExtName;

        // 장비는 버프 없음.
        bool showBuff = false;
        
        Transform effect = viewTransform.Find("T/Effect");
        // effectHeight is a running y offset that each section lowers, and the frame height is
        // later taken from its magnitude.
        float effectHeight = effect.localPosition.y - 20;
        effect.gameObject.SetActive(showBuff);
        if (showBuff)
        {
            Transform buffTable = effect.Find("Table");
            int slotCount = 0;
            buffTable.GetComponent<UITable>().Reposition();
            // Each buff row takes 62 units plus 40 of padding, so with slotCount at zero this
            // gives 40.
            effect.GetComponent<UIWidget>().height = slotCount * 62 + 40;
            effectHeight = effect.localPosition.y - effect.GetComponent<UIWidget>().height - 40;
        }

        // action mode에 따른 처리.
        viewTransform.Find("Collider").gameObject.SetActive(!(actionMode == ActionMode.None));

        // Each mode places its button at the current effectHeight and lowers it by that button's
        // footprint: 40 for Equip, 90 for Sell, nothing for None.
        switch (actionMode)
        {
        case ActionMode.None:
            viewTransform.Find("T/Equip").gameObject.SetActive(false);
            viewTransform.Find("T/Sell").gameObject.SetActive(false);
            break;
        case ActionMode.Equip:
            viewTransform.Find("T/Equip").gameObject.SetActive(true);
            viewTransform.Find("T/Equip").localPosition = new Vector3(0, effectHeight, 0);
            viewTransform.Find("T/Equip").GetComponent<TButtonEnabler>().enableButton = !this.buttonDisabled;
            viewTransform.Find("T/Sell").gameObject.SetActive(false);

            effectHeight -= 40;
            break;
        case ActionMode.Sell:
            viewTransform.Find("T/Equip").gameObject.SetActive(false);
            viewTransform.Find("T/Sell").gameObject.SetActive(true);
            // The Sell block sits 6 above the current offset, and its price label shows the item's
            // SellHeart value.
            viewTransform.Find("T/Sell").localPosition = new Vector3(0, effectHeight + 6, 0);
            viewTransform.Find("T/Sell/Price/Label").GetComponent<UILabel>().text = equipment.SellHeart.ToNumberString();
            viewTransform.Find("T/Sell/Button").GetComponent<TButtonEnabler>().enableButton = !this.buttonDisabled;
            
            effectHeight -= 90;
            break;
        }


        // Qty.
        int equipmentCount = (ManagerBase<DataManager>.Instance.GetMyAvatar()).EquipmentStorage.FindItemByRefID(equipmentRefID);
        Transform qty = viewTransform.Find("T/Qty");
        // A count of zero or less leaves the label blank instead of showing 0.
        if( equipmentCount <= 0 )
        {
            qty.GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            qty.GetComponent<UILabel>().text = equipmentCount.ToNumberString();
        }
        
        // Without buffs the count sits 30 above the final effectHeight, just above the lowest
        // section.
        if (showBuff)
            qty.localPosition = new Vector3(qty.localPosition.x, effect.localPosition.y + 25, 0.0f);
        else
            qty.localPosition = new Vector3(qty.localPosition.x, effectHeight + 30, 0.0f);


        // The frame height is the depth reached plus 5. If Effect sits at y = -100, effectHeight
        // starts at -120; Equip mode lowers it to -160, giving height 165 with the count at -130,
        // while Sell mode lowers it to -210, giving 215.
        int height = (int)Mathf.Abs(effectHeight) + 5;
        UIWidget widget = viewTransform.Find("Frame").GetComponent<UIWidget>();
        widget.height = height;
        widget.transform.localPosition = Vector3.zero;
        
        // T is raised by the full height, so the negative offsets laid out beneath it end just
        // above the origin.
        viewTransform.Find("T").localPosition = new Vector3(0, height, 0);

        // World position comes first; the local position is then clamped so half the frame width
        // stays inside each side and the frame height above the origin does not pass the top edge.
        base.transform.position = target.position;
        int halfWidgetManagerWidth = ManagerBase<WidgetManager>.Instance.GetWidth() / 2;
        int halfWidgetManagerHeight = ManagerBase<WidgetManager>.Instance.GetHeight() / 2;
        float localX = Mathf.Clamp(base.transform.localPosition.x, -halfWidgetManagerWidth + (widget.width / 2), halfWidgetManagerWidth - (widget.width / 2));
        float localY = Mathf.Clamp(base.transform.localPosition.y, -halfWidgetManagerHeight, halfWidgetManagerHeight - widget.height);
        base.transform.localPosition = new Vector3(localX, localY, 0);

        targetPos = ManagerBase<WidgetManager>.Instance.GetCamera().WorldToScreenPoint(target.position);
    }

    private void SetBuff(Transform slot, float buffRatio)
    {
    }


    protected override void OnUpdateState()
    {
        if (target != null)
        {
            Vector3 cachedPos = targetPos;
            // Moving more than 10 screen pixels from targetPos hides the tooltip and clears
            // target.
            if (Vector3.Distance(cachedPos, ManagerBase<WidgetManager>.Instance.GetCamera().WorldToScreenPoint(target.position)) > 10)
            {
                this.Hide();
                target = null;
            }
            return;
        }
        else
        {
            this.Hide();
        }
    }


    /// <summary>
    /// The tooltip hides even when the equip widget is not found.
    /// </summary>
    public void OnClickEquip()
    {
        AvatarEquipWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<AvatarEquipWidget>("Avatar Equip Widget");
        if( widget != null )
        {
            widget.OnClickItemSlot(target.gameObject);
        }
        Hide();
    }

    public void OnClickSell()
    {
    }

    public void OnClickClose()
    {
        this.Hide();
    }
    
    public Transform GetEquipTarget()
    {
        return viewTransform.Find("T/Equip");
    }

    public enum ActionMode
    {
        None = 0,   // 액션 없음
        Equip = 1,  // 장착하기
        Sell = 2,   // 판매하기
    }
}
