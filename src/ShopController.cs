/*
 * Drives one shop building in the scene from its ShopData. OnLoad picks what to build from the
 * stored build state: either scaffolding with a creature controller, or the building with its
 * exterior and construction overlay. In both cases the object is tagged with this controller's
 * ids. On top of the building the controller keeps two extras: a bird on the nest, shown while the
 * shop has changes in the player's own town, and a floating profile widget for one randomly chosen
 * buyer. OnFree removes the widget along with the base teardown, and ChangeBuildingObject rebuilds
 * the object either in place or by a full respawn.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;

public class ShopController : BuildingController
{
	/// <summary>
	/// Replaced by SetShopData without a respawn, so new data only shows after the next OnLoad or
	/// refresh call.
	/// </summary>
	private ShopData lData;
	private GameObject buyerWidget;

	public ShopController(ShopData lData) : base(lData)
    {		
		this.lData = lData;

		pData.SetSizeOffset(lData.ShopRef.Area, lData.ShopRef.PivotOffset);
	}

	protected override int RefId
	{
		get { return lData.ShopRef.ID; }
	}

	protected override string ResName
	{
		get { return lData.ShopRef.Exterior; }
	}

	protected override GrSize Area
	{
		get { return lData.ShopRef.Area; }
	}

	protected override Vector2f PivotOffset
	{
		get { return lData.ShopRef.PivotOffset; }
	}

	public void SetShopData(ShopData lData)
	{
		this.lData = lData;
	}

	public ShopData GetData()
	{
		return lData;
	}

	public override void ChangeBuildingObject()
	{
		UIStatePlaceOutdoorSelect state = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoorSelect;
		// True only when the outdoor placement UI is open and targeting this controller, compared
		// by the numeric id.
		bool completeAfterPlacing = state != null && state.GetTargetCtrl() != null && state.GetTargetCtrl().ID.id == instanceID.id;

		if (completeAfterPlacing)
		{
			// In that case the object is rebuilt through OnFree and OnLoad instead of Despawn and
			// Spawn, and the placement UI is given the new transform to follow.
			OnFree();
            OnLoad();
            // The CONSTRUCTSTART branch of OnLoad only sets buildingConstruction, so the UI is
            // pointed at the scaffolding in that state.
            state.ChangeCompleteTarget(lData.BuildState == BuildingBuildState.CONSTRUCTSTART ? buildingConstruction.transform : buildingObject.transform);
        }
		else
		{
            Despawn();
            Spawn();
		}

        // The completion sound is attached to the building object and skipped when there is none.
        if (buildingObject != null)
            ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Complete", 0.8f, false, buildingObject.gameObject);
	}

	protected override void OnFree()
	{
		base.OnFree();
		DespawnBuyer();
	}

	public override void SetEffectType(BuildingBuildState effectType)
	{
		// Only stores the state; it takes effect the next time OnLoad runs.
		lData.BuildState = effectType;
	}

	public void UpdateExpireTime()
	{
		// Flags the shop as changed so UpdateActionMark can show the bird in the player's own
		// town, then redraws the buyer widget.
		lData.ShopChanged = true;
		UpdateActionMark();
		SpawnBuyer();
	}

	protected override void OnLoad()
	{
		if (lData.BuildState == BuildingBuildState.CONSTRUCTSTART)
        {
			// Scaffolding is sized by the shop area, stands at the raycast ground height with
			// gravity off, and gets a creature controller.
			GameObject ratt = ResourceHelper.CreateScaffolding(-1, 0, ResouceNameCheck(lData.ShopRef.Area), GameManager.Scene.BuildingGroup.transform);
            buildingConstruction = GOHelper.GetComponent<BuildingConstruction>(ratt);

            CreateCreatureCtrl(false);

            Vector2 lPos = pData.GetLogicPos();
            float height = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, lPos, LayerDef.maskForGround);

            buildingConstruction.SetPosition(lPos);
            buildingConstruction.SetHeight(height);
            buildingConstruction.useGravity = false;
            buildingConstruction.isOutdoor = pData.IsOutdoor;
            buildingConstruction.SetDirection(pData.Direction);
            buildingConstruction.ForceUpdatePhysics();

            buildingConstruction.SetCtrlInfo(lData.BuildingId);
            buildingConstruction.StartDirecting(lData.ShopRef.Area);
        }
        else
        {
			GameObject obj = ResourceHelper.CreateBuilding(-1, "+Building", GameManager.Scene.BuildingGroup.transform);

			buildingObject = GOHelper.GetComponent<BuildingObject>(obj);

            // Add Extra Components
            CueBirdNest nest = GOHelper.GetComponent<CueBirdNest>(obj);

            TraitCoroutineQ q = GOHelper.GetComponent<TraitCoroutineQ>(obj);
            // End

            if (lData.BuildState == BuildingBuildState.NONE || lData.BuildState == BuildingBuildState.FIRSTPLACE)
			{
				// Settled states show the full exterior, with the interior flag set when the shop
				// has an interior name. Only these states get a buyer widget and the expiry time
				// check.
				RemoveCreatureCtrl();
				buildingObject.SetResourceInfo(lData.ShopRef.BundleNumber, lData.ShopRef.Exterior, !string.IsNullOrEmpty(lData.ShopRef.Interior), false, true);
                SpawnBuyer();
                UpdateTimeCheck();
            }
			else if (lData.BuildState == BuildingBuildState.COMPLETEAUTO)
			{
				RemoveCreatureCtrl();
				// Auto-completed shops use the "_Done" variant as the main resource and add the
				// plain area name as construction. COMPLETECLICKED swaps this, showing the
				// exterior with the "_Done" construction.
				buildingObject.SetResourceInfo(-1, ResouceNameCheck(lData.ShopRef.Area) + "_Done", false, true, true);
				buildingObject.AddConstruction(ResouceNameCheck(lData.ShopRef.Area));
			}
			else if (lData.BuildState == BuildingBuildState.COMPLETECLICKED)
			{
				RemoveCreatureCtrl();
				buildingObject.SetResourceInfo(lData.ShopRef.BundleNumber, lData.ShopRef.Exterior, !string.IsNullOrEmpty(lData.ShopRef.Interior), false, true);
				buildingObject.AddConstruction(ResouceNameCheck(lData.ShopRef.Area) + "_Done");
			}
			else if (lData.BuildState == BuildingBuildState.COMPLETENOW)
			{
				RemoveCreatureCtrl();
				buildingObject.SetResourceInfo(lData.ShopRef.BundleNumber, lData.ShopRef.Exterior, !string.IsNullOrEmpty(lData.ShopRef.Interior), false, true);
				buildingObject.AddConstruction(ResouceNameCheck(lData.ShopRef.Area));
			}

			// Runs for every non-scaffold state, even when no branch above matched, so the object
			// always carries this controller's instance and ref ids.
			Identity iden = GOHelper.GetComponent<Identity>(buildingObject.gameObject);
			iden.instanceID = instanceID;
			iden.refID = RefId;
		}

		// Set in both branches, including the scaffolding one, where no building object is made.
		Loaded = true;
	}

	protected override void OnPlace()
	{		
		base.OnPlace();
		UpdateActionMark();
    }

	public void UpdateActionMark()
    {
        if (buildingObject == null)
            return;

		CueBirdNest nest = buildingObject.GetComponent<CueBirdNest>();
		if (nest == null)
			return;

		// The bird belongs on the nest only in the player's own town while the shop is flagged as
		// changed. Nothing happens when the nest already matches.
		bool birdOn = ManagerBase<DataManager>.Instance.IsInMyTown() && lData.ShopChanged;
        if (nest.HasBird() != birdOn)
        {
            TraitCoroutineQ q = buildingObject.GetComponent<TraitCoroutineQ>();
            // Queued coroutines are stopped first so that a pending appear cannot run after a
            // disappear.
            q.StopAll();

            if (birdOn)
                q.Enqueue(AppearBirdOnResourceLoaded(nest));
            else
                nest.DisappearBird();
        }
	}

    IEnumerator AppearBirdOnResourceLoaded(CueBirdNest nest)
    {
        // bird should be attached to obj spawned from target bundle
        while (!buildingObject.IsLoaded())
        {
            // Polls once per frame. The bird is placed only if the loaded model has a NestPoint
            // child.
            yield return null;
        }

        GameObject nestPoint = GOHelper.FindChild(buildingObject.gameObject, "NestPoint", false);

        if (nestPoint != null)
            nest.AppearBird(nestPoint.transform);
    }

    public void SpawnBuyer()
    {
		// Always clears the old widget first, so at most one exists and any early return leaves
		// none.
		DespawnBuyer();

		if (buildingObject == null)
			return;

		if (lData.InteriorData == null)
            return;

		if (lData.DpItems == null || lData.DpItems.Count == 0)
            return;
        
		List<long> availableIds = new List<long>();

		foreach (ShopItem i in lData.DpItems)
        {
			// Zero means no buyer. An id listed on several items is added once per item, so it is
			// that much more likely to be picked.
			if (i.BuyerId != 0)
				availableIds.Add(i.BuyerId);
		}

		if (availableIds.Count > 0)
        {
			// Random.Range with int bounds excludes the upper bound, so with three ids the index
			// is 0, 1 or 2.
			long showedId = availableIds[UnityEngine.Random.Range(0, availableIds.Count)];
			// Height above the building is 3.5 by default, 4.5 for grade 3, and for grade 4 either
			// 5 for a furniture shop or 6.5 otherwise.
			float height = 3.5f;
            if (lData.ShopRef.Grade == 3)
                height = 4.5f;
            else if (lData.ShopRef.Grade == 4)
                height = lData.ShopRef.ShopType == ShopType.FurnitureShop ? 5f : 6.5f;

			buyerWidget = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_Profile", GameManager.Scene.FXGroup.transform);

            GameObject obj = GetGameObject();
			buyerWidget.GetComponent<UIPropProfile>().SetData(showedId, obj.transform, obj.transform.position.y + height, true, -1, false, false);
		}
	}

	public void DespawnBuyer()
	{
        if (buyerWidget != null)
        {
            UnityEngine.Object.Destroy(buyerWidget);
			buyerWidget = null;
        }
	}

    public void UpdateTimeCheck()
    {
        if (buildingObject != null)
        {
            // Cleared before setting, so only the current expiry time is tracked.
            buildingObject.ClearTimeCheck();
            buildingObject.SetShopStatus(lData.DpExpireAt, lData.BuildingId);
        }
    }
}
