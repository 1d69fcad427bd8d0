/*
 * Reusable scroll view cell that shows one storage entry from StorageCellData and routes touches
 * to the open storage widget. UpdateData stores the cell data and redraws the icon, background,
 * level lock and count. Press and drag-out show and hide the storage widget's tooltip, and a click
 * forwards package-mode items to it. Each of these acts only when that widget is active in the
 * hierarchy.
 */
using UnityEngine;


public class StorageItemSlot : UIReuseScrollViewCell
{
    public StorageCellData data;

    /// <summary>
    /// These are background sprite names: brown is set on every redraw and gray marks a
    /// level-locked package item.
    /// </summary>
    private const string normalBG = "StitchBoxBrown";
    private const string usedBG = "StitchBoxGreen";
    private const string lockBG = "StitchBoxGray";

    /// <summary>
    /// This is false only for package items locked by level; OnClickItemSlot ignores clicks while
    /// it is false.
    /// </summary>
    private bool isEnableTouch;

    public override void UpdateData(IReuseCellData cellData)
    {
        data = cellData as StorageCellData;
        UpdateView();
    }

    public void ActiveChildView(bool active)
    {
        Transform count = transform.Find("Child/Count");
        count.gameObject.SetActive(active);
        if (count.gameObject.activeSelf)
        {
            count.GetComponent<UILabel>().text = data.TotalCount.ToString();
        }
    }

    private void UpdateView()
    {
        Transform count = transform.Find("Child/Count");
        UITexture icon = transform.Find("Child/Icon").GetComponent<UITexture>();
        switch (data.StorageType)
        {
            case StorageType.Ticket:
                // Tickets take their icon by reference id; all other storage types take it by
                // texture name.
                icon.mainTexture = ResourceHelper.GetTicketIconTextureById(data.RefID);
                break;
            default:
                icon.mainTexture = ResourceHelper.GetItemIconTextureByName(data.TextureName);
                break;
        }

        transform.Find("Child/BG").GetComponent<UISprite>().spriteName = normalBG;

        if (data.PackageMode)
        {
            int LvLimit = BlueprintStorage.Instance.Tables.Stuff[data.RefID].LevLimit;

            // Package items whose level limit is above the resident's level are dimmed, show the
            // required level and become untouchable.
            if (ManagerBase<DataManager>.Instance.GetResident().Level < LvLimit)
            {
                transform.Find("Child/BG").GetComponent<UISprite>().spriteName = lockBG;
                transform.Find("Child/BG/FG").gameObject.SetActive(false);
                transform.Find("Child/Dim/LimitLevel").GetComponent<UILabel>().text = StringUtil.GetUIString("PondFishing_Grade", LvLimit.ToString());
                transform.Find("Child/Dim").gameObject.SetActive(true);
                isEnableTouch = false;
            }
            else
            {
                transform.Find("Child/Dim").gameObject.SetActive(false);
                transform.Find("Child/BG/FG").gameObject.SetActive(true);
                isEnableTouch = true;
            }
        }
        else
        {
            isEnableTouch = true;
            transform.Find("Child/Dim").gameObject.SetActive(false);
        }

        // A count below 1 hides the whole cell object, not just the count label.
        if (data.TotalCount >= 1)
        {
            count.gameObject.SetActive(true);
            count.GetComponent<UILabel>().text = data.TotalCount.ToNumberString();
        }
        else
        {
            transform.gameObject.SetActive(false);
        }
    }

    public void OnPressItemSlot()
    {
        StorageWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<StorageWidget>("Storage Widget");
        if (widget != null && widget.gameObject.activeInHierarchy)
        {
            widget.ShowTooltip(this.transform, data.RefID, data.StorageType);
        }
    }

    public void OnReleaseItemSlot()
    {
    }

    public void OnDragOutItemSlot()
    {
        StorageWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<StorageWidget>("Storage Widget");
        if (widget != null && widget.gameObject.activeInHierarchy)
        {
            widget.HideTooltip();
        }
    }

    public void OnClickItemSlot()
    {
        if (isEnableTouch == false)
            return;

        StorageWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<StorageWidget>("Storage Widget");
        // Clicks reach the widget only for package-mode data.
        if (widget != null && widget.gameObject.activeInHierarchy && data.PackageMode)
        {
            widget.UpdatePackageItem(data);
        }
    }


}
