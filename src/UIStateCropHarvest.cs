/*
 * Harvests crops from farm plots as a multi-target work state. A plot qualifies only if it is
 * unlocked, holds a crop and is ready to harvest. It is also checked against the seed storage,
 * which must hold its current items plus the basket's silo items plus this plot's fruit; if that
 * fails, the selection so far is submitted and further picks are locked. Each added plot is locked
 * and queues reward effects into the asset basket. TryAllTargets sends one collect request, and
 * its callback unlocks the plots and returns to the basic state.
 */
using System.Collections.Generic;
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class UIStateCropHarvest : WorkStateBase
{
	/// <summary>
	/// Farm skill EXP boost, read once in the constructor and passed with each queued reward
	/// effect.
	/// </summary>
	private int expBoost;

	public UIStateCropHarvest( GameObject firstTarget ) : base( UIState.CropHarvest )
	{
		this.firstTarget = firstTarget;
		expBoost = ManagerBase<DataManager>.Instance.GetMyAvatar().GetSkillExpBoost( SkillType.Farm );
	}

    public override float zoomRate
    {
        get { return 0f; }
    }

	protected override bool OnCheckTarget( GameObject target )
	{
		if ( isSelectLock ) return false;

		Identity identity = target.GetComponent<Identity>();
		FarmController farmCtrl = ManagerBase<FarmManager>.Instance.FindController( identity.instanceID );
		if ( farmCtrl != null )
		{
			FarmData data = farmCtrl.GetData();
			return ( !farmCtrl.Locked ) && data.HasCrop() && data.CanHavest();
		}

		return false;
	}

	protected override bool OnCheckStorage( GameObject target, out StuffType storageType )
	{
		storageType = StuffType.Silo;
		Identity identity = target.GetComponent<Identity>();
		FarmController farmCtrl = ManagerBase<FarmManager>.Instance.FindController( identity.instanceID );
		bool result = false;
		StorageStuffData silo = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage;
		// Example: capacity 100, 80 stored, 12 already in the basket and a plot giving 8 fruit
		// gives 100 >= 100, which passes; one more fruit would fail.
		result = ( silo.Capacity >= ( silo.TotalCount + GetAssetBasket().GetSiloItemCount() + GetReservedSiloStorage( farmCtrl ) ) );
		
		if ( !result )
		{
			// TryAllTargets runs before isSelectLock is set, because it returns immediately once
			// the lock is on.
			TryAllTargets();
			isSelectLock = true;
		}

		return result;
	}

	protected override void OnAddTarget( TargetSelection ts )
	{
		if ( firstTarget != null && firstTarget == ts.gameObject )
		{
			firstTarget = null;
		}

		Identity identity = ts.gameObject.GetComponent<Identity>();
		FarmController farmCtrl = ManagerBase<FarmManager>.Instance.FindController( identity.instanceID );
		// The plot is locked so that OnCheckTarget rejects it if it is offered again.
		farmCtrl.Locked = true;

		int cropRefID = farmCtrl.GetData().CropRef.ID;
		Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[cropRefID];
		short fruitQty = GetReservedSiloStorage( farmCtrl );
		// Queues the plot's fruit quantity and half of it, using integer division (5 gives 2),
		// together with the EXP boost.
		ManagerBase<AssetChangesetManager>.Instance.EnqueueRewardEffectStuffInField( GetAssetBasket(), farmCtrl.GetGameObject(), stuff, fruitQty, fruitQty / 2, expBoost );
		ManagerBase<SoundManager>.Instance.PlayGameObject( -1, "3D-Plant-Shake", 0.8f, false, ts.gameObject );
    }

	public short GetReservedSiloStorage( FarmController farmCtrl )
	{
		return farmCtrl.GetData().CropRef.FruitQty;
	}

	public override void Leave()
	{
		// In the seed-field scene Leave returns here, so the selected plots stay locked and
		// base.Leave is not called.
		if ( GameManager.CurrentScene == E_SCENE_TYPE.SEED_FIELD )
		{
			// SeedField 씬으로 진입하면서 State 가 Leave() 가 됨      
			return;
		}
		foreach ( TargetSelection ts in multiTargets )
		{
			Identity identity = ts.gameObject.GetComponent<Identity>();
			FarmController farmCtrl = ManagerBase<FarmManager>.Instance.FindController( identity.instanceID );
			farmCtrl.Locked = false;
		}

		base.Leave();
	}

	public override void TryAllTargets()
	{
		if ( isSelectLock ) return;
		if ( multiTargets.Count == 0 )
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
		else
		{
			List<int> targets = new List<int>();
			// Counts plots per crop ID; for example, three plots of crop 7 and one of crop 9 give
			// {7:3, 9:1}.
			Dictionary<int, int> cropNums = new Dictionary<int, int>();
			foreach ( TargetSelection ts in multiTargets )
			{
				Identity identity = ts.gameObject.GetComponent<Identity>();
				FarmController farmCtrl = ManagerBase<FarmManager>.Instance.FindController( identity.instanceID );
				targets.Add( (int)farmCtrl.ID.id );

				int cropRefID = farmCtrl.GetData().CropRef.ID;
				int cropNum = 0;
				if ( cropNums.TryGetValue( cropRefID, out cropNum ) )
				{
					cropNums[cropRefID] = cropNum + 1;
				}
				else
				{
					cropNums.Add( cropRefID, 1 );
				}
			}
			// The position of the last selected plot is sent with the request.
			NetworkHelper.SendFarmCropCollect( GetAssetBasket(), targets, cropNums, multiTargets[multiTargets.Count - 1].gameObject.transform.position, result =>
			{
				foreach ( var ts in multiTargets )
				{
					GameObject go = ts.gameObject;
					Identity identity = go.GetComponent<Identity>();
					FarmController farmCtrl = ManagerBase<FarmManager>.Instance.FindController( identity.instanceID );
					farmCtrl.Locked = false;
					// For any result other than Success, the changeset manager is flushed inside
					// the loop, once per selected plot.
					if ( result != FarmResult.Success )
					{
						ManagerBase<AssetChangesetManager>.Instance.Flush();
					}
				}
				ManagerBase<UIManager>.Instance.ChangeToBasicState();
			} );
		}
	}
}
