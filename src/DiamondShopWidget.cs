/*
 * Fills a grid of numbered slots with the crystal packages from the avatar's payment event list,
 * and starts a purchase when a slot's button is pressed. OnUpdateView rebuilds crystalShopList,
 * which maps each slot index to its sale item. OnBuyDiamond reads that map using the pressed
 * object's name as the index, so slot children must be named "0", "1", and so on. The wait panel
 * plays while a purchase runs and blocks buying and closing. OnUpdateState stops the panel once
 * the hub no longer reports an IAP in progress.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using QuavaRix;
using QuavaRix.Blueprint;

/// <summary>
/// Diamond shop widget.
/// List available diamond packages and navigate payment.
/// </summary>
public class DiamondShopWidget : PopupBaseType1 {

    public Core.Action ackHandler;
    public Core.Action cancelHandler;
    public Transform slots;
    public TWaitPanel waitPanel;

    /// <summary>
    /// Keyed by display index. An entry is added even when no slot child has that name, so keys
    /// always match the slot names.
    /// </summary>
    Dictionary<int, SaleItem> crystalShopList = new Dictionary<int, SaleItem>();

    static Core.Action<SaleItemPaymentResult> _alertCallback;

    protected override void Start() {
        base.Start();

        MainHUDWidget mainHud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
        if (mainHud != null) {
            mainHud.HideSocialMenu();
        }

        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnUpdateView() {
        var me = ManagerBase<DataManager>.Instance.GetMyAvatar();
        transform.Find("Child/Money/Coin/Label").GetComponent<UILabel>().text = me.Money.Coin.ToNumberString();
        transform.Find("Child/Money/Crystal/Label").GetComponent<UILabel>().text = me.Money.Crystal.ToNumberString();

        transform.Find("Child/FameBuff").gameObject.SetActive(false);

        if (!ManagerBase<DataManager>.Instance.GetMyAvatar().IsPaymentEnabled())
        {
            viewTransform.Find("Off").gameObject.SetActive(true);
            viewTransform.Find("Panel").gameObject.SetActive(false);
            return;
        }
        viewTransform.Find("Off").gameObject.SetActive(false);
        viewTransform.Find("Panel").gameObject.SetActive(true);

        crystalShopList.Clear();
        // Counts the accepted packages. It also advances when a slot is missing, so later packages
        // keep their own index.
        int dia = 0;
        SaleItem item;
        foreach (var profile in ManagerBase<DataManager>.Instance.GetMyAvatar().PaymentEventList) {
            item = profile;
            if (item.Category == SaleItemCategory.Money) {
                var Money = BlueprintStorage.Instance.Tables.Money[item.ID];
                
                int crystal = 0;
                int bonus = 0;

                // Apple and FakeApple builds read AppleCrystal; every other market reads
                // GoogleCrystal. A package worth 0 crystals is skipped and takes no slot index.
                switch (GameConfig.Build.MarketType)
                {
                    case MarketType.AppleAppStore:
                    case MarketType.FakeAppleAppStore:
                        crystal = Money.AppleCrystal;
                        break;
                    default:
                        crystal = Money.GoogleCrystal;
                        break;
                }

                if (crystal == 0) {
                    continue;
                }

                var paymentInfo = ManagerBase<DataManager>.Instance.GetStorePaymentInfo(item.Payment);
                

                crystalShopList.Add(dia, profile);
                var slot = slots.FindChild(dia.ToString());
                if (slot == null) {
                    dia++;
                    continue;
                }

                slot.gameObject.SetActive(true);
                // Icon names use a 1-based index padded to two digits, so index 0 gives "Dia01"
                // and index 11 gives "Dia12".
                slot.Find("ProductBG/Product").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Dia" + (dia + 1).ToString("D2"));
                slot.Find("Name").GetComponent<UILabel>().text = StringUtil.GetUIString("Crystal") + " " + crystal.ToNumberString();
                // Shows an empty price when the store has no payment info for this item.
                slot.Find("Button/Price").GetComponent<UILabel>().text = paymentInfo != null ? paymentInfo.Price : string.Empty;

                if (bonus > 0) {
                    slot.Find("FameBuffIcon/Label").GetComponent<UILabel>().text = string.Format("+{0}", bonus);
                }
                else {
                    slot.Find("FameBuffIcon").gameObject.SetActive(false);
                }
                slot.Find("Bonus").gameObject.SetActive(false);

                dia++;
            }
        }

        // Hides every slot from the first unused index up to childCount - 1, looking each one up
        // by name.
        for (int i = dia; i < slots.childCount; i++) {
            var slot = slots.FindChild(i.ToString());
            slot.gameObject.SetActive(false);
        }
    }

    protected override void OnUpdateState() {
        // fail
        if (waitPanel.IsPlaying() && !CylarixHubMain.Instance.InProgressIAP()) {
            // Runs whether the transaction succeeded or failed. Once the panel stops, the buy and
            // close guards open again.
            waitPanel.Stop();
        }
    }

    public void OnBuyDiamond(GameObject sender) {
        if (CylarixHubMain.Instance.InProgressIAP()) {
            return;
        }

        if (waitPanel.IsPlaying()) {
            return;
        }

        if (!ManagerBase<DataManager>.Instance.GetMyAvatar().IsPaymentEnabled()) {
            ManagerBase<WidgetManager>.Instance.Alert(GUIUtil.UIWorldToUIScreenPoint(sender.transform.position), AlertMessageType.Info,
                "alert_payment_disabled");
            return;
        }

        int index = 0;
        // The sender's name is the slot index. A name that is not a number makes the click do
        // nothing.
        if (int.TryParse(sender.name, out index)) {
            var saleItem = crystalShopList[index];
            if (saleItem == null) {
                return;
            }

            var payment = BlueprintStorage.Instance.Tables.Payment[saleItem.Payment];
            waitPanel.Play();

            // Only the real Apple and Google stores buy through product codes. Any other market,
            // including FakeApple, sends the collect request to the server directly. Begin and
            // FinishIAPTransaction wrap that request, so InProgressIAP stays true until the
            // callback runs.
            switch (GameConfig.Build.MarketType) {
                case MarketType.AppleAppStore:
                    CylarixHubMain.Instance.PurchaseProduct(payment.AppleProductCode, saleItem.ID);
                    break;
                case MarketType.GooglePlayStore:
                    CylarixHubMain.Instance.PurchaseProduct(payment.GoogleProductCode, saleItem.ID);
                    break;
                default:
                    CylarixHubMain.Instance.BeginIAPTransaction();

                    PaymentInfo info = new PaymentInfo();
                    info.PaymentRef = payment.ID;
                    NetworkHelper.SendSaleItemPaymentCollect(saleItem.ID, info, (result) => {
                        CylarixHubMain.Instance.FinishIAPTransaction();
                    });
                    break;
            }
        }
    }

    public void OnClickClose() {
        if (waitPanel.IsPlaying()) {
            return;
        }

        if (cancelHandler != null) {
            cancelHandler();
        }
        // BG is turned off before Hide, after the cancel handler has run.
        transform.Find("BG").gameObject.SetActive(false);

        Hide();
    }

    void OnNavigateBack() {
        if (waitPanel.IsPlaying()) {
            return;
        }

        OnClickClose();
    }
}
