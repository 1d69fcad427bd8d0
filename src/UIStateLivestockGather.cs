/*
 * Runs a livestock harvest selection mode in which the player picks animals that have a product
 * ready, then sends one collection request for all of them. OnCheckTarget filters candidates,
 * OnCheckStorage checks barn space before each pick, and OnAddTarget locks the animal's
 * controller, queues its reward effect and plays its harvest sound. Each step resolves the
 * controller from the target's Identity id and its LivestockObject ranch number. TryAllTargets
 * sends the request and unlocks the selected controllers in the response callback; Leave also
 * unlocks every selected controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class UIStateLivestockGather : WorkStateBase
{
    
    private int expBoost;

    public UIStateLivestockGather(GameObject target) : base(UIState.LivestockGather)
    {
        // The Ranch skill experience boost is read once when the state is built and reused for
        // every reward effect queued in OnAddTarget.
        expBoost = ManagerBase<DataManager>.Instance.GetMyAvatar().GetSkillExpBoost(SkillType.Ranch);
    }

    public override void Enter()
    {
        base.Enter();
    }

    protected override bool OnCheckTarget(GameObject target)
    {
        // Once storage has run out, isSelectLock rejects every further target until the state
        // changes.
        if (isSelectLock) return false;
        Identity ident = target.GetComponent<Identity>();
        if (ident.instanceID.idType != IdentifierType.Livestock) return false;

        LivestockObject livestockObj = target.gameObject.GetComponent<LivestockObject>();
        if (livestockObj == null) return false;
            
        LivestockController livestockCtrl = ManagerBase<LivestockManager>.Instance.FindController(livestockObj.ranchNo, (short)ident.instanceID.id);
        
        // A controller locked by OnAddTarget fails this check, so the same animal cannot be picked
        // twice in one gather.
        return livestockCtrl == null ? false : (!livestockCtrl.Locked && livestockCtrl.GetData().HasProduct());
    }

    protected override bool OnCheckStorage(GameObject target, out StuffType storageType)
    {
        storageType = StuffType.Barn;

        StorageStuffData stuffStorage = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
        Identity ident = target.GetComponent<Identity>();
        LivestockObject livestockObj = target.gameObject.GetComponent<LivestockObject>();
        LivestockController livestockCtrl = ManagerBase<LivestockManager>.Instance.FindController(livestockObj.ranchNo, (short)ident.instanceID.id);
        
        // The barn must fit its current contents, the items already queued in the asset basket,
        // and this animal's product count. For example, with capacity 50, total 40, 6 queued and a
        // product count of 3, 49 fits; a product count of 5 gives 51 and fails.
        bool hasAvailableSpace = (stuffStorage.Capacity >= stuffStorage.TotalCount + GetAssetBasket().GetBarnItemCount() + GetReservedBarnStorage(livestockCtrl));
        if (!hasAvailableSpace)
        {
            // TryAllTargets is called before isSelectLock is set because it returns at once when
            // the lock is on, so this order still sends the targets picked so far.
            TryAllTargets();
            isSelectLock = true;
        }
        return hasAvailableSpace;
    }

    protected override void OnAddTarget(TargetSelection ts)
    {
        Identity ident = ts.gameObject.GetComponent<Identity>();
        LivestockObject livestockObj = ts.gameObject.GetComponent<LivestockObject>();
        LivestockController livestockCtrl = ManagerBase<LivestockManager>.Instance.FindController(livestockObj.ranchNo, (short)ident.instanceID.id);
                
        // The lock stays on until Leave or the TryAllTargets response clears it.
        livestockCtrl.Locked = true;
        
        int stuffRef = livestockCtrl.GetData().LivestockRef.Product.ItemRef;
        var stuffBP = BlueprintStorage.Instance.Tables.Stuff[stuffRef];
        var randStorageCount = GetReservedBarnStorage(livestockCtrl);
        GameObject targetObj = livestockCtrl.GetGameObject();
        
        // The reserved barn count is passed in both count arguments, and the skill boost read in
        // the constructor is applied.
        ManagerBase<AssetChangesetManager>.Instance.EnqueueRewardEffectStuffInField(GetAssetBasket(), targetObj, stuffBP, randStorageCount, randStorageCount, expBoost);
        
        // Only the egg, milk and pork ranch types play a harvest sound; any other type plays none.
        switch (livestockCtrl.GetData().LivestockRef.Type)
        {
            case RanchType.Egg:
                ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Ranch-Chicken-Harvest", 0.5f, false, targetObj);
                break;
            case RanchType.Milk:
                ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Ranch-Cow-Harvest", 0.5f, false, targetObj);
                break;
            case RanchType.Pork:
                ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Ranch-Pig-Harvest", 0.5f, false, targetObj);
                break;
        }
    }

    /// <summary>
    /// Returns the product count defined in the animal's blueprint. This is the amount counted
    /// against barn capacity.
    /// </summary>
    public short GetReservedBarnStorage(LivestockController livestockCtrl)
    {
        return livestockCtrl.GetData().LivestockRef.Product.Count;
    }

    public override void Leave()
    {
        // Clears the lock on every selected animal so that it can be picked again in later
        // gathers.
        foreach (var ts in multiTargets)
        {
            Identity ident = ts.gameObject.GetComponent<Identity>();
            LivestockObject livestockObj = ts.gameObject.GetComponent<LivestockObject>();
            LivestockController livestockCtrl = ManagerBase<LivestockManager>.Instance.FindController(livestockObj.ranchNo, (short)ident.instanceID.id);

            livestockCtrl.Locked = false;
        }

        base.Leave();
    }

    public override void TryAllTargets()
    {
        if (isSelectLock) return;
        
        // With nothing selected, no request is sent and the UI goes straight back to the basic
        // state.
        if (multiTargets.Count == 0)
        {
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
        }
        else
        {
            List<QuavaRix.RanchLiveStock> rswList = new List<QuavaRix.RanchLiveStock>();
            Dictionary<int, int> itemRefCounts = new Dictionary<int, int>();
            
            foreach (var ts in multiTargets)
            {
                Identity ident = ts.gameObject.GetComponent<Identity>();
                LivestockObject livestockObj = ts.gameObject.GetComponent<LivestockObject>();
                LivestockController livestockCtrl = ManagerBase<LivestockManager>.Instance.FindController(livestockObj.ranchNo, (short)ident.instanceID.id);

                rswList.Add(new QuavaRix.RanchLiveStock()
                {
                    LivestockNo = (short)livestockCtrl.ID.id,
                    RanchNo = livestockObj.ranchNo
                });
                
                // The counts are keyed by the livestock blueprint ID, one per animal. For example,
                // two chickens with ID 5 and one cow with ID 7 give {5: 2, 7: 1}.
                int itemRef = livestockCtrl.GetData().LivestockRef.ID;
                int count;
                if (itemRefCounts.TryGetValue(itemRef, out count))
                    itemRefCounts[itemRef] = count + 1;
                else
                    itemRefCounts.Add(itemRef, 1);
            }

            NetworkHelper.SendLivestockProductCollect(GetAssetBasket(), rswList, itemRefCounts, (result)=> 
                {
                    foreach (var ts in multiTargets)
                    {
                        Identity ident = ts.gameObject.GetComponent<Identity>();
                        LivestockObject livestockObj = ts.gameObject.GetComponent<LivestockObject>();
                        LivestockController livestockCtrl = ManagerBase<LivestockManager>.Instance.FindController(livestockObj.ranchNo, (short)ident.instanceID.id);
                
                        livestockCtrl.Locked = false;

                        // On any result other than Success, the pending asset changeset is
                        // flushed; the locks are cleared either way.
                        if (result != QuavaRix.LivestockResult.Success)
                        {
                            ManagerBase<AssetChangesetManager>.Instance.Flush();
                        }
                    }
                    ManagerBase<UIManager>.Instance.ChangeToBasicState();
                }
            );
        }
    }
}
