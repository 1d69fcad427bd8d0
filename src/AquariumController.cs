/*
 * Runs the aquarium building's scene object and the icons shown over it. The constructor sets the
 * placement footprint and registers the aquarium reference with the prop manager. OnLoad reads
 * BuildState and the wait-for-build checks to pick either a scaffolding or a building model, then
 * tags the result with an Identity. The finished-building branch calls SpawnWidget. SpawnWidget
 * shows a coin icon once the computed fish reward reaches the coin limit, and otherwise shows
 * helper profile icons for the river and sea tanks. UpdateTimeCheck arms a timer for the moment
 * the reward fills, and the timer's callback runs SpawnWidget again.
 */
using System;
using UnityEngine;
using QuavaRix;
using Vector3 = UnityEngine.Vector3;



public class AquariumController : BuildingController
{
	private AquariumData lData;
	private GameObject riverHelperWidget;
	private GameObject seaHelperWidget;
	private GameObject coinWidget;
	static Core.Action eac;
	
	/// <summary>
	/// The footprint size and pivot come from the aquarium reference, so pData matches the model
	/// before anything is spawned.
	/// </summary>
	public AquariumController(AquariumData lData) : base(lData)
	{
		this.lData = lData;

		pData.SetSizeOffset(lData.AquariumRef.Area, lData.AquariumRef.PivotOffset);

		// A BuildingId of 0 skips registration with the prop manager; the controller is still
		// fully set up.
		if( lData.BuildingId.id != 0 )
		{
			ManagerBase<DataManager>.Instance.GetPropManage().AddAquarium(lData.AquariumRef);		
		}
	}
	
	protected override int RefId
	{
		get{ return lData.AquariumRef.ID; }
	}
	
	protected override string ResName
	{
		get{ return lData.AquariumRef.Exterior; }
	}
	
	protected override QuavaRix.GrSize Area
	{
		get{ return lData.AquariumRef.Area; }
	}

	protected override QuavaRix.Vector2f PivotOffset
	{
		get{ return lData.AquariumRef.PivotOffset; }
	}
	
	public void SetAquariumData(AquariumData lData)
	{
		this.lData = lData;
	}

	public AquariumData GetData()
	{
		return lData;
	}

	/// <summary>
	/// If the outdoor-placement UI is targeting this controller, the object is reloaded in place
	/// and the UI is re-pointed at the new transform. Otherwise the object goes through a full
	/// Despawn and Spawn. The completion sound plays only when a building model exists and the
	/// state is Normal.
	/// </summary>
	public override void ChangeBuildingObject()
	{
		var uiState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoorSelect;
		var selected = uiState != null && uiState.GetTargetCtrl() != null && uiState.GetTargetCtrl().ID.id == this.instanceID.id;
		if( selected )
		{
			OnFree();
			OnLoad();
			// The scaffolding branch of OnLoad assigns only buildingConstruction (its
			// buildingObject is a local), so that branch falls back to the scaffolding transform.
			uiState.ChangeCompleteTarget(buildingObject != null ? buildingObject.transform : buildingConstruction.transform);
		}
		else
		{
			Despawn();
			Spawn();
		}

		if (buildingObject != null && lData.BuildingState == QuavaRix.AquariumState.Normal)
		{
			ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Construction-Complete", 0.8F, false, buildingObject.gameObject);
		}
	}

	/// <summary>
	/// Only the stored state changes here; OnLoad reads it on the next load.
	/// </summary>
	public override void SetEffectType( BuildingBuildState effectType)
	{
		lData.BuildState = effectType;
	}
	
	protected override void OnLoad()
	{
		if(lData.BuildState == BuildingBuildState.CONSTRUCTSTART) {
			// This local shadows the buildingObject field, so the field is not set in this branch.
			GameObject buildingObject = ResourceHelper.CreateScaffolding(-1, 0, ResouceNameCheck(lData.AquariumRef.Area), GameManager.Scene.BuildingGroup.transform);
			this.buildingConstruction = GOHelper.GetComponent<BuildingConstruction>(buildingObject);
			CreateCreatureCtrl(false);
			
			// The height comes from a ground raycast at the logic position, and gravity is turned
			// off, so the scaffolding stays at that height.
			float height = MathFunctions.GetRaycastHeightByLogicPos(pData.IsOutdoor, pData.GetLogicPos(), LayerDef.maskForGround);
			buildingConstruction.SetPosition(pData.GetLogicPos());
			buildingConstruction.SetHeight(height);

			buildingConstruction.useGravity = false;
			buildingConstruction.isOutdoor = pData.IsOutdoor;
			buildingConstruction.SetDirection(pData.Direction);
			buildingConstruction.ForceUpdatePhysics();
			buildingConstruction.SetCtrlInfo(lData.BuildingId);
			buildingConstruction.StartDirecting(lData.AquariumRef.Area);
		}
		else {
			GameObject go = ResourceHelper.CreateBuilding(-1, "+Building", GameManager.Scene.BuildingGroup.transform);
			string resourceName = ResouceNameCheck(lData.AquariumRef.Area);
			buildingObject = GOHelper.GetComponent<BuildingObject>(go);
			
			// NONE and FIRSTPLACE have three sub-cases: waiting to build shows the plain
			// construction model with a build status, waiting for completion shows the "_Done"
			// model, and anything else shows the finished exterior with its widgets.
			if((lData.BuildState == BuildingBuildState.NONE) || (lData.BuildState == BuildingBuildState.FIRSTPLACE)) {
				
				if(lData.IsWaitForBuild()) {
					CreateCreatureCtrl(false);
					
					buildingObject.SetResourceInfo(-1, resourceName, true, true, true);
					buildingObject.SetBuildingStatus(lData.BuildAt, lData.BuildingId);
				}
				else if(lData.IsWaitForBuildComplete()) {
					RemoveCreatureCtrl();
					
					buildingObject.SetResourceInfo(-1, resourceName + "_Done", false, true, true);
				}
				else {
					RemoveCreatureCtrl();
					
					// The third argument is true only when the reference has a non-empty Interior
					// name.
					buildingObject.SetResourceInfo(lData.AquariumRef.BundleNumber, lData.AquariumRef.Exterior, !string.IsNullOrEmpty(lData.AquariumRef.Interior), false, true);
					SpawnWidget();
				}
			}
			else if(lData.BuildState == BuildingBuildState.COMPLETEAUTO) {
				RemoveCreatureCtrl();
				
				buildingObject.SetResourceInfo(-1, resourceName + "_Done", false, true, true);
				buildingObject.AddConstruction(resourceName);
			}
			else if(lData.BuildState == BuildingBuildState.COMPLETECLICKED) {
				RemoveCreatureCtrl();
				
				buildingObject.SetResourceInfo(lData.AquariumRef.BundleNumber, lData.AquariumRef.Exterior, !string.IsNullOrEmpty(lData.AquariumRef.Interior), false, true);
				buildingObject.AddConstruction(resourceName + "_Done");
			}
			else if(lData.BuildState == BuildingBuildState.COMPLETENOW) {
				RemoveCreatureCtrl();
				
				buildingObject.SetResourceInfo(lData.AquariumRef.BundleNumber, lData.AquariumRef.Exterior, !string.IsNullOrEmpty(lData.AquariumRef.Interior), false, true);
				buildingObject.AddConstruction(resourceName);
			}

			// The Identity lets other code map this scene object back to the controller's instance
			// id and reference id.
			Identity identity = GOHelper.GetComponent<Identity>(buildingObject.gameObject);
			identity.instanceID = instanceID;
			identity.refID = RefId;
		}

		Loaded = true;
	}
	
	/// <summary>
	/// The widgets are parented under the FX group, not under the building, so they are destroyed
	/// here before the base cleanup.
	/// </summary>
	protected override void OnFree()
	{
		DespawnHelper(QuavaRix.Blueprint.FishHabitat.River);
		DespawnHelper(QuavaRix.Blueprint.FishHabitat.Sea);
		DespawnCoin();
		
		base.OnFree();
	}

	/// <summary>
	/// The coin takes priority: while SpawnCoin returns true, both helper icons are removed.
	/// </summary>
	public void SpawnWidget()
	{
		bool spawnCoin = SpawnCoin();
		if (spawnCoin == false)
		{
			SpawnHelper(QuavaRix.Blueprint.FishHabitat.River);
			SpawnHelper(QuavaRix.Blueprint.FishHabitat.Sea);	
		}
		else
		{
			DespawnHelper(QuavaRix.Blueprint.FishHabitat.River);
			DespawnHelper(QuavaRix.Blueprint.FishHabitat.Sea);	
		}
	}

	/// <summary>
	/// Shows a helper icon for the given habitat when that tank has a HelperId above 0, and removes
	/// it otherwise. The widget is created once and reused. If the anchor child is missing, SetData
	/// is skipped and the widget is left unplaced.
	/// </summary>
	public void SpawnHelper(QuavaRix.Blueprint.FishHabitat habitat)
	{
		if (buildingObject == null) return;
		
		// Interior data is read from the DataManager's aquarium entry, not from lData.
		AquariumData data = ManagerBase<DataManager>.Instance.GetBuilding<AquariumData>();
		if (data == null) return;
		
		AquariumInteriorData interiorData = ManagerBase<DataManager>.Instance.GetBuilding<AquariumData>().InteriorData;
		if (interiorData == null) return;
		
		if (habitat == QuavaRix.Blueprint.FishHabitat.River)
		{
			if (interiorData.RiverFishTank != null && interiorData.RiverFishTank.HelperId > 0)
			{
				if (riverHelperWidget == null)
				{
					riverHelperWidget = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_Profile", GameManager.Scene.FXGroup.transform);
				}
				GameObject helperPosition = GOHelper.FindChild(GetGameObject(), "Aqua_Social_Position_River");
				if (helperPosition != null)
				{
					riverHelperWidget.GetComponent<UIPropProfile>().SetData(interiorData.RiverFishTank.HelperId, helperPosition.transform, true, false, false);
				}
			}
			else
			{
				DespawnHelper(habitat);
			}
		}
		else if (habitat == QuavaRix.Blueprint.FishHabitat.Sea)
		{
			if (interiorData.SeaFishTank != null && interiorData.SeaFishTank.HelperId > 0)
			{
				if(seaHelperWidget == null) 
				{
					seaHelperWidget = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_Profile", GameManager.Scene.FXGroup.transform);
				}
				GameObject helperPosition = GOHelper.FindChild(GetGameObject(), "Aqua_Social_Position_Sea");
				if (helperPosition != null)
				{
					seaHelperWidget.GetComponent<UIPropProfile>().SetData(interiorData.SeaFishTank.HelperId, helperPosition.transform, true, false, false);
				}
			}
			else
			{
				DespawnHelper(habitat);
			}
		}
	}
	
	/// <summary>
	/// Every value other than River is handled as Sea.
	/// </summary>
	public void DespawnHelper(QuavaRix.Blueprint.FishHabitat habitat)
	{
		if (habitat == QuavaRix.Blueprint.FishHabitat.River)
		{
			if (riverHelperWidget != null)
			{
				GameObject.Destroy(riverHelperWidget);
				riverHelperWidget = null;
			}
		}
		else
		{
			if (seaHelperWidget != null)
			{
				GameObject.Destroy(seaHelperWidget);
				seaHelperWidget = null;
			}
		}
	}
	
	/// <summary>
	/// Returns true whenever the computed reward is at least CoinLimit, even if the anchor is
	/// missing and no icon could be made. For example, with a limit of 100, a computed reward of
	/// 100 returns true and 99 returns false. A false result also destroys any existing coin icon.
	/// </summary>
	public bool SpawnCoin()
	{
		AquariumData data = ManagerBase<DataManager>.Instance.GetBuilding<AquariumData>();
		if (data == null) return false;
		
		AquariumInteriorData interiorData = data.InteriorData;
		if (interiorData != null)
		{
			int remainFishReward = DataHelper.CalcAquariumReward(interiorData.RemainFishReward, interiorData.FishRewardStartAt, interiorData.FishRewardPerTime, interiorData.BuildingInteriorRef.CoinLimit);
			if (remainFishReward >= interiorData.BuildingInteriorRef.CoinLimit)
			{
				if (coinWidget == null)
				{
					GameObject coinPosition = GOHelper.FindChild(GetGameObject(), "Position_ExclamationMark");
					if (coinPosition != null)
					{
						coinWidget = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_Coin", GameManager.Scene.FXGroup.transform);
						AttachAsChild billboard = GOHelper.GetComponent<AttachAsChild>(coinWidget);
						// A zero offset puts the coin exactly on the "Position_ExclamationMark"
						// anchor.
						billboard.targetOffset = new Vector3(0, 0, 0);
						billboard.Target = coinPosition.transform;
					}
				}
				return true;
			}
		}

		DespawnCoin();
		
		return false;
	}
	
	public void DespawnCoin()
	{
		if (coinWidget != null)
		{
			GameObject.Destroy(coinWidget);
			coinWidget = null;
		}
	}

	/// <summary>
	/// Any earlier timer is cleared first, so at most one is pending from this method. If the
	/// full-reward time has already passed, no timer is set.
	/// </summary>
	public void UpdateTimeCheck()
	{
		if (buildingObject != null)
		{
			buildingObject.ClearTimeCheck();

			AquariumInteriorData interiorData = ManagerBase<DataManager>.Instance.GetBuilding<AquariumData>().InteriorData;
			if (interiorData != null)
			{
				DateTime fullTime = DataHelper.CalcAquariumMaxRewardTime(interiorData.RemainFishReward, interiorData.FishRewardStartAt, interiorData.FishRewardPerTime, interiorData.BuildingInteriorRef.CoinLimit);
				if (fullTime < ManagerBase<NetworkManager>.Instance.Now) return;
				
				TraitTimeTrigger trigger = buildingObject.GetComponent<TraitTimeTrigger>();
				trigger.Run(fullTime, GOAction.New(buildingObject.gameObject).OnDead(delegate
				{
					// The callback looks up the aquarium controller through BuildingManager
					// instead of capturing this instance.
					AquariumController ctrl = ManagerBase<BuildingManager>.Instance.FindAquariumController();
					if (ctrl != null)
						ctrl.UpdateExpireTime();
				}));
			}
		}
	}
	
	/// <summary>
	/// Reruns the coin and helper icon choice once the reward timer fires.
	/// </summary>
	public void UpdateExpireTime()
	{
		SpawnWidget();
	}
}
