/*
 * Fills one reusable scroll-view cell from a StoreItemData and forwards its touches. UpdateData
 * picks one of two layouts. The pick layout shows owned counts and, for artifacts and specialties,
 * a gauge against the quantity from the first ThemeShopExchange record whose ItemID matches. The
 * store layout shows price, storage, area, field point and a new badge, filled in only for
 * artifacts. Both layouts switch child objects on or off by fixed paths under "Child". Press and
 * release show and hide a type-specific tooltip. Clicks and exchange requests go to the nearest
 * PropStoreWidget ancestor.
 */
using System;
using UnityEngine;
using QuavaRix;
using Blueprint = QuavaRix.Blueprint;

public class PropStoreSlot : UIReuseScrollViewCell 
{
    /// <summary>
    /// Receives the item icon in both layouts, chosen per StoreItemType.
    /// </summary>
    public UITexture propTexture;
    /// <summary>
    /// Replaced on every UpdateData call; the press, click and exchange handlers read this value,
    /// so they act on the last bound item.
    /// </summary>
    public StoreItemData itemData;
    /// <summary>
    /// Sprite names written into the price and point icons by UpdateStoreView.
    /// </summary>
    private const string coinIcon = "Main_BgWealth_IcGoldB";
    private const string heartIcon = "Main_BgWealth_IcHeartB";
    private const string crystalIcon = "Main_BgWealth_IcDiaB";
    private const string fieldPoint = "Main_BgWealth_IcHappyB3";
    private const string interiorPoint = "Main_BgWealth_IcHappyB4";
    private const string blockPoint = "Block_Point";

    public override void UpdateData(IReuseCellData cellData)
    {
        itemData = cellData as StoreItemData;
        // A PickItemId of 0 means the normal store layout; any other value selects the pick
        // layout.
        if (itemData.PickItemId != 0)
        {
            UpdatePickView();
        }
        else 
        {
            UpdateStoreView();
        }
    }

    /// <summary>
    /// Switches off the store-only children first, then lets the type branch below set the Gauge,
    /// Exchange and Storage children and the icon.
    /// </summary>
    private void UpdatePickView()
    {
        transform.Find("Child/BG/Pick").gameObject.SetActive(true);
        transform.Find("Child/BG/Normal").gameObject.SetActive(false);
        transform.Find("Child/BG/Focus").gameObject.SetActive(false);
        transform.Find("Child/BG/Info").gameObject.SetActive(false);
        transform.Find("Child/New").gameObject.SetActive(false);
        transform.Find("Child/Ticket").gameObject.SetActive(false);
        transform.Find("Child/Grade").gameObject.SetActive(false);
        transform.Find("Child/FameIcons").gameObject.SetActive(false);
        transform.Find("Child/Price").gameObject.SetActive(false);
        // This starting value is overwritten by the ARTIFACT, SPECIALTY, TICKET and STUFF
        // branches, so it only holds as shown for COIN and HEART, which stay hidden.
        transform.Find("Child/Storage").gameObject.SetActive(itemData.StoreItemType != StoreItemType.COIN && itemData.StoreItemType != StoreItemType.HEART);
        // The name label is shown for every type except artifacts and specialties.
        transform.Find("Child/Label").gameObject.SetActive(itemData.StoreItemType != StoreItemType.ARTIFACT && itemData.StoreItemType != StoreItemType.SPECIALTY);
        transform.Find("Child/Floor").gameObject.SetActive(false);
        transform.Find("Child/Area").gameObject.SetActive(false);
        transform.Find("Child/Point").gameObject.SetActive(false);
        transform.Find("Child/BlockCost").gameObject.SetActive(false);
        transform.Find("Child/InteriorCost").gameObject.SetActive(false);
        transform.Find("Child/Light").gameObject.SetActive(itemData.StoreItemType == StoreItemType.SPECIALTY);

        if (itemData.StoreItemType == StoreItemType.ARTIFACT)
        {
            Blueprint.Artifact artifactEntity = BlueprintStorage.Instance.Tables.Artifact[itemData.ItemRefId];
            propTexture.mainTexture = ResourceHelper.GetFieldDecoIconTextureByName(artifactEntity.BundleNumber, artifactEntity.Exterior);

            // Counts the displayed artifact itself; the PickItemId count below is a separate
            // figure for the badge.
            int itemCount = ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(artifactEntity.ID);
            int maxItemCount = FindThemeShopExchange();
            transform.Find("Child/Gauge").gameObject.SetActive(true);
            // Example: 3 owned against an exchange quantity of 10 fills the slider to 0.3, shows
            // "3/10" and hides Exchange. If no exchange record matches, maxItemCount is 0; the
            // float division then gives infinity or NaN instead of throwing, and Exchange shows
            // because any count is at least 0.
            transform.Find("Child/Gauge").GetComponent<UISlider>().value = (float)itemCount / (float)maxItemCount;
            transform.Find("Child/Gauge/Rate").GetComponent<UILabel>().text = itemCount.ToNumberString() + "/" + maxItemCount.ToNumberString();
            transform.Find("Child/Exchange").gameObject.SetActive(itemCount >= maxItemCount);

            int itemPickedCount = ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(itemData.PickItemId);
            // The badge shows the picked-item count only when it is positive and the exchange
            // threshold is not yet reached.
            transform.Find("Child/Storage").gameObject.SetActive(itemPickedCount > 0 && itemCount < maxItemCount);
            transform.Find("Child/Storage/Label").GetComponent<UILabel>().text = itemPickedCount.ToNumberString();
        }
        else if (itemData.StoreItemType == StoreItemType.SPECIALTY)
        {
            Blueprint.Specialty specialtyEntity = BlueprintStorage.Instance.Tables.Specialty[itemData.ItemRefId];
            // On a missing row the method returns after the shared toggles above, so Gauge and
            // Exchange keep whatever state a previous binding of this reused cell left.
            if (specialtyEntity == null)
                return;

            propTexture.mainTexture = ResourceHelper.GetFieldDecoIconTextureByName(specialtyEntity.BundleNumber, specialtyEntity.Exterior);

            // Same gauge logic as the artifact branch, but counted with the specialty-maker
            // counter.
            int itemCount = ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedSpecialtyMakerCount(specialtyEntity.ID);
            int maxItemCount = FindThemeShopExchange();
            transform.Find("Child/Gauge").gameObject.SetActive(true);
            transform.Find("Child/Gauge").GetComponent<UISlider>().value = (float)itemCount / (float)maxItemCount;
            transform.Find("Child/Gauge/Rate").GetComponent<UILabel>().text = itemCount.ToNumberString() + "/" + maxItemCount.ToNumberString();
            transform.Find("Child/Exchange").gameObject.SetActive(itemCount >= maxItemCount);

            int itemPickedCount = ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedSpecialtyMakerCount(itemData.PickItemId);
            transform.Find("Child/Storage").gameObject.SetActive(itemPickedCount > 0 && itemCount < maxItemCount);
            transform.Find("Child/Storage/Label").GetComponent<UILabel>().text = itemPickedCount.ToNumberString();
        }
        else if (itemData.StoreItemType == StoreItemType.TICKET)
        {
            propTexture.mainTexture = ResourceHelper.GetTicketIconTextureById(itemData.ItemRefId);

            // The ticket count comes straight from the avatar's ticket storage; tickets get no
            // gauge or exchange button.
            int itemCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(itemData.ItemRefId);
            transform.Find("Child/Storage").gameObject.SetActive(itemCount > 0);
            transform.Find("Child/Storage/Label").GetComponent<UILabel>().text = itemCount.ToString();

            transform.Find("Child/Gauge").gameObject.SetActive(false);
            transform.Find("Child/Exchange").gameObject.SetActive(false);
        }
        else if (itemData.StoreItemType == StoreItemType.STUFF)
        {
            Blueprint.Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[itemData.ItemRefId];
            propTexture.mainTexture = ResourceHelper.GetItemIconTextureByName(stuff.Name);
            // Stays 0 for stuff types other than Silo and Barn, which hides the storage badge.
            int itemCount = 0;
            if (stuff.Type == Blueprint.StuffType.Silo)
            {
                itemCount = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(stuff.ID);
            }
            else if (stuff.Type == Blueprint.StuffType.Barn)
            {
                itemCount = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(stuff.ID);
            }

            transform.Find("Child/Storage").gameObject.SetActive(itemCount > 0);
            transform.Find("Child/Storage/Label").GetComponent<UILabel>().text = itemCount.ToString();
            transform.Find("Child/Gauge").gameObject.SetActive(false);
            transform.Find("Child/Exchange").gameObject.SetActive(false);
        }
        else if (itemData.StoreItemType == StoreItemType.COIN)
        {
            // Coin and heart use fixed icon names and show no count, since Storage stays hidden
            // for them.
            propTexture.mainTexture = ResourceHelper.GetItemIconTextureByName("Coin");
            transform.Find("Child/Gauge").gameObject.SetActive(false);
            transform.Find("Child/Exchange").gameObject.SetActive(false);
        }
        else if (itemData.StoreItemType == StoreItemType.HEART)
        {
            propTexture.mainTexture = ResourceHelper.GetItemIconTextureByName("Heart");
            transform.Find("Child/Gauge").gameObject.SetActive(false);
            transform.Find("Child/Exchange").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Scans the ThemeShopExchange records in enumeration order and returns ItemQty from the first
    /// record whose ItemID equals this slot's ItemRefId, or 0 when none matches.
    /// </summary>
    private int FindThemeShopExchange()
    {
        foreach (var pair in BlueprintStorage.Instance.Tables.ThemeShopExchange.Records)
        {
            if (itemData.ItemRefId == pair.Value.ItemID)
            {
                return pair.Value.ItemQty;
            }
        }
        return 0;
    }

    /// <summary>
    /// Resets every optional child, then shows Normal or Focus according to Selected. Only
    /// artifacts refill the icon, price and New badge; other types keep what this reused cell
    /// showed before.
    /// </summary>
    void UpdateStoreView()
    {
        transform.Find("Child/BG/Pick").gameObject.SetActive(false);
        transform.Find("Child/BG/Normal").gameObject.SetActive(!itemData.Selected);
        transform.Find("Child/BG/Focus").gameObject.SetActive(itemData.Selected);
        transform.Find("Child/BG/Info").gameObject.SetActive(true);
        transform.Find("Child/Price").gameObject.SetActive(true);
        transform.Find("Child/Label").gameObject.SetActive(false);
        transform.Find("Child/Grade").gameObject.SetActive(false);
        transform.Find("Child/FameIcons").gameObject.SetActive(false);
        transform.Find("Child/Floor").gameObject.SetActive(false);
        transform.Find("Child/Storage").gameObject.SetActive(false);
        transform.Find("Child/Area").gameObject.SetActive(false);
        transform.Find("Child/Point").gameObject.SetActive(false);
        transform.Find("Child/BlockCost").gameObject.SetActive(false);
        transform.Find("Child/InteriorCost").gameObject.SetActive(false);
        transform.Find("Child/Gauge").gameObject.SetActive(false);
        transform.Find("Child/Exchange").gameObject.SetActive(false);

        UISprite iconSprite = transform.Find("Child/Price/Icon").GetComponent<UISprite>();
        UILabel priceLabel = transform.Find("Child/Price/Label").GetComponent<UILabel>();

        // Only artifacts are filled in here; for other types the price icon and label keep earlier
        // values.
        if (itemData.StoreItemType == StoreItemType.ARTIFACT)
        {
            Blueprint.Artifact artifactEntity = BlueprintStorage.Instance.Tables.Artifact[itemData.ItemRefId];
            propTexture.mainTexture = ResourceHelper.GetFieldDecoIconTextureByName(artifactEntity.BundleNumber, artifactEntity.Exterior);

            // The first nonzero price wins, in the order crystal, heart, coin. Example: crystal 0,
            // heart 50, coin 1000 shows the heart icon and 50. If all three are 0 the label is
            // emptied and the icon keeps its previous sprite.
            if (artifactEntity.PriceCrystal != 0)
            {
                iconSprite.spriteName = crystalIcon;
                priceLabel.text = artifactEntity.PriceCrystal.ToNumberString();
            }
            else if (artifactEntity.PriceHeart != 0)
            {
                iconSprite.spriteName = heartIcon;
                priceLabel.text = artifactEntity.PriceHeart.ToNumberString();
            }
            else if (artifactEntity.PriceCoin != 0)
            {
                iconSprite.spriteName = coinIcon;
                priceLabel.text = artifactEntity.PriceCoin.ToNumberString();
            }
            else
            {
                priceLabel.text = string.Empty;
            }
            
            // Resizes the widget to the pixel size of the sprite just assigned, since the three
            // currency sprites can differ in size.
            iconSprite.MakePixelPerfect();
            
            int itemCount = ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(artifactEntity.ID);
            // In the store layout the badge shows how many unused copies of this artifact the
            // avatar already owns.
            transform.Find("Child/Storage").gameObject.SetActive(itemCount > 0);
            transform.Find("Child/Storage/Label").GetComponent<UILabel>().text = itemCount.ToString();

            transform.Find("Child/Area").gameObject.SetActive(true);
            UILabel areaCostLabel = transform.Find("Child/Area/Label").GetComponent<UILabel>();
            // Footprint written as width X depth; an Area of 2 by 3 gives "2X3".
            areaCostLabel.text = artifactEntity.Area.X.ToString() + "X" + artifactEntity.Area.Y.ToString();

            transform.Find("Child/Point").gameObject.SetActive(true);
            transform.Find("Child/Point/Icon").GetComponent<UISprite>().spriteName = fieldPoint;
            UILabel pointLabel = transform.Find("Child/Point/Label").GetComponent<UILabel>();
            pointLabel.text = artifactEntity.FieldPoint.ToNumberString();

            // The New badge follows the artifact's Tag flag; it is not reset for other types in
            // this layout.
            transform.Find("Child/New").gameObject.SetActive(artifactEntity.Tag);
        }
    }

    private void UpdateFameIcon(int fameRefID)
    {
        if (fameRefID == 0)
            return;
    }

    public void OnPressSlot()
    {
        // Any open tooltip is closed first, so only one follows the finger.
        HideTooltip();
        // Artifacts and specialties share the prop-action tooltip with different identifier types;
        // stuff and tickets share the storage tooltip; coin and heart open nothing.
        if (itemData.StoreItemType == StoreItemType.ARTIFACT)
        {
            (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Prop Action") as TooltipPropAction).UpdateView(itemData.ItemRefId, 
                this.transform, IdentifierType.FieldDeco, true);
        }
        else if (itemData.StoreItemType == StoreItemType.STUFF)
        {
            (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem).UpdateView(itemData.ItemRefId, 
                this.transform, StorageType.Stuff, true);
        }
        else if (itemData.StoreItemType == StoreItemType.TICKET)
        {
            (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem).UpdateView(itemData.ItemRefId, 
                this.transform, StorageType.Ticket, true);
        }
        else if (itemData.StoreItemType == StoreItemType.SPECIALTY)
        {
            (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Prop Action") as TooltipPropAction).UpdateView(itemData.ItemRefId, 
                this.transform, IdentifierType.SpecialtyMaker, true);
        }
    }

    void HideTooltip()
    {
        // Hides all three tooltip widgets without checking which one is open, including the
        // equipment tooltip that OnPressSlot never opens.
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Prop Action");
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Equipment");
    }

    public void OnReleaseSlot()
    {
        HideTooltip();
    }

    public void OnClickSlot()
    {
        // Hands the whole cell data to the owning widget, which decides what the selection does.
        GetComponentInParent<PropStoreWidget>().OnClickStoreItemSlot(itemData);
    }

    /// <summary>
    /// Uses the same record match as FindThemeShopExchange but sends the record's ID with this
    /// slot's GameObject; if no record matches, nothing is sent.
    /// </summary>
    public void OnClickExchange()
    {
        foreach (var pair in BlueprintStorage.Instance.Tables.ThemeShopExchange.Records)
        {
            if (itemData.ItemRefId == pair.Value.ItemID)
            {
                GetComponentInParent<PropStoreWidget>().OnClickExchange(pair.Value.ID, this.gameObject);
                break;
            }
        }
    }
}
