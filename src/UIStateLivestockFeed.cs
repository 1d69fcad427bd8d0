/*
 * Feeds livestock through a multi-target selection built on WorkStateBase. OnCheckTarget accepts
 * only unlocked, hungry livestock whose feed matches stuffRefID. OnCheckStuff compares stored plus
 * basket counts with the need and opens a crystal payment when short with nothing selected.
 * OnAddTarget books the feed in the asset basket and locks the animal. TryAllTargets sends one
 * feed request for all selected animals, unlocks them on the reply and returns to the basic state,
 * and Leave also unlocks every selected animal. isSelectLock blocks target checks and
 * TryAllTargets while the payment dialog is open.
 */
using System.Collections.Generic;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;

public class UIStateLivestockFeed : WorkStateBase
{
    int stuffRefID;

    const QuavaRix.Blueprint.StuffType storageType = QuavaRix.Blueprint.StuffType.Barn;

    public UIStateLivestockFeed( GameObject target, int stuffRefID )
        : base(UIState.LivestockFeed)
    {
        this.stuffRefID = stuffRefID;
    }

    override protected bool OnCheckTarget(GameObject target)
    {
        // 선택중이면 종료 
        if( isSelectLock ) {
            return false;
        }

        Identity identity = target.GetComponent<Identity>();

        if (identity.instanceID.idType != IdentifierType.Livestock) {
            return false;
        }

        LivestockObject livestockObject = target.gameObject.GetComponent<LivestockObject>();

        if( livestockObject == null ) {
            return false;
        }

        // The controller is found by ranch number and the instance ID cast to short; a missing
        // controller rejects the target.
        LivestockController livestockCtrl = ManagerBase<LivestockManager>.Instance.FindController(livestockObject.ranchNo, (short)identity.instanceID.id);

        if( livestockCtrl == null ) {
            return false;
        }

        LivestockData livestockData = livestockCtrl.GetData();

        // Locked animals are rejected here, which keeps one already added by OnAddTarget from
        // being accepted twice.
        if (livestockCtrl.Locked || livestockData.LivestockRef.Feed != this.stuffRefID || livestockData.IsHungry() == false ) {
            return false;
        }

        return true;
    }

    protected override bool OnCheckStuff(GameObject target)   
    {
        // check first, new stuff exist?
        int needCount = 1;
        // The stored count is added to the basket count below; e.g. 1 stored and 0 in the basket
        // give 1, which meets needCount, while 0 and 0 fall short.
        int AvataaFed = 0;

        // storage 
        {
            var stuff = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
            AvataaFed = stuff.FindItemByRefID(stuffRefID);
        }

        // Selected by other target.
        int InventoryFeed = GetAssetBasket().GetItemCount(stuffRefID);

        // not enough stuff
        if( AvataaFed + InventoryFeed < needCount ) {

            // no targets! and show message box : Lack item..
            if( multiTargets.Count == 0 ) {

                // The dialog opens only when no target is selected yet, and isSelectLock stays set
                // until either dialog callback clears it; with targets already selected, a
                // shortage just rejects this one.
                isSelectLock = true;
                ManagerBase<UIManager>.Instance.DeselectObject();

                // The requested count is needCount minus the stored count, e.g. 1 - 0 = 1.
                ManagerBase<WidgetManager>.Instance.CrystalPayment( "CrystalPayment_LackGoods"
                                                                  , new MaterialItem() { ItemRef = stuffRefID, Count = (short)(needCount - AvataaFed) }
                                                                  , 0 // gp
                                                                  , 0 // cash
                                                                  , GOAction.New(GetUIStateHostage()).OnLive(() => {

                    // self touch on back button, change lock state before moving ui state
                    isSelectLock = false;

                    // After a purchase the same target is tried again, and then all selected
                    // targets are fed.
                    TryToUpdateMultiTargetSelection(target);
                    TryAllTargets();

                })
                                                                  , GOAction.New(GetUIStateHostage()).OnLive(() => {

                    isSelectLock = false;

                    // On cancel, TryAllTargets with no selection falls back to the basic state.
                    TryAllTargets();
                })
                                                                  , 0 // FromStoreFlags
                    );
            }

            return false;
        }

        return true;
    }

    override protected void OnAddTarget( TargetSelection ts )
    {
        Stuff itemref = BlueprintStorage.Instance.Tables.Stuff[stuffRefID];
        // Returns -1 for this state's feed and 0 for any other reference; the result is passed as
        // the count to the consume effect.
        short virtualRefCount = GetReservedItemCount(stuffRefID);

        ManagerBase<AssetChangesetManager>.Instance.EnqueueConsumeEffectStuffInField( GetAssetBasket()
                                                                                      , ts.gameObject
                                                                                      , itemref
                                                                                      , virtualRefCount
                                                                                      , 0 //FromStoreFlags
                                                                                      );

        // lock livestock
        Identity identity = ts.gameObject.GetComponent<Identity>();
        LivestockObject livestockObject = ts.gameObject.GetComponent<LivestockObject>();
        LivestockController livestockCtrl = ManagerBase<LivestockManager>.Instance.FindController( livestockObject.ranchNo, (short) identity.instanceID.id );
        // This lock is what OnCheckTarget tests and what Leave and the feed reply undo.
        livestockCtrl.Locked = true;
    }

    public short GetReservedItemCount(int stuffRefID)
    {
        if (this.stuffRefID == stuffRefID)
        {
            return -1;
        }

        return 0;
    }

    public override void Leave()
    {
        // Releases every selected animal, including ones never sent in a feed request.
        foreach( var t in multiTargets ) {

            // unlock livestock
            Identity identity = t.gameObject.GetComponent<Identity>();
            LivestockObject livestockObject = t.gameObject.GetComponent<LivestockObject>();
            LivestockController livestockCtrl = ManagerBase<LivestockManager>.Instance.FindController( livestockObject.ranchNo, (short) identity.instanceID.id );
            livestockCtrl.Locked = false;
        }

        base.Leave();
    }

    public override void TryAllTargets()
    {
        // 선택중이면 타겟 터치 무시
        if( isSelectLock ) {
            return;
        }

        // With nothing selected, no request is sent.
        if( multiTargets.Count == 0 ) {

            ManagerBase<UIManager>.Instance.ChangeToBasicState();

        } else {

            // One entry per selected animal, holding its livestock number and ranch number.
            var packetModels = new List<RanchLiveStock>();

            foreach ( var t in multiTargets ) {
                
                Identity identity = t.gameObject.GetComponent<Identity>();
                LivestockObject livestockObject = t.gameObject.GetComponent<LivestockObject>();
                LivestockController livestockCtrl = ManagerBase<LivestockManager>.Instance.FindController( livestockObject.ranchNo, (short) identity.instanceID.id );

                packetModels.Add(new RanchLiveStock() {
                    LivestockNo = (short) livestockCtrl.ID.id,
                    RanchNo = livestockObject.ranchNo,
                });
            }

            // The reply handler unlocks the animals before switching back to the basic state.
            NetworkHelper.SendLivestockFeedPut(GetAssetBasket(), 0, packetModels, ackHandler: () => {

                // unlock livestock
                foreach ( var t in multiTargets ) {
                    
                    // unlock livestock
                    Identity identity = t.gameObject.GetComponent<Identity>();
                    LivestockObject livestockObject = t.gameObject.GetComponent<LivestockObject>();
                    LivestockController livestockCtrl = ManagerBase<LivestockManager>.Instance.FindController( livestockObject.ranchNo, (short) identity.instanceID.id );
                    livestockCtrl.Locked = false;
                }

                ManagerBase<UIManager>.Instance.ChangeToBasicState();
            });
        }
    }
}
