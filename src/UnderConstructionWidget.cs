/*
 * Shows a countdown popup for an object under construction and lets the player finish it at once
 * for crystals. SetBuildTimeData stores the identity and finish time. OnUpdateView then reads the
 * object's lockable data to enable or disable the finish button, and starts a coroutine that
 * writes the localized name. The coroutine then ticks once per real-time second, refreshing the
 * remaining time and crystal cost until the time runs out and the widget is hidden. Finishing
 * locks the object, shrinks the popup and sends a type-specific complete-now request with the last
 * computed cost; the success callback unlocks it again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using Core;

using QuavaRix.Blueprint;

public class UnderconstructionWidget : PopupBaseType0
{
    public GameObject crystalView;
	public UILabel timeView;
    public UILabel crystalCount;
    public TButtonEnabler tButtonEnabler;

    /// <summary>
    /// Finish time, compared against NetworkManager.Instance.Now; also passed to the crystal cost
    /// calculation.
    /// </summary>
    DateTime buildAt;
    Identity identity;
    ILockable lockableData;
    /// <summary>
    /// Cost last computed by CalcTimeCrystal and sent by OnClickOKCrystal. Unity runs a started
    /// coroutine up to its first yield at once, so this is set as soon as OnUpdateView starts the
    /// loop with time remaining.
    /// </summary>
    int crystal;

    protected override void Awake()
    {
        base.Awake();
        SetupViewTransform(transform.Find("Child"));
    }

    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Does nothing until SetBuildTimeData has supplied an identity, so that call has to come
    /// before the view is updated.
    /// </summary>
    protected override void OnUpdateView()
    {
        if (identity != null)
        {
            lockableData = GetLockable(identity.instanceID);
            if (lockableData != null)
                tButtonEnabler.enableButton = !lockableData.IsLocked();
            StartCoroutine(CalcTimeCrystal());
        }
    }

    /// <summary>
    /// Picks the data store by id type: House, Shop, SlotBuilding, Aquarium and Laboratory use
    /// GetBuilding with the whole InstanceID, Factory uses the raw id, and Facility and Ranch cast
    /// the id to int. Any other type returns null.
    /// </summary>
    ILockable GetLockable(InstanceID instanceID)
    {
        ILockable ret = null;
        switch (instanceID.idType)
        {
        case IdentifierType.House:
        case IdentifierType.Shop:
        case IdentifierType.SlotBuilding:
        case IdentifierType.Aquarium:
        case IdentifierType.Laboratory:
            ret = DataManager.Instance.GetBuilding(instanceID);
            break;

        case IdentifierType.Factory:
            ret = DataManager.Instance.GetFactory(instanceID.id);
            break;

        case IdentifierType.Facility:
            ret = DataManager.Instance.GetFacility((int)instanceID.id);
            break;

        case IdentifierType.Ranch:
            ret = DataManager.Instance.GetRanch((int)instanceID.id);
            break;
        }
        return ret;
    }

    protected override void OnBeginShrink()
    {
    }

    /// <summary>
    /// Goes negative once buildAt has passed.
    /// </summary>
    TimeSpan GetRemainTime()
    {
        return buildAt - NetworkManager.Instance.Now;
    }

    IEnumerator CalcTimeCrystal()
    {
        string name = string.Empty;
        // Same type mapping as GetLockable, but casts to the concrete data type to reach its
        // localized name. Types not listed leave the name empty.
        switch (identity.instanceID.idType)
        {
            case IdentifierType.SlotBuilding:
                name = ((SlotBuildingData)DataManager.Instance.GetBuilding(identity.instanceID)).BuildingRef.L10N().ExtName;
                break;
            case IdentifierType.House:
                name = ((HouseData)DataManager.Instance.GetBuilding(identity.instanceID)).HouseRef.L10N().ExtName;
                break;
            case IdentifierType.Shop:
                name = ((ShopData)DataManager.Instance.GetBuilding(identity.instanceID)).ShopRef.L10N().ExtName;
                break;
            case IdentifierType.Aquarium:
                name = ((AquariumData)DataManager.Instance.GetBuilding(identity.instanceID)).AquariumRef.L10N().ExtName;
                break;
            case IdentifierType.Laboratory:
                name = ((LaboratoryData)DataManager.Instance.GetBuilding(identity.instanceID)).LaboratoryRef.L10N().ExtName;
                break;
            case IdentifierType.Factory:
                name = DataManager.Instance.GetFactory(identity.instanceID.id).FactoryRef.L10N().ExtName;
                break;
            case IdentifierType.Facility:
                name = DataManager.Instance.GetFacility((int)identity.instanceID.id).FacilityRef.L10N().ExtName;
                break;
            case IdentifierType.Ranch:
                name = DataManager.Instance.GetRanch((int)identity.instanceID.id).RanchRef.L10N().ExtName;
                break;
        }
        transform.Find("Child/Name").GetComponent<UILabel>().text = name;

        while (true)
        {
            TimeSpan spanTime = GetRemainTime();

            // The cast truncates, so a span of 0.7 seconds counts as 0 and already hides the
            // popup.
            if ((int)spanTime.TotalSeconds <= 0)
            {
                WidgetManager.Instance.HideWidget("UnderConstruction Widget");
                yield break;
            }

            timeView.text = StringUtil.GetFullTimeSpanString(spanTime);
            // Computed every tick, even when the Free label is shown, and kept in the field for
            // the finish request.
            crystal = DataHelper.CalcCrystalOnSkipBuildTime(buildAt);
            // The comparison is <=, so an avatar exactly at the configured level still gets the
            // Free label.
            if (UIManager.Instance.IsTutorialMode() ||
                DataManager.Instance.GetMyAvatar().Level <= BlueprintStorage.Instance.GetConstantInt(ConstantType.FreePlayFactoryCompleteNowLevel))
            {
                crystalCount.gameObject.SetActive(false);
                crystalCount.transform.parent.Find("Free").gameObject.SetActive(true);
            }
            else
            {
                crystalCount.gameObject.SetActive(true);
                crystalCount.text = crystal.ToNumberString();
                crystalCount.transform.parent.Find("Free").gameObject.SetActive(false);
            }

            // Real-time wait, so the countdown keeps ticking when Time.timeScale is changed.
            yield return new WaitForSecondsRealtime(1.0f);
        }
    }

    /// <summary>
    /// Only stores the values; the label and cost refresh on the next OnUpdateView.
    /// </summary>
    public void SetBuildTimeData(Identity indentity, DateTime buildAt)
    {
        this.identity = indentity;
        this.buildAt = buildAt;
    }

    /// <summary>
    /// Ignores clicks unless the popup is expanded with no pending request. The lock blocks a
    /// second submission: while it is set, a repeat click does nothing and the button is disabled
    /// until Unlock runs.
    /// </summary>
    public void OnClickFinishNow()
    {
        if (!IsExpanded())
            return;
        ILockable lockable = GetLockable(identity.instanceID);
        if (!lockable.IsLocked())
        {
            lockable.Lock(true);
            tButtonEnabler.enableButton = !lockable.IsLocked();
            Shrink();
            OnClickOKCrystal();
        }
    }

    /// <summary>
    /// Returns without sending once less than a whole second remains, matching the coroutine's hide
    /// check. Otherwise it marks the local data as complete-now (Facility uses COMPLETEAUTO) before
    /// the server answers. It then sends the cost; success unlocks the object and failure opens the
    /// diamond shop.
    /// </summary>
    public void OnClickOKCrystal()
    {
        if ((int)GetRemainTime().TotalSeconds <= 0)
        {
            return;
        }

        // Held in a local so the Factory, Ranch and Facility callbacks look up the lockable by the
        // id in use at send time, not by reading the identity field later.
        InstanceID instanceID = identity.instanceID;
        BuildingData building = null;

        switch (identity.instanceID.idType)
        {
            case IdentifierType.Factory:
                {
                    FactoryData factory = DataManager.Instance.GetFactory(identity.instanceID.id);
                    if (factory != null)
                        factory.BuildState = FactoryBuildState.COMPLETENOW;
                    NetworkHelper.SendFactoryCompleteNow(identity.instanceID.id, crystal, () =>
                    {
                        Unlock(GetLockable(instanceID));
                    }, () => ShowDiamondShop());
                }
                break;

            case IdentifierType.Ranch:
                {
                    RanchData ranch = DataManager.Instance.GetRanch((int)identity.instanceID.id);
                    if (ranch != null)
                        ranch.BuildState = RanchBuildState.COMPLETENOW;
                    NetworkHelper.SendRanchCompleteNow((int)identity.instanceID.id, crystal, () =>
                    {
                        Unlock(GetLockable(instanceID));
                    }, () => ShowDiamondShop());
                }
                break;

            case IdentifierType.SlotBuilding:
                {
                    building = DataManager.Instance.GetBuilding(identity.instanceID);
                    if (building != null)
                        building.BuildState = BuildingBuildState.COMPLETENOW;
                    NetworkHelper.SendSlotBuildingCompleteNow((int)identity.instanceID.id, crystal, () =>
                    {
                        // Building types unlock the cached lockableData from the last view update
                        // instead of looking it up again.
                        Unlock(lockableData);
                    }, () => ShowDiamondShop());
                }
                break;

            case IdentifierType.Aquarium:
                {
                    building = DataManager.Instance.GetBuilding(identity.instanceID);
                    if (building != null)
                        building.BuildState = BuildingBuildState.COMPLETENOW;
                    // Aquarium and Laboratory requests carry only the cost, no id.
                    NetworkHelper.SendAquariumCompleteNow(crystal, () =>
                    {
                        Unlock(lockableData);
                    }, () => ShowDiamondShop());
                }
                break;

            case IdentifierType.Laboratory:
                {
                    building = DataManager.Instance.GetBuilding(identity.instanceID);
                    if (building != null)
                        building.BuildState = BuildingBuildState.COMPLETENOW;
                    NetworkHelper.SendLaboratoryCompleteNow(crystal, () =>
                    {
                        Unlock(lockableData);
                    }, () => ShowDiamondShop());
                }
                break;

            case IdentifierType.Facility:
                {
                    FacilityData facility = DataManager.Instance.GetFacility((int)identity.instanceID.id);
                    if (facility != null)
                        facility.BuildState = FacilityBuildState.COMPLETEAUTO;
                    NetworkHelper.SendFacilityTimeSkip((int)identity.instanceID.id, crystal, () =>
                    {
                        Unlock(GetLockable(instanceID));
                    }, () => ShowDiamondShop());
                }
                break;
        }

        // Runs straight after sending, without waiting for the response.
        UIManager.Instance.DeselectObject();
    }

    private void ShowDiamondShop()
    {
        UIManager.Instance.ShowDiamondShopWidget();
    }

    /// <summary>
    /// Always clears the lock. It refreshes the button only when the object is the same instance
    /// this popup cached in lockableData.
    /// </summary>
    void Unlock(ILockable data)
    {
        data.Lock(false);

        if (data == lockableData)
        {
            if (tButtonEnabler != null)
                tButtonEnabler.enableButton = !lockableData.IsLocked();
        }
    }

    void OnNavigateBack()
    {
        UIManager.Instance.DeselectObject();
    }
}
