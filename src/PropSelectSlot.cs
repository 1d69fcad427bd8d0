/*
 * Renders one selectable prop in a reusable scroll list and starts placement when the player drags
 * it upward. UpdateData resets all per-item state and views, then branches on the prop's
 * IdentifierType to a per-type setup method. That method loads blueprint data, sets the icon and
 * name, and calls the shared helpers SetLevelPrice or SetLevelPriceOPenType, SetFPLimit,
 * SetLimitView and SetCount. Those helpers set the level, field point and count flags, which
 * UpdateView combines into possiblePlace at the end. The press, release, click and drag-out
 * handlers feed isPressed and the start position. Update turns a held press into a description
 * tooltip and an upward drag into a UIStatePlaceOutdoor state that carries the stored prices.
 */
using QuavaRix.Blueprint;
using UnityEngine;

public class PropSelectSlot : UIReuseScrollViewCell
{
    public UITexture propTexture;
    public UnityEngine.GameObject levelLockView;
    public UnityEngine.GameObject fieldPointView;
    public UnityEngine.GameObject blockCostView;
    public UnityEngine.GameObject collectedView;
    public UnityEngine.GameObject priceView;
    public UILabel propName;
    public UILabel propCount;
    public UnityEngine.GameObject newView;

    /// <summary>
    /// Set on each UpdateView and null until the first bind, which GetRefId checks for.
    /// </summary>
    private PropInfoData propInfo;

    private int avatarLevel;
    /// <summary>
    /// Cost handed to the placement state; left at zero when the player already owns unused copies.
    /// </summary>
    private int priceCoin, priceCrystal, priceHeart;

    /// <summary>
    /// Tint applied to a level-locked icon on top of the grayscale material.
    /// </summary>
    private readonly Color32 disabledIconColor = new Color32(189, 217, 240, 255);
    /// <summary>
    /// Field point label text and outline colors for an unmet requirement versus a met one.
    /// </summary>
    private readonly Color32 disableFontColor = new Color32(255, 0, 0, 255);
    private readonly Color32 disableOutColor = new Color32(255, 255, 255, 255);
    private readonly Color32 enableFontColor = new Color32(255, 255, 255, 255);
    private readonly Color32 enableOutColor = new Color32(0, 0, 0, 255);

    /// <summary>
    /// Each of these blocks placement; UpdateView combines them into possiblePlace.
    /// </summary>
    private bool isLevelLock, isFPLimit, isCountLimit;
    private bool possiblePlace;
    private bool isPressed;

    /// <summary>
    /// Touch position recorded on press; Update measures the drag distance from it.
    /// </summary>
    private Vector3 screenPos;
    private float yDelta, xDelta;
    private bool isShowTooltip;
    /// <summary>
    /// Seconds held since the press, accumulated in Update until the description tooltip appears.
    /// </summary>
    private float timeDelta;

    /// <summary>
    /// Field point requirement passed to the point-lack tooltip.
    /// </summary>
    private int fieldPointLimit;

    /// <summary>
    /// cellData must be a PropCellData, because the cast otherwise yields null and reading Data
    /// throws.
    /// </summary>
    public override void UpdateData(IReuseCellData cellData)
    {
        var data = cellData as PropCellData;
        UpdateView(data.Data);
    }

    private void UpdateView(PropInfoData propInfo)
    {
        // The avatar level is read on every bind, so lock checks reflect the current level.
        this.avatarLevel = DataManager.Instance.GetMyAvatar().Level;
        this.propInfo = propInfo;

        // The same cell is rebound to different items, so every flag, price and optional view is
        // reset here and nothing carries over from the previous item.
        this.isPressed = false;
        this.isCountLimit = false;
        this.isFPLimit = false;
        this.isLevelLock = false;
        this.fieldPointLimit = 0;
        this.priceCoin = 0;
        this.priceCrystal = 0;
        this.priceHeart = 0;
        this.propCount.gameObject.SetActive(false);
        this.levelLockView.SetActive(false);
        this.fieldPointView.SetActive(false);
        this.collectedView.SetActive(false);
        this.priceView.SetActive(false);
        this.newView.SetActive(false);

        // A type without a matching case keeps only the reset state, so possiblePlace comes out
        // true.
        switch (propInfo.idType)
        {
            case IdentifierType.Farm:
                SetFarmSlot();
                // The new badge shows while more copies can be placed than are in the field, for
                // example 2 possible and 1 placed.
                this.newView.SetActive(propInfo.possibleCount > propInfo.inFieldCount);
                break;
            case IdentifierType.Tree:
                SetTreeSlot();
                this.newView.SetActive(propInfo.possibleCount > propInfo.inFieldCount);
                break;
            case IdentifierType.Ranch:
                SetRanchSlot();
                this.newView.SetActive(propInfo.possibleCount > propInfo.inFieldCount);
                break;
            case IdentifierType.Livestock:
                SetLiveStockSlot();
                this.newView.SetActive(propInfo.possibleCount > propInfo.inFieldCount);
                break;
            case IdentifierType.FieldDeco:
                SetFieldDecoSlot();
                break;
            case IdentifierType.SpecialtyMaker:
                SetSpecialtyMakerSlot();
                break;
            case IdentifierType.Factory:
                SetFactorySlot();
                this.newView.SetActive(propInfo.possibleCount > propInfo.inFieldCount);
                break;
            case IdentifierType.Aquarium:
                SetAquariumSlot();
                this.newView.SetActive(propInfo.possibleCount > propInfo.inFieldCount);
                break;
            case IdentifierType.Laboratory:
                SetLaboratorySlot();
                this.newView.SetActive(propInfo.possibleCount > propInfo.inFieldCount);
                break;
            case IdentifierType.Facility:
                SetFacilitySlot();
                break;
        }

        // Drag placement is allowed only when the setup above set none of the three limits.
        possiblePlace = !isLevelLock && !isFPLimit && !isCountLimit;
    }

    /// <summary>
    /// Clearing the material and restoring white undoes the grayscale left by an earlier locked
    /// item that used this cell.
    /// </summary>
    private void SetPropTexture(Texture texture)
    {
        propTexture.enabled = true;
        propTexture.material = null;
        propTexture.mainTexture = texture;
        propTexture.color = Color.white;
    }

    private void SetFarmSlot()
    {
        // Farm always passes level limit 1, so it locks only when the avatar level is below 1.
        Farm info = BlueprintStorage.Instance.Tables.Farm[propInfo.refId];
        SetPropTexture(ResourceHelper.GetPropIconTextureByName(-1, info.Exterior));
        propName.text = info.L10N().ExtName;
        SetLevelPrice(1, info.Price);

        if (isLevelLock)
        {
            // A new grayscale material is built each time a locked item is bound; the next
            // SetPropTexture call drops it.
            propTexture.material = new Material(Shader.Find("Unlit/Transparent Grayscaled"));
            propTexture.material.SetFloat("_Ratio", 0.9f);
            propTexture.color = disabledIconColor;
        }

        // SetLimitView must come after the price setup because it reads isLevelLock.
        SetLimitView();
        SetCount();
    }

    private void SetTreeSlot()
    {
        QuavaRix.Blueprint.Tree info = BlueprintStorage.Instance.Tables.Tree[propInfo.refId];
        SetPropTexture(ResourceHelper.GetPropIconTextureByName(info.BundleNumber, info.Name));
        propName.text = info.L10N().ExtName;
        SetLevelPrice(info.LevLimit, info.Price);

        if (isLevelLock)
        {
            propTexture.material = new Material(Shader.Find("Unlit/Transparent Grayscaled"));
            propTexture.material.SetFloat("_Ratio", 0.9f);
            propTexture.color = disabledIconColor;
        }

        SetLimitView();
        SetCount();
    }

    private void SetRanchSlot()
    {
        Ranch info = BlueprintStorage.Instance.Tables.Ranch[propInfo.refId];
        SetPropTexture(ResourceHelper.GetPropIconTextureByName(info.BundleNumber, info.Exterior));
        propName.text = info.L10N().ExtName;

        // The ranch cost and unlock level come from a per-copy open list rather than a single
        // table price.
        SetLevelPriceOPenType(BlueprintStorage.Instance.GetRanchOpenValue(info.ID));

        if (isLevelLock)
        {
            propTexture.material = new Material(Shader.Find("Unlit/Transparent Grayscaled"));
            propTexture.material.SetFloat("_Ratio", 0.9f);
            propTexture.color = disabledIconColor;
        }

        SetLimitView();
        SetCount();
    }

    public void SetLiveStockSlot()
    {
        Livestock info = BlueprintStorage.Instance.Tables.Livestock[propInfo.refId];
        SetPropTexture(ResourceHelper.GetItemIconTextureByName(info.Name));
        propName.text = info.L10N().ExtName;
        // The livestock price is computed by a helper rather than read straight from the table.
        SetLevelPrice(info.LevLimit, DataHelper.calcCurrentLiveStockPrice(info));

        if (isLevelLock)
        {
            propTexture.material = new Material(Shader.Find("Unlit/Transparent Grayscaled"));
            propTexture.material.SetFloat("_Ratio", 0.9f);
            propTexture.color = disabledIconColor;
        }

        SetLimitView();
        SetCount();
    }

    private void SetFieldDecoSlot()
    {
        Artifact info = BlueprintStorage.Instance.Tables.Artifact[propInfo.refId];
        SetPropTexture(ResourceHelper.GetFieldDecoIconTextureByName(info.BundleNumber, info.Exterior));
        propName.text = info.L10N().ExtName;

        // Copies that are owned but not yet placed go down for free, so the price and level lock
        // are skipped in that case.
        int unUsedItemCount = DataManager.Instance.GetMyAvatar().GetUnusedArtifactItemCount(info.ID);
        if (unUsedItemCount == 0)
        {
            SetLevelPrice(info.LevLimit, info.PriceCoin, info.PriceCrystal, info.PriceHeart);

            if (isLevelLock)
            {
                propTexture.material = new Material(Shader.Find("Unlit/Transparent Grayscaled"));
                propTexture.material.SetFloat("_Ratio", 0.9f);
                propTexture.color = disabledIconColor;
            }
        }
        else
        {
            this.priceView.SetActive(false);
            this.levelLockView.SetActive(false);
            this.collectedView.SetActive(true);
            // Decorations hide the Level child that specialty makers use to show grade.
            this.collectedView.transform.Find("Level").gameObject.SetActive(false);
            this.collectedView.transform.FindChild("Label").GetComponent<UILabel>().text = unUsedItemCount.ToString();

            this.possiblePlace = true;
            this.priceCoin = 0;
            this.priceCrystal = 0;
            this.priceHeart = 0;
        }

        if (isLevelLock)
        {
            propTexture.material = new Material(Shader.Find("Unlit/Transparent Grayscaled"));
            propTexture.material.SetFloat("_Ratio", 0.9f);
            propTexture.color = disabledIconColor;
        }

        // There is no SetCount here, so decoration slots never show a placed counter.
        SetLimitView();
    }

    private void SetSpecialtyMakerSlot()
    {
        Specialty info = BlueprintStorage.Instance.Tables.Specialty[propInfo.refId];
        SetPropTexture(ResourceHelper.GetFieldDecoIconTextureByName(info.BundleNumber, info.Exterior));
        propName.text = info.L10N().ExtName;

        int unUsedItemCount = DataManager.Instance.GetMyAvatar().GetUnusedSpecialtyMakerCount(info.ID);
        if (unUsedItemCount == 0)
        {
            SetLevelPrice(info.LevLimit, info.PriceCoin, info.PriceCrystal, info.PriceHeart);
        }
        else
        {
            this.priceView.SetActive(false);
            this.levelLockView.SetActive(false);
            this.collectedView.SetActive(true);
            this.collectedView.transform.FindChild("Label").GetComponent<UILabel>().text = unUsedItemCount.ToString();
            this.collectedView.transform.Find("Level").gameObject.SetActive(true);
            // Shows the maker's grade next to the count of unused copies.
            this.collectedView.transform.Find("Level/Label").GetComponent<UILabel>().text = info.Grade.ToString();
            
            this.possiblePlace = true;
            this.priceCoin = 0;
            this.priceCrystal = 0;
            this.priceHeart = 0;
        }

        if (isLevelLock)
        {
            propTexture.material = new Material(Shader.Find("Unlit/Transparent Grayscaled"));
            propTexture.material.SetFloat("_Ratio", 0.9f);
            propTexture.color = disabledIconColor;
        }

        SetLimitView();
    }

    private void SetFactorySlot()
    {
        Factory info = BlueprintStorage.Instance.Tables.Factory[propInfo.refId];
        SetPropTexture(ResourceHelper.GetFactoryIconTextureByName(info.BundleNumber, info.Name));
        propName.text = info.L10N().ExtName;
        SetLevelPriceOPenType(BlueprintStorage.Instance.GetFactoryOpenValue(info.ID));

        // The field point requirement applies only to the first two copies: inFieldCount 0 uses
        // FieldPointLimit1, 1 uses FieldPointLimit2, and 2 or more leaves isFPLimit false.
        if (!isLevelLock)
        {
            if (propInfo.inFieldCount == 0)
            {
                SetFPLimit(info.FieldPointLimit1);
            }
            else if (propInfo.inFieldCount == 1)
            {
                SetFPLimit(info.FieldPointLimit2);
            }
        }

        if (isLevelLock)
        {
            propTexture.material = new Material(Shader.Find("Unlit/Transparent Grayscaled"));
            propTexture.material.SetFloat("_Ratio", 0.9f);
            propTexture.color = disabledIconColor;
        }

        SetLimitView();
        SetCount();
    }

    private void SetAquariumSlot()
    {
        Aquarium info = BlueprintStorage.Instance.Tables.Aquarium[propInfo.refId];
        propName.text = info.L10N().ExtName;

        // When a building of this group already exists, the price, lock and field point views are
        // hidden and isLevelLock stays false.
        if (DataManager.Instance.ExistAquarium(info.GroupID) == 0)
        {
            SetFPLimit(info.FieldPointLimit);
            SetLevelPrice(info.LevLimit, info.Price);
        }
        else
        {
            this.collectedView.SetActive(false);
            this.priceView.SetActive(false);
            this.levelLockView.SetActive(false);
            this.fieldPointView.SetActive(false);
        }

        SetPropTexture(ResourceHelper.GetBuildingExteriorIconTextureByName(info.BundleNumber, info.Exterior));

        if (isLevelLock)
        {
            propTexture.material = new Material(Shader.Find("Unlit/Transparent Grayscaled"));
            propTexture.material.SetFloat("_Ratio", 0.9f);
            propTexture.color = disabledIconColor;
        }

        SetLimitView();
        SetCount();
    }
    
    private void SetLaboratorySlot()
    {
        Laboratory info = BlueprintStorage.Instance.Tables.Laboratory[propInfo.refId];
        propName.text = info.L10N().ExtName;

        // Same rule as the aquarium slot, keyed by the laboratory group.
        if (DataManager.Instance.ExistLaboratory(info.GroupID) == 0)
        {
            SetFPLimit(info.FieldPointLimit);
            SetLevelPrice(info.LevLimit, info.Price);
        }
        else
        {
            this.collectedView.SetActive(false);
            this.priceView.SetActive(false);
            this.levelLockView.SetActive(false);
            this.fieldPointView.SetActive(false);
        }

        SetPropTexture(ResourceHelper.GetBuildingExteriorIconTextureByName(info.BundleNumber, info.Exterior));

        if (isLevelLock)
        {
            propTexture.material = new Material(Shader.Find("Unlit/Transparent Grayscaled"));
            propTexture.material.SetFloat("_Ratio", 0.9f);
            propTexture.color = disabledIconColor;
        }

        SetLimitView();
        SetCount();
    }

    private void SetFacilitySlot()
    {
        Facility info = BlueprintStorage.Instance.Tables.Facility[propInfo.refId];
        // Facility skips SetLimitView, so only the lock view set by SetLevelPrice appears.
        SetLevelPrice(info.LevLimit, info.PriceCoin, info.PriceCrystal, info.PriceHeart);
        SetPropTexture(ResourceHelper.GetFieldDecoIconTextureByName(info.BundleNumber, info.Exterior));
        propName.text = info.L10N().ExtName;

        if (isLevelLock)
        {
            propTexture.material = new Material(Shader.Find("Unlit/Transparent Grayscaled"));
            propTexture.material.SetFloat("_Ratio", 0.9f);
            propTexture.color = disabledIconColor;
        }

        SetCount();
    }

    /// <summary>
    /// Stores the prices for placement and shows one icon per nonzero currency. The label shows
    /// their sum, so coin 0, crystal 5 and heart 0 shows 5 with only the crystal icon. The slot
    /// locks when avatarLevel is below levelLimit; level 9 against limit 10 locks and swaps the
    /// price view for the lock view.
    /// </summary>
    private void SetLevelPrice(short levelLimit, int coin, int crystal = 0, int heart = 0)
    {
        this.priceCoin = coin;
        this.priceCrystal = crystal;
        this.priceHeart = heart;

        this.priceView.transform.FindChild("IconCoin").gameObject.SetActive(priceCoin != 0);
        this.priceView.transform.FindChild("IconCrystal").gameObject.SetActive(priceCrystal != 0);
        this.priceView.transform.FindChild("IconHeart").gameObject.SetActive(priceHeart != 0);

        this.isLevelLock = (avatarLevel < levelLimit);
        this.levelLockView.transform.FindChild("Level").GetComponent<UILabel>().text = StringUtil.GetLevel(levelLimit);

        int price = priceCoin + priceCrystal + priceHeart;
        this.priceView.transform.FindChild("Label").GetComponent<UILabel>().text = price.ToNumberString();

        this.levelLockView.SetActive(isLevelLock);
        this.priceView.SetActive(!isLevelLock);
    }

    /// <summary>
    /// Picks the open-list entry for the relevant copy and shows its level and coin cost.
    /// </summary>
    private void SetLevelPriceOPenType(System.Collections.Generic.List<BlueprintStorage.OpenLevelLimit> openLevList)
    {
        // Every entry here is both unlocked and placed, so nothing is left to open. Returning
        // leaves the views hidden by UpdateView's reset and isLevelLock false.
        if ((openLevList.Count == propInfo.possibleCount) && openLevList.Count == propInfo.inFieldCount)
        {
            // 더이상 없는 건물이면 처리하지 않음
            return;
        }

        BlueprintStorage.OpenLevelLimit openLev = null;
        // When all unlocked copies are placed, the entry at inFieldCount is the next one to
        // unlock: 3 entries, 2 possible and 2 placed picks index 2. Otherwise the last unlocked
        // entry, at possibleCount minus 1, is used: 2 possible and 1 placed picks index 1. A
        // possibleCount of 0 falls back to index 0.
        if (propInfo.possibleCount == propInfo.inFieldCount)
        {
            openLev = openLevList[propInfo.inFieldCount];
        }
        else
        {
            if(propInfo.possibleCount == 0)
            {
                openLev = openLevList[propInfo.possibleCount];
            }
            else
            {
                openLev = openLevList[propInfo.possibleCount - 1];
            }
        }

        this.levelLockView.transform.FindChild("Level").GetComponent<UILabel>().text = StringUtil.GetLevel(openLev.level);
        this.isLevelLock = (avatarLevel < openLev.level);

        this.priceView.transform.FindChild("Label").GetComponent<UILabel>().text = openLev.cost.ToNumberString();

        // Open costs are shown in coin only.
        this.priceView.transform.FindChild("IconCoin").gameObject.SetActive(true);
        this.priceView.transform.FindChild("IconCrystal").gameObject.SetActive(false);
        this.priceView.transform.FindChild("IconHeart").gameObject.SetActive(false);

        this.levelLockView.SetActive(isLevelLock);

        // 더이상 없는 건물이면 금액 보여주지 않음
        if( (openLevList.Count > propInfo.possibleCount) && (propInfo.possibleCount == propInfo.inFieldCount))
        {
            // Reached when more entries exist than are unlocked and all unlocked copies are
            // placed, for example 3 entries, 2 possible and 2 placed.
            this.priceView.SetActive(false);
        }
        else
        {
            this.priceView.SetActive(!isLevelLock);
        }

        // Only priceCoin is set; crystal and heart keep the zero from UpdateView's reset.
        this.priceCoin = openLev.cost;
    }

    /// <summary>
    /// Limited only when the requirement exceeds the town's field points, so equal is enough: a
    /// limit of 500 with 500 points passes.
    /// </summary>
    private void SetFPLimit(int fieldPointLimit)
    {
        this.isFPLimit = fieldPointLimit > DataManager.Instance.GetMyTown().FieldPoint;
        this.fieldPointLimit = fieldPointLimit;

        UILabel label = this.fieldPointView.transform.FindChild("Label").GetComponent<UILabel>();
        label.text = fieldPointLimit.ToNumberString();

        // Red text on a white outline marks an unmet requirement; white on black marks a met one.
        if (isFPLimit)
        {
            label.color = disableFontColor;
            label.effectColor = disableOutColor;
        }
        else
        {
            label.color = enableFontColor;
            label.effectColor = enableOutColor;
        }
    }

    /// <summary>
    /// Only ever shows views and relies on UpdateView's reset to hide them. The field point view is
    /// shown only for Factory, Laboratory and Aquarium, the types that call SetFPLimit.
    /// </summary>
    private void SetLimitView()
    {
        if (!isLevelLock && !isFPLimit)
        {
            return;
        }

        this.levelLockView.SetActive(isLevelLock);

        if (propInfo.idType == IdentifierType.Factory ||
            propInfo.idType == IdentifierType.Laboratory ||
            propInfo.idType == IdentifierType.Aquarium)
        {
            this.fieldPointView.SetActive(isFPLimit);
        }
    }

    /// <summary>
    /// Shows placed over possible; 3 / 3 appears in red and sets isCountLimit, which blocks
    /// placement. A possibleCount of 0 shows no counter and leaves the limit false.
    /// </summary>
    private void SetCount()
    {
        if (propInfo.idType == IdentifierType.FieldDeco ||
            propInfo.idType == IdentifierType.SpecialtyMaker)
        {
            return;
        }

        if (propInfo.possibleCount == 0)
        {
            return;
        }

        this.propCount.gameObject.SetActive(true);
        this.propCount.text = propInfo.inFieldCount.ToString() + " / " + propInfo.possibleCount.ToString();
        this.isCountLimit = (propInfo.inFieldCount >= propInfo.possibleCount);
        this.propCount.color = isCountLimit ? Color.red : Color.white;
    }

    /// <summary>
    /// Starts the hold timer and records the touch screen position that Update compares against to
    /// detect an upward drag.
    /// </summary>
    public void OnPressSlot(GameObject slot)
    {
        this.isPressed = true;
        this.timeDelta = 0;

        Camera cam = UICamera.currentCamera;
        Ray ray = new Ray();
        InputManager.Instance.GetCurrentDeveice().TouchInputRay(cam, ref ray, ref screenPos);
        
        // The touch-begin notifications go through JobHelper.Push rather than being called
        // directly here.
        JobHelper.Push(()=>
                       {
                           InputManager.Instance.SetTouchBeginValid();
                           UIManager.Instance.SetTouchBegin(true);
                       });
    }

    /// <summary>
    /// Ends the press, clears the drag deltas and timer, and closes the description tooltip if this
    /// slot opened it.
    /// </summary>
    public void OnReleaseSlot()
    {
        this.isPressed = false;
        this.yDelta = 0;
        this.xDelta = 0;
        this.timeDelta = 0;
        this.HideDescToolTip();
    }

    /// <summary>
    /// Hiding first lets a repeated click reopen the point-lack tooltip on this slot; it opens only
    /// when the field point limit is unmet.
    /// </summary>
    public void OnClickSlot()
    {
        this.HidePointLackToolTip();
        this.ShowPointLackToolTip();
    }

    public void OnDragOutSlot()
    {
        this.HidePointLackToolTip();
    }

    /// <summary>
    /// If the widget is already open, isShowTooltip stays false, so Update keeps retrying each
    /// frame while the press lasts.
    /// </summary>
    private void ShowDescToolTip()
    {
        if (WidgetManager.Instance.IsWidgetActive("Tooltip Prop Action"))
        {
            return;
        }

        isShowTooltip = true;

        TooltipPropAction toolTip = WidgetManager.Instance.ShowWidget("Tooltip Prop Action") as TooltipPropAction;
        toolTip.UpdateView(propInfo.refId, transform, propInfo.idType);
    }

    private void HideDescToolTip()
    {
        // Hides only a tooltip that this slot opened, leaving one opened by another slot alone.
        if (isShowTooltip)
        {
            isShowTooltip = false;

            WidgetManager.Instance.HideWidget("Tooltip Prop Action");
        }
    }

    private void ShowPointLackToolTip()
    {
        if (isFPLimit)
        {
            TooltipFieldPointLack toolTip = WidgetManager.Instance.ShowWidget("Tooltip Point Lack") as TooltipFieldPointLack;
            // Anchors the tooltip to this slot and passes the required field points.
            toolTip.target = this.transform;
            toolTip.limitPoint = this.fieldPointLimit;
        }
    }

    private void HidePointLackToolTip()
    {
        WidgetManager.Instance.HideWidget("Tooltip Point Lack");
    }

    private void Update()
    {
        // A press held past 0.3 seconds opens the description tooltip; once isShowTooltip is set,
        // the timer stops.
        if (isPressed && !isShowTooltip)
        {
            timeDelta += Time.deltaTime;

            if (timeDelta > 0.3f)
            {
                ShowDescToolTip();
            }
        }

        // Drag tracking runs only while the item can be placed.
        if (isPressed && possiblePlace)
        {
            Camera cam = UICamera.currentCamera;
            Vector3 currentPos = Vector3.zero;
            Ray ray = new Ray();
            InputManager.Instance.GetCurrentDeveice().TouchInputRay(cam, ref ray, ref currentPos);
            yDelta = currentPos.y - screenPos.y;
            xDelta = currentPos.x - screenPos.x;

            // Upward movement must exceed 80 after subtracting a tenth of the sideways movement.
            // Up 100 and sideways 50 gives 95 and starts placement, while up 85 and sideways 100
            // gives 75 and does not.
            if (yDelta - Mathf.Abs(xDelta * 0.1f) > 80)
            {
                // Clearing isPressed makes the placement state start only once per press.
                isPressed = false;
                Camera camera = NGUITools.FindCameraForLayer(gameObject.layer);
                // The slot's screen position is handed to the placement state along with the
                // stored prices.
                Vector3 pos = camera.WorldToScreenPoint(transform.position);

                HideDescToolTip();

                if (propInfo.idType == IdentifierType.FieldDeco)
                {
                    // Name plate artifacts are placed under IdentifierType.NamePlate instead of
                    // FieldDeco.
                    Artifact info = BlueprintStorage.Instance.Tables.Artifact[propInfo.refId];

                    // 문패는 따로 처리
                    if (info.Type == ArtifactType.NamePlate)
                    {
                        ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceOutdoor(propInfo.refId, IdentifierType.NamePlate, pos, priceCoin, priceCrystal, priceHeart));
                    }
                    else
                    {
                        ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceOutdoor(propInfo.refId, propInfo.idType, pos, priceCoin, priceCrystal, priceHeart));
                    }
                }
                else
                {
                    ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceOutdoor(propInfo.refId, propInfo.idType, pos, priceCoin, priceCrystal, priceHeart));
                }
            }
        }
    }

    /// <summary>
    /// Returns -1 before any data has been bound.
    /// </summary>
    public int GetRefId()
    {
        if (this.propInfo == null)
        {
            return -1;
        }

        return this.propInfo.refId;
    }
}
