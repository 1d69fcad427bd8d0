/*
 * Popup shown when a storage is full, offering to sell at the road shop or to expand the storage.
 * Start binds the view to the "Child" transform. Each OnUpdateView then sets the Sell and Expand
 * buttons from the avatar's level, the current town, the chosen storageType and the warehouse
 * grade table, and repositions the button grid. The click handlers hide the popup and pass control
 * to UIManager: back to the basic state, to the road shop view, or to the storage widget opened on
 * the matching tab in expand mode.
 */
using QuavaRix.Blueprint;
using UnityEngine;

public class StorageFullWidget : PopupBaseType1
{
    /// <summary>
    /// Silo selects the seed storage, its message and its icon; every other value is handled as the
    /// barn (stuff storage).
    /// </summary>
    public StuffType storageType;

    #region implement PopupBase

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.FindChild("Child"));
    }

    protected override void OnUpdateView()
    {
        Transform buttons = viewTransform.Find("Buttons");

        //Level Check
        if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.RoadShop) || ManagerBase<DataManager>.Instance.IsInMyTown() == false)
        {
            // Sell is hidden when the avatar's level is below the road shop permit level, or when
            // the player is not in their own town.
            buttons.Find("Sell").gameObject.SetActive(false);
        }
        else
        {
            buttons.Find("Sell").gameObject.SetActive(true);
        }

        //UpdateView
        if (storageType == StuffType.Silo)
        {
            viewTransform.Find("Message1").GetComponent<UILabel>().text = StringUtil.GetUIString("Storage_FullSilo");
            buttons.Find("Expand/Icon").GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("Textures/Tab/Storage_Ic01Goods");

            int whRef = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.WareHouseRef;
            // A reference of 0 leaves Expand's visibility as it was; otherwise Expand is shown
            // only while a higher warehouse grade exists.
            if (whRef != 0)
            {
                buttons.Find("Expand").gameObject.SetActive(!CheckLastGrade(whRef));
            }
        }
        else
        {
            viewTransform.Find("Message1").GetComponent<UILabel>().text = StringUtil.GetUIString("Storage_FullBarn");
            buttons.Find("Expand/Icon").GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("Textures/Tab/Storage_Ic02SecGoods");

            int whRef = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.WareHouseRef;
            if (whRef != 0)
            {
                buttons.Find("Expand").gameObject.SetActive(!CheckLastGrade(whRef));
            }
        }

        // The grid is repositioned after the buttons are toggled so its layout matches the buttons
        // now active.
        buttons.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Returns true when no warehouse record has a grade above the grade at refId. With grades 1 to
    /// 5 and a current grade of 3, it finds 4 and returns false, so Expand stays visible.
    /// </summary>
    private bool CheckLastGrade(int refId)
    {
        int grade = BlueprintStorage.Instance.Tables.WareHouse[refId].Grade;
        bool exist = true;
        foreach (var item in BlueprintStorage.Instance.Tables.WareHouse.Records)
        {
            if (item.Value.Grade > grade)
            {
                exist = false;
                break;
            }
        }
        return exist;
    }

    public void OnClickClose()
    {      
        // Close requests are ignored until IsExpanded reports true.
        if (IsExpanded() == false)
        {
            return;
        }
        Hide();
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    private void OnNavigateBack()
    {
        OnClickClose();
    }

    public void OnClickRoadShop()
    {
        Hide();

        UIStateGUIView roadshopState = new UIStateGUIView("RoadShop Widget", GUIViewOption.Default);
        ManagerBase<UIManager>.Instance.ChangeState(roadshopState);
    }

    public void OnClickExpand()
    {
        Hide();
        // Tab 0 opens the silo page and tab 1 the barn page; the index is set before the view
        // changes.
        int tap = storageType == StuffType.Silo ? 0 : 1;
        ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Storage, tap);

        // The callback makes the new storage widget hide its tabs and start in its expand view.
        ManagerBase<UIManager>.Instance.ChangeToGUIView<StorageWidget>("Storage Widget", GUIViewOption.Default, (StorageWidget instance) =>
        {
            instance.hideTab = true;
            instance.startAsExpandView = true;
        });
    }
    #endregion
}
