/*
 * Plants one seed type into empty farm plots as a multi-target work state. A plot qualifies when
 * it is unlocked and empty, and while firstTarget is set, only when it is that plot. Seeds come
 * from silo stock plus the basket. If none are left on the first plot, the state switches to
 * paying coins; when coins fall short it opens the coin shop and submits. TryAllTargets sends one
 * add request, either by coin or by seed, and its callback unlocks the plots and returns to the
 * basic state.
 */
using System.Collections.Generic;
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class UIStateCropSeed : WorkStateBase
{
	/// <summary>
	/// Seed item ID. It is used for the stock check, the crop-table coin price and the add request.
	/// </summary>
	private int stuffRefID;
	private const StuffType storageType = StuffType.Silo;
	/// <summary>
	/// Set once seeds run out on the first plot. From then on, plots are paid in coins and
	/// TryAllTargets sends the coin request.
	/// </summary>
	private bool useCoin;

	public UIStateCropSeed( GameObject firstTarget, int stuffRefID ) : base( UIState.CropSeed )
	{
		this.firstTarget = firstTarget;
		this.stuffRefID = stuffRefID;
	}

    public override float zoomRate
    {
        get { return 0f; }
    }

	/// <summary>
	/// Retargets the state without creating a new one. useCoin keeps its current value.
	/// </summary>
	public void SetCropSeed( GameObject firstTarget, int stuffRefID )
	{
		this.firstTarget = firstTarget;
		this.stuffRefID = stuffRefID;
	}

	public override void Enter()
	{
		base.Enter();
	}

	protected override bool OnCheckTarget( GameObject target )
	{
		if ( isSelectLock ) return false;

		Identity identity = target.GetComponent<Identity>();
		FarmController farmCtrl = ManagerBase<FarmManager>.Instance.FindController( identity.instanceID );
		if ( farmCtrl == null )
		{
			return false;
		}

		// OnAddTarget clears firstTarget, so once the first plot is added, any free plot
		// qualifies.
		if ( firstTarget != null && farmCtrl.GetGameObject() != firstTarget )
		{
			return false;
		}

		FarmData data = farmCtrl.GetData();
		if ( farmCtrl.Locked || data.HasCrop() )
		{
			return false;
		}

		return true;
	}

	protected override bool OnCheckStuff( GameObject target )
	{
		int itemCountMin = 1;
		int currentItemCount = DataHelper.GetStorage( StuffType.Silo ).FindItemByRefID( stuffRefID );
		// Silo stock plus the basket's count for this seed must reach the minimum of 1.
		int result = currentItemCount + GetAssetBasket().GetItemCount( stuffRefID );
		if ( result < itemCountMin )
		{
			// Running out switches to coins only on the first plot. Later plots either keep paying
			// coins when useCoin is set or are refused.
			if ( firstTarget != null )
			{
				useCoin = true;
				int needCoin = BlueprintStorage.Instance.Tables.Crop[stuffRefID].Coin;
				int coin = ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin + GetAssetBasket().GetCoinDelta();
				// Coins on hand plus the basket's coin delta must cover one seed's price.
				// Otherwise the coin shop opens and the selection is submitted; when coins
				// suffice, the method falls through and returns true.
				if ( coin < needCoin )
				{
					ManagerBase<WidgetManager>.Instance.ShowWidget( "Coin Shop Widget" );
					TryAllTargets();
					return false;
				}
			}
			else if ( useCoin )
			{
				int needCoin = BlueprintStorage.Instance.Tables.Crop[stuffRefID].Coin;
				int coin = ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin + GetAssetBasket().GetCoinDelta();
				return coin >= needCoin;
			}
			else
			{
				return false;
			}
		}

		return true;
	}

	protected override void OnAddTarget( TargetSelection ts )
	{
		if ( firstTarget != null && firstTarget == ts.gameObject )
		{
			firstTarget = null;
		}

		Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[stuffRefID];
		// A coin plot queues a negative coin change of one seed's price and no item change. A seed
		// plot queues the count from GetReservedItemCount and no coin change.
		if ( useCoin )
		{
			int needCoin = BlueprintStorage.Instance.Tables.Crop[stuffRefID].Coin;
			ManagerBase<AssetChangesetManager>.Instance.EnqueueConsumeEffectStuffInField( GetAssetBasket(), ts.gameObject, stuff, 0, -needCoin );
		}
		else
		{
			short reservedItemCount = GetReservedItemCount( stuffRefID );
			ManagerBase<AssetChangesetManager>.Instance.EnqueueConsumeEffectStuffInField( GetAssetBasket(), ts.gameObject, stuff, reservedItemCount, 0 );
		}

		Identity identity = ts.gameObject.GetComponent<Identity>();
		FarmController farmCtrl = ManagerBase<FarmManager>.Instance.FindController( identity.instanceID );
		farmCtrl.Locked = true;
		ManagerBase<SoundManager>.Instance.PlayGameObject( -1, "3D-Crop-Seed", 0.6f, false, ts.gameObject );
    }

	/// <summary>
	/// Returns -1, meaning one seed consumed, when the ID matches this state's seed, and 0 for any
	/// other ID.
	/// </summary>
	public short GetReservedItemCount( int stuffRefID )
	{
		if ( this.stuffRefID == stuffRefID )
		{
			return -1;
		}

		return 0;
	}
	public override void Leave()
	{
		// Every selected plot is unlocked before base.Leave runs.
		foreach ( TargetSelection ts in multiTargets )
		{
			Identity identity = ts.gameObject.GetComponent<Identity>();
			FarmController farmCtrl = ManagerBase<FarmManager>.Instance.FindController( identity.instanceID );
			farmCtrl.Locked = false;
		}
		ManagerBase<SoundManager>.Instance.PlayUI( -1, "2D-Pop-UP", 0.5f, false );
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
			foreach ( TargetSelection ts in multiTargets )
			{
				Identity identity = ts.gameObject.GetComponent<Identity>();
				FarmController farmCtrl = ManagerBase<FarmManager>.Instance.FindController( identity.instanceID );
				targets.Add( (int)farmCtrl.ID.id );
			}

			// One callback shared by both requests. It unlocks the plots whatever the result, then
			// returns to the basic state.
			Core.Action<FarmResult> AfterRequest = ( result =>
			{
				foreach ( TargetSelection ts in multiTargets )
				{
					Identity identity = ts.gameObject.GetComponent<Identity>();
					FarmController farmCtrl = ManagerBase<FarmManager>.Instance.FindController( identity.instanceID );
					farmCtrl.Locked = false;
				}
				ManagerBase<UIManager>.Instance.ChangeToBasicState();
			} );

			if ( useCoin )
			{
				int unitCoin = BlueprintStorage.Instance.Tables.Crop[stuffRefID].Coin;
				// The total price is plots times unit price; for example, 4 plots at 15 coins
				// sends 60.
				int needCoin = targets.Count * unitCoin;
				NetworkHelper.SendFarmCropAddByCoin( GetAssetBasket(), stuffRefID, targets, needCoin, AfterRequest );
			}
			else
			{
				NetworkHelper.SendFarmCropAdd( GetAssetBasket(), stuffRefID, targets, AfterRequest );
			}
		}
	}
}
