/*
 * Shows one furniture item from a shop display slot, with its price, how many the avatar owns, and
 * its level and fame requirements, and lets the player buy it. OnUpdateView looks the item up by
 * furnitureDP.refId and returns to the basic UI state if no row exists. It sets the buy button
 * from the sold-out state and ownership, then calls ShowLimitView, which can only turn that button
 * further off based on level and fame. OnClickBuy checks funds: too few crystals opens the diamond
 * shop, and too few coins opens a crystal payment prompt that buys on confirmation.
 * SendBuyFurnitrue sends the buy request for the current interior.
 */
using UnityEngine;
using System;
using QuavaRix.Blueprint;
using QuavaRix;
using Color = UnityEngine.Color;

public class DisplayFurnitureWidget : PopupBaseSlideH {

    public UILabel itemName;
    public UILabel price;
    public ShopDisplay furnitureDP;

    /// <summary>
    /// Cached in Start. OnUpdateView uses it to switch the double-click component.
    /// </summary>
    Transform btnBuy;

    Furniture dpFurniture;

    // Use this for initialization
    protected override void Start() {
        base.Start();

        SetupViewTransform(transform.FindChild("Child"));

        btnBuy = transform.Find("Child/Buy");
    }

    protected override void OnUpdateView() {

        dpFurniture = BlueprintStorage.Instance.Tables.Furniture[furnitureDP.refId];

        if (dpFurniture == null) {
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
            return;
        }

        itemName.text = dpFurniture.L10N().ExtName;

        //crystal ant coin buy
        transform.Find("Child/Price/Coin").gameObject.SetActive(dpFurniture.DisplayShopCoin != 0 || dpFurniture.DisplayShopCrystal == 0);
        // The coin icon shows when there is a coin price or no crystal price; the crystal icon
        // shows when there is a crystal price.
        transform.Find("Child/Price/Crystal").gameObject.SetActive(dpFurniture.DisplayShopCrystal != 0);

        // The crystal price wins. For example, crystal 50 and coin 1000 shows both icons with the
        // label "50", and crystal 0 with coin 0 shows the coin icon with "0".
        price.text = dpFurniture.DisplayShopCrystal != 0 ? dpFurniture.DisplayShopCrystal.ToNumberString() : dpFurniture.DisplayShopCoin.ToNumberString();

        transform.Find("Child/Info/Icon").GetComponent<UITexture>().mainTexture
            = ResourceHelper.GetFurnitureIconTextureByName(dpFurniture.BundleNumber, dpFurniture.Name);

        transform.Find("Child/Info/Text").GetComponent<UILabel>().text = StringUtil.GetUIString("Buy_Furniture");

        transform.Find("Child/Info/SoldOut").gameObject.SetActive(furnitureDP.sellingState == ShopItemState.SoldOut);
        transform.Find("Child/Point/Label").GetComponent<UILabel>().text = "+" + dpFurniture.InteriorPoint.ToNumberString();

        var items = ManagerBase<DataManager>.Instance.GetMyAvatar().FurnitureStorage.GetItem(furnitureDP.refId);
        if (dpFurniture.Type == FurnitureType.Wallpaper || dpFurniture.Type == FurnitureType.Linoleum
            || dpFurniture.Type == FurnitureType.Partition) {
            // For wallpaper, linoleum and partitions, used and unused pieces both count, and
            // buying is allowed only when none are owned. One placed piece with none in storage
            // therefore disables Buy.
            int totalCount = 0;
            if (items == null) {
                transform.Find("Child/Have").gameObject.SetActive(false);
            }
            else {
                totalCount = items.UnusedCount + items.UsedCount;
                transform.Find("Child/Have").gameObject.SetActive(true);
                transform.Find("Child/Have/Label").GetComponent<UILabel>().text = totalCount.ToString() + " " + StringUtil.GetUIString("Npc_Possessing");
            }
            transform.Find("Child/Buy").GetComponent<TButtonEnabler>().enableButton = furnitureDP.sellingState != ShopItemState.SoldOut && totalCount == 0;
        }
        else {
            // For other types, only unused pieces are shown, and the buy button depends only on
            // the sold-out state.
            if (items == null || items.UnusedCount == 0) {
                transform.Find("Child/Have").gameObject.SetActive(false);

            }
            else {
                transform.Find("Child/Have").gameObject.SetActive(true);
                transform.Find("Child/Have/Label").GetComponent<UILabel>().text = items.UnusedCount.ToString() + " " + StringUtil.GetUIString("Npc_Possessing");
            }

            transform.Find("Child/Buy").GetComponent<TButtonEnabler>().enableButton = furnitureDP.sellingState != ShopItemState.SoldOut;
        }
        // The double-click component is enabled exactly when the crystal price icon is active.
        // Otherwise ForceDisable is also called on the button.
        GOHelper.GetComponent<TDoubleClickButton>(btnBuy.gameObject).enabled = transform.Find("Child/Price/Crystal").gameObject.activeSelf;
        if (GOHelper.GetComponent<TDoubleClickButton>(btnBuy.gameObject).enabled == false) {
            TDoubleClickButton.ForceDisable(btnBuy.gameObject);
        }    

        // Must run after enableButton is set above, because ShowLimitView only narrows an already
        // enabled button.
        ShowLimitView();
    }

    void ShowLimitView() {
        var me = ManagerBase<DataManager>.Instance.GetMyAvatar();

        var levObj = transform.Find("Child/Level");
        // The lock shows and the label turns red when the required level is above the avatar's
        // level.
        levObj.Find("Lock").gameObject.SetActive(dpFurniture.LevLimit > me.Level);
        levObj.Find("Label").GetComponent<UILabel>().text = StringUtil.GetLevel(dpFurniture.LevLimit);
        levObj.Find("Label").GetComponent<UILabel>().color = dpFurniture.LevLimit > me.Level ?
            Color.red : Color.white;

        var fameObj = transform.Find("Child/Fame");
        // If there is no Fame row for FameLimit, the whole fame requirement is hidden.
        var primaryFameIcons = BlueprintStorage.Instance.Tables.Fame[dpFurniture.FameLimit];

        if (primaryFameIcons == null) {
            fameObj.gameObject.SetActive(false);
        }
        else {
            var spriteNameBuilder = new System.Text.StringBuilder(primaryFameIcons.FameIcon);
            spriteNameBuilder.Append("_30");

            int iconCount = 0;
            // IconCount is stored as a string. If it does not parse, no icons are shown.
            int.TryParse(primaryFameIcons.IconCount, out iconCount);
            for (int i = 0; i < fameObj.Find("Icons").childCount; i++) {
                var child = fameObj.Find("Icons").GetChild(i);
                if (i < iconCount) {
                    child.gameObject.SetActive(true);
                    child.GetComponent<UISprite>().spriteName = spriteNameBuilder.ToString();
                }
                else {
                    child.gameObject.SetActive(false);
                }
            }
            fameObj.Find("Icons").GetComponent<UIGrid>().Reposition();

            fameObj.Find("Lock").gameObject.SetActive(dpFurniture.FameLimit > me.FameRef);
        }

        // A button already disabled by the sold-out or ownership checks stays disabled. Otherwise,
        // for example, Level 10 against LevLimit 12 disables it.
        if (!transform.Find("Child/Buy").GetComponent<TButtonEnabler>().enableButton) {
            return;
        }

        transform.Find("Child/Buy").GetComponent<TButtonEnabler>().enableButton
            = me.Level >= dpFurniture.LevLimit && me.FameRef >= dpFurniture.FameLimit;
    }

    public void OnClickBuy() {
        if (!IsExpanded()) {
            return;
        }

        Furniture infoFurniture = BlueprintStorage.Instance.Tables.Furniture[furnitureDP.refId];       

        // When a crystal price exists it is the only currency checked, even if a coin price is
        // also set.
        if (infoFurniture.DisplayShopCrystal != 0) {
            if (infoFurniture.DisplayShopCrystal > ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal) {
                var CurState = ManagerBase<UIManager>.Instance.GetCurrentState();
                // The interior is removed only while the UI is in the DisplayFurnitre state,
                // before the diamond shop opens.
                if (CurState == UIState.DisplayFurnitre) {
                    UIStateDisplayFurniture uis = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStateDisplayFurniture;
                    if (uis != null) {
                        uis.RemoveInterior();
                    }
                }
                ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
                return;
            }
            SendBuyFurnitrue();

        }
        else if (infoFurniture.DisplayShopCoin > ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin) {
            // Offers to cover the missing coins with crystals. The callback is tied to this
            // gameObject through GOAction and buys only if the prompt is confirmed.
            ManagerBase<WidgetManager>.Instance.CrystalPayment("CrystalPayment_LackGoods", (QuavaRix.MaterialItem)null, infoFurniture.DisplayShopCoin, 0,
                GOAction.New(gameObject).OnLive(() => {
                    SendBuyFurnitrue();
                }));
            {

                // Runs right after the prompt opens, whether or not it is confirmed, whenever the
                // current state is a UIStateDisplayFurniture.
                UIStateDisplayFurniture uis = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStateDisplayFurniture;
                if (uis != null) {
                    uis.RemoveInterior();
                }
            }
        }
        else {
            SendBuyFurnitrue();
        }
    }

    void SendBuyFurnitrue() {
        // The request needs the shop interior of the current world scene. If there is none,
        // nothing is sent, but the UI still returns to the basic state.
        var InteriorData = ManagerBase<DataManager>.Instance.GetInterior<ShopInteriorData>(
            ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID);

        if (InteriorData != null) {
            Furniture info = BlueprintStorage.Instance.Tables.Furniture[furnitureDP.refId];


            int price = 0; string currencyType = string.Empty;
            // The crystal price is sent first here, matching the display, which prefers crystal
            // when both are set.
            if (info.DisplayShopCrystal > 0) {
                // If both prices are 0, the currency stays empty and the price stays 0.
                currencyType = "dia";
                price = info.DisplayShopCrystal;
            }
            else if (info.DisplayShopCoin > 0) {
                currencyType = "coin";
                price = info.DisplayShopCoin;
            }


            // Sends the building id, display slot, the "furniture" kind, the item ref and the
            // interior grade, with both trailing arguments null.
            NetworkHelper.SendShopItemBuy((int)InteriorData.BuildingId.id, furnitureDP.slotNo, "furniture",
                furnitureDP.refId, InteriorData.BuildingInteriorRef.Grade, currencyType, price, null, null);
        }

        // Runs in every case, so this popup always closes after a buy attempt.
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    public void OnClickBack() {
        // Clicks are ignored while the popup is not expanded.
        if (!IsExpanded()) {
            return;
        }

        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    void OnNavigateBack() {
        OnClickBack();
    }
}
