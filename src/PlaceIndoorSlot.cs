/*
 * Drives one reusable furniture cell in the indoor placement list. UpdateData binds a
 * FurnitureCellData and shows its icon, name and unused count. While the cell is pressed, Update
 * counts hold time to show a tooltip and compares the live touch position with the press position.
 * A mostly upward drag ends the press and switches the UI into a placement state for that item.
 * FurnitureCellData is the list entry that carries the storage item and its index.
 */
using QuavaRix.Blueprint;
using QuavaRix;
using Core;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class PlaceIndoorSlot : UIReuseScrollViewCell
{
    public UITexture iconTexture;
    public UILabel itemNameLabel;
    /// <summary>
    /// Shown only when more than one unused copy exists.
    /// </summary>
    public UILabel itemCount;

    private StorageFurnitureItemData itemData;
    private int targetRefId;
    private bool isPressed;

    /// <summary>
    /// Touch position recorded in OnPressSlot; Update measures the drag from this point.
    /// </summary>
    private Vector3 screenPos;
    private float xDelta;
    private float yDelta;

    private bool isShowTooltip;
    private float timeDelta;
    private bool isSelected;
    /// <summary>
    /// Reset to false on every bind; while true, drag-out placement is blocked.
    /// </summary>
    private bool isLocked;

    int interiorPointLimit;

    public override void UpdateData(IReuseCellData cellData)
    {
        // Expects a FurnitureCellData; any other cell data becomes null here and fails in
        // UpdateView.
        FurnitureCellData data = cellData as FurnitureCellData;
        UpdateView(data.Data);
    }

    void UpdateView(StorageFurnitureItemData data)
    {
        itemData = data;
        iconTexture.mainTexture = ResourceHelper.GetFurnitureIconTextureByName(itemData.FurnitureRef.BundleNumber, itemData.FurnitureRef.Name);
        itemNameLabel.text = itemData.FurnitureRef.L10N().ExtName;
        if (itemData.UnusedCount > 1)
        {
            itemCount.gameObject.SetActive(true);
            itemCount.text = itemData.UnusedCount.ToString();
        }
        else
        {
            itemCount.gameObject.SetActive(false);
        }

        isLocked = false;

        transform.Find("View/InteriorPoint").gameObject.SetActive(false);
        transform.Find("View/InteriorCost").gameObject.SetActive(false);
        transform.Find("View/Check").gameObject.SetActive(false);
    }

    /// <summary>
    /// Records the starting screen position for the drag test. It then queues a job that marks the
    /// touch as begun for the input and UI managers.
    /// </summary>
    public void OnPressSlot(GameObject slot)
    {
        isPressed = true;
        timeDelta = 0f;

        Camera cam = UICamera.currentCamera;
        Ray ray = new Ray();
        ManagerBase<InputManager>.Instance.GetCurrentDeveice().TouchInputRay(cam, ref ray, ref screenPos);
        JobHelper.Push(delegate() {
            ManagerBase<InputManager>.Instance.SetTouchBeginValid();
            ManagerBase<UIManager>.Instance.SetTouchBegin(true);
        });
    }

    /// <summary>
    /// Clears the press state and drag deltas, and hides the tooltip if it is showing.
    /// </summary>
    public void OnReleaseSlot()
    {
        isPressed = false;
        xDelta = 0;
        yDelta = 0;
        timeDelta = 0;

        HideItemToolTip();
    }

    public void OnClickSlot()
    {
        HideInteriorPointLackToolTip();
    }

    void HideInteriorPointLackToolTip()
    {
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Point Lack");
    }

    void ShowItemToolTip()
    {
        isShowTooltip = true;
        TooltipStorageItem tooltip = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem;
        tooltip.UpdateView(itemData.FurnitureRef.ID, transform, StorageType.Furniture, true);
    }

    void HideItemToolTip()
    {
        isShowTooltip = false;
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
    }

    /// <summary>
    /// Each frame while the cell is pressed: after 0.3 seconds of holding, the item tooltip is
    /// shown once. In the same frame, the live touch position is compared with the press point to
    /// detect a drag out of the list.
    /// </summary>
    void Update()
    {
        if (isPressed && isShowTooltip == false)
        {
            timeDelta += Time.deltaTime;

            if (timeDelta > 0.3f)
            {
                ShowItemToolTip();
            }
        }
        if (isPressed && isLocked == false)
        {
            Camera cam = UICamera.currentCamera;
            Vector3 currPos = Vector3.zero;
            Ray ray = new Ray();
            ManagerBase<InputManager>.Instance.GetCurrentDeveice().TouchInputRay(cam, ref ray, ref currPos);

            xDelta = currPos.x - screenPos.x;
            yDelta = currPos.y - screenPos.y;

            // A drag counts only if it goes upward by more than 80 pixels, minus a tenth of the
            // sideways movement. For example, yDelta 90 and xDelta 50 give 90 - 5 = 85, which
            // starts placement, while yDelta 82 and xDelta 40 give 78, which does not.
            if (yDelta - Mathf.Abs(xDelta * 0.1f) > 80)
            {
                isPressed = false;

                // The cell's own screen position is handed to the new state as the point where
                // placement starts.
                Camera uiCamera = NGUITools.FindCameraForLayer(transform.gameObject.layer);
                Vector3 screenPosition = uiCamera.WorldToScreenPoint(transform.position);

                HideItemToolTip();

                // Wallpaper, linoleum and partition items use the dedicated placement state; every
                // other type is placed as furniture. Neither path uses store mode.
                switch (itemData.FurnitureRef.Type)
                {
                    case FurnitureType.Linoleum:
                    case FurnitureType.Wallpaper:
                    case FurnitureType.Partition:
                        ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceIndoorEtc(itemData.RefID, screenPosition, false));
                        break;
                    default:
                        ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceIndoor(IdentifierType.Furniture, itemData.RefID, screenPosition, false));
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Returns -1 before any data is bound; PlaceIndoorWidget.FindSlot compares against this value.
    /// </summary>
    public int GetRefId()
    {
        if (itemData == null) return -1;

        return itemData.RefID;
    }
}

public class FurnitureCellData : IReuseCellData
{
    public FurnitureCellData(int index, StorageFurnitureItemData data)
    {
        Index = index;
        Data = data;
    }

    public int Index { get; set; }
    public StorageFurnitureItemData Data { get; set; }
}
