/*
 * Popup for building a dock slot. UpdateView reads the Boat blueprint at boatIndex and shows one
 * of two things: the coin requirement as owned/price when isEnableBuild is set, or the required
 * level when it is not. The Make button is enabled only when the slot can be built, the coins
 * suffice and the popup is expanded. Callers set boatIndex and isEnableBuild before the view is
 * updated. Show adds a backscreen that hides the popup when tapped, and Hide removes it.
 */
using UnityEngine;

public class DragonBoatAddWidget : PopupBaseType1 {
    public bool isEnableBuild = false;
    public int boatIndex;

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.FindChild("Child"));
    }

    protected override void OnUpdateView()
    {
        UpdateView();
    }

    public override void Show() 
    {
        base.Show();
        
        WidgetManager.Instance.ShowBackscreen(GetComponent<UIPanel>(), GOAction.New(gameObject).OnLive(()=>{
            Hide();
        }));
    }

    public override void Hide() 
    {
        base.Hide();

        WidgetManager.Instance.HideBackscreen();
    }

    void UpdateView()
    {
        bool isEnableCoin = false;

        // Looks up the Boat table by boatIndex, which is the same number used in the title label.
        var boat = BlueprintStorage.Instance.Tables.Boat[boatIndex];

        viewTransform.Find("AddView/Title/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("DragonBoat_Number", boatIndex.ToString());

        //선착장을 지을 수 있을 때
        if(isEnableBuild)
        {
            viewTransform.Find("AddView/Coin/Enable").gameObject.SetActive(true);
            viewTransform.Find("AddView/Coin/Disable").gameObject.SetActive(false);

            int coin = DataManager.Instance.GetMyAvatar().Money.Coin;
            isEnableCoin = coin >= boat.PriceCoin;

            // Shows "coins/price", for example "1200/1500", in red when the coins are short.
            viewTransform.Find("AddView/Coin/Enable/Qtys").GetComponent<UILabel>().text = string.Format("{0}/{1}", coin, boat.PriceCoin);
            viewTransform.Find("AddView/Coin/Enable/Qtys").GetComponent<UILabel>().color = 
                isEnableCoin ? Color.white: Color.red;
        }
        else
        {
            viewTransform.Find("AddView/Coin/Enable").gameObject.SetActive(false);
            viewTransform.Find("AddView/Coin/Disable").gameObject.SetActive(true);

            int level = boat.Lv;

            viewTransform.Find("AddView/Coin/Disable/Qtys").GetComponent<UILabel>().text = StringUtil.GetLevel(level);
        }

        // All three conditions must hold, so a lack of coins or an unfinished expand leaves the
        // button disabled.
        viewTransform.Find("AddView/MakeBtn").GetComponent<TButtonEnabler>().enableButton 
            = isEnableBuild && isEnableCoin && IsExpanded();
    }

    #region UI_action_methods
    public void OnClickExpandClose()
    {
        // Clicks are ignored until the popup is fully expanded.
        if (!IsExpanded())
            return;

        DragonBoatWidget uiWiget = WidgetManager.Instance.GetWidget<DragonBoatWidget>("DragonBoat Widget");
        if(uiWiget != null)
        {
            // Asks the main widget to build this slot, then closes the popup.
            uiWiget.BuildBoat(boatIndex);
        }
        
        Hide();
    }

    public void OnClickClose()
    {
        if (!IsExpanded())
            return;
        
        Hide();
    }

    void OnNavigateBack() {
        // Back navigation behaves like the close button.
        OnClickClose ();
    }
        #endregion
}
