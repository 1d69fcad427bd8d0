/*
 * Shows the next grade of a shop or beauty shop as a construct popup and, on confirm, sends the
 * upgrade request for that building. SetTargetInfo stores the building id, its table reference id
 * and its type. OnUpdateView uses these fields to fill the icon, the name and the level-gated
 * button. OnClickOK uses them to lock the building data until the network callback unlocks it.
 * Both confirm and close return the UI to its basic state.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class BuildingOpenWidget : PopupBaseType1
{
    /// <summary>
    /// Set by SetTargetInfo. OnClickOK reads it to find the building data and, for shops, sends it
    /// as an int in the upgrade request.
    /// </summary>
    private long buildingId;
    private int buildingRefId;
    private IdentifierType buildingType;

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(this.transform.FindChild("Child"));
    }

    /// <summary>
    /// Only the Shop and BeautyShop types are laid out; any other type leaves the view as it was.
    /// </summary>
    protected override void OnUpdateView()
    {    
        if(buildingType == IdentifierType.Shop) {
            ResetLayoutShop();
        }
        else if(buildingType == IdentifierType.BeautyShop) {
            ResetLayoutBeautyShop();
        }
    }

    private void ResetLayoutShop()
    {
        var prevRef = BlueprintStorage.Instance.Tables.Shop[buildingRefId];

        QuavaRix.Blueprint.Shop newRef = null;
        // The next grade is resolved from the current record's shop type and grade. A null result
        // means there is no higher grade, and the method returns with the view unchanged.
        newRef = DataHelper.GetNextGradeShop (prevRef.ShopType, prevRef.Grade);

        if(newRef == null) {
            return;
        }
        transform.Find("Child/Info/Icon").GetComponent<UITexture>().mainTexture = 
            ResourceHelper.GetBuildingExteriorIconTextureByName(newRef.BundleNumber, newRef.Exterior);
        transform.Find("Child/Info/Name").GetComponent<UILabel>().text = newRef.L10N().ExtName;
        transform.Find("Child/Info/Stand/Label").GetComponent<UILabel>().text = newRef.StandCount.ToString();
        
        // The construct button is enabled when the avatar level meets the next grade's LevLimit.
        // With LevLimit 10 and level 9 it is disabled, its text is cleared and the lock shows the
        // required level.
        if(newRef.LevLimit <= ManagerBase<DataManager>.Instance.GetMyAvatar().Level) {
            transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = true;
            transform.Find("Child/Button/Text").GetComponent<UILabel>().text = StringUtil.GetUIString("BTN_Construct");
            transform.Find("Child/Button/LevelLock").gameObject.SetActive(false);
        }
        else {
            transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = false;
            transform.Find("Child/Button/Text").GetComponent<UILabel>().text = string.Empty;
            transform.Find("Child/Button/LevelLock").gameObject.SetActive(true);
            transform.Find("Child/Button/LevelLock/Text").GetComponent<UILabel>().text = StringUtil.GetLevel(newRef.LevLimit);
        }
    }

    private void ResetLayoutBeautyShop()
    {
        var prevRef = BlueprintStorage.Instance.Tables.BeautyShop[buildingRefId];

        QuavaRix.Blueprint.BeautyShop newRef = null;
        // The next grade is found by scanning every record for the same GroupID and a grade one
        // higher, keeping the first match.
        foreach (var pair in BlueprintStorage.Instance.Tables.BeautyShop.Records)
        {
            if (prevRef.GroupID == pair.Value.GroupID && pair.Value.Grade == prevRef.Grade + 1)
            {
                newRef = pair.Value;
                break;
            }
        }
        
        if(newRef == null) {
            return;
        }
        transform.Find("Child/Info/Icon").GetComponent<UITexture>().mainTexture = 
            ResourceHelper.GetBuildingExteriorIconTextureByName(newRef.BundleNumber, newRef.Exterior);
        transform.Find("Child/Info/Name").GetComponent<UILabel>().text = newRef.L10N().ExtName;
        
        if(newRef.LevLimit <= ManagerBase<DataManager>.Instance.GetMyAvatar().Level) {
            transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = true;
            transform.Find("Child/Button/Text").GetComponent<UILabel>().text = StringUtil.GetUIString("BTN_Construct");
            transform.Find("Child/Button/LevelLock").gameObject.SetActive(false);
        }
        else {
            transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = false;
            transform.Find("Child/Button/Text").GetComponent<UILabel>().text = string.Empty;        
            transform.Find("Child/Button/LevelLock").gameObject.SetActive(true);
            transform.Find("Child/Button/LevelLock/Text").GetComponent<UILabel>().text = StringUtil.GetLevel(newRef.LevLimit);
        }
    }

    public void SetTargetInfo(long buildingId, int buildingRefId, IdentifierType buildingType)
    {
        this.buildingId = buildingId;
        this.buildingRefId = buildingRefId;
        this.buildingType = buildingType;
    }

    public void OnClickOK()
    {
        var buildingData = ManagerBase<DataManager>.Instance.GetBuilding(new InstanceID(buildingType, buildingId));
        // The lock is taken before sending and released only in the request callback, so it stays
        // set while the request is in flight.
        buildingData.Lock(true);
        if(buildingType == IdentifierType.Shop) {
            NetworkHelper.SendShopUpgrade((int)buildingId, () => {
                buildingData.Lock(false);
            });
        } else if(buildingType == IdentifierType.BeautyShop) {
            NetworkHelper.SendBeautyShopUpgrade(() => {
                buildingData.Lock(false);
            });
        }
        
        // The popup closes right away, without waiting for the upgrade response.
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    public void OnClickClose()
    {
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    private void OnNavigateBack()
    {
        OnClickClose();    
    }
}
