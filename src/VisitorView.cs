/*
 * Lists avatars from AvatarManager in a reusable grid and handles clicks on them. Enabling the
 * object sets a flag that Update uses to rebuild the list. Clicking a visitor points the camera at
 * their character if they are an online friend with an active character. Otherwise, in your own
 * town, a tooltip opens at the slot, and its trade action picks the first free road shop slot and
 * opens the trade widget for that visitor.
 */
using UnityEngine;
using QuavaRix;
using Core;

public class VisitorView : MonoBehaviour
{
    public GameObject tooltipVisitor;
    
    /// <summary>
    /// Any code may set this to ask for a rebuild in the next Update.
    /// </summary>
    public bool updateVisitorNow;

    AvatarData selectedVisitor;

    public void Start()
    {
        tooltipVisitor.SetActive(false);
    
        // Clears the flag set by the first OnEnable (which runs before Start), so the first
        // display builds only once.
        UpdateViews();
    }

    public void OnEnable()
    {
        updateVisitorNow = true;
    }

    void UpdateViews()
    {
        UpdateVisitor();
        updateVisitorNow = false;
    }

    void Update()
    {
        if (updateVisitorNow)
            UpdateViews();
    }

    public void UpdateVisitor()
    {
        Transform visitor = transform.Find("Visitors/Visitor");
        UIReuseGrid grid = visitor.Find("ScrollView/Grid").GetComponent<UIReuseGrid>();

        grid.ClearItem();
        // Pre-increment numbers cells from 1: three avatars get indexes 1, 2 and 3.
        int newVisitor = 0;
        foreach(var item in AvatarManager.Instance.GetAvatarList())
        {
            grid.AddItem(new VisitorCellData(++newVisitor, item.Value)
            {
                OnClickInfo = new EventDelegate(this, "OnClickVisitor")
            });
        }
        grid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
        grid.UpdateAll();

        transform.Find("Visitors/Notice").gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns early during pond fishing, for an empty slot, or for your own avatar; the new badge
    /// is cleared only after those checks.
    /// </summary>
    public void OnClickVisitor(GameObject slot)
    {
        if (UIManager.Instance.GetCurrentState() == UIState.PondFishing)
            return;

        VisitorSlot vSlot = slot.GetComponent<VisitorSlot>();
        if (vSlot.cellData.Data == null)
            return;
            
        // Kept for OnClickTrade, which opens the trade widget for this avatar.
        selectedVisitor = vSlot.cellData.Data;
        if(selectedVisitor.ID == DataManager.Instance.GetMyAvatarID())
            return;
        vSlot.SetIsNew(false);

        bool bFound = false;
        var list = AvatarManager.Instance.GetOnlineFriends();
        if (list != null)
        {
            var found = list.Find(a => a.ID == selectedVisitor.ID);
            if (found != null && found.Character != null && found.Character.isActiveAndEnabled)
            {
                GameManager.Scene.CameraController.SetLookAtTarget(found.Character.transform);
                UIManager.Instance.SelectTarget(found.Character.gameObject);
                bFound = true;
            }
        }

        // The tooltip opens only when no character could be focused and you are in your own town.
        if (!bFound && DataManager.Instance.IsInMyTown())
        {
            tooltipVisitor.gameObject.SetActive(true);
            tooltipVisitor.transform.position = vSlot.transform.position;
        }
    }

    public void HideTooltip()
    {
        tooltipVisitor.gameObject.SetActive(false);
    }

    public void OnClickTrade()
    {
        HideTooltip();

        //RoadShop슬롯 처리
        short slotNo = -1;        
        var myRoadShop = DataManager.Instance.GetTown().RoadShop;
        // Slots are numbered 1 to Capacity, and the first number not used by any item is taken.
        // With capacity 3 and items in slots 1 and 3, slotNo becomes 2. If every slot is used it
        // stays -1 and an alert is shown.
        for (int i = 1; i <= myRoadShop.Capacity; i++)
        {
            var exist = myRoadShop.RoadShopItemList.Exists(obj => obj.SlotNo == i);
            if (false == exist)
            {
                slotNo = (short)i;
                break;
            }
        }

        if (slotNo == -1)
        {
            WidgetManager.Instance.Alert(AlertMessageType.Prohibition, "Visitor_NoRoadshopSlot");
            return;
        }
        JobHelper.Push(() =>
        {
            UIManager.Instance.ChangeState(new UIStateGUIView("Trade Widget", GUIViewOption.Default, obj =>
            {
                var widget = obj as TradeWidget;
                // Reads the field when the deferred job runs, while slotNo is the captured local.
                widget.visitorInfo = selectedVisitor;
                widget.slotNo = slotNo;
            }));
        });
    }

    public void OnClickReturnChat()
    {
        // Forwards to the chat widget only if one exists.
        var widget = WidgetManager.Instance.GetWidget<ChatWidget>("Chat Widget");
        if (widget != null)
            widget.OnClickReturnChat();
    }
}
