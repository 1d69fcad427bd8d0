/*
 * Asks the player to confirm repairing a slot building into its next grade. It pays with coins, or
 * through crystal payment when coins fall short. SetTargetInfo must run first: it stores the
 * building id and looks up the next-grade record that OnUpdateView and the repair flow read.
 */
using UnityEngine;

using QuavaRix;
using QuavaRix.Blueprint;


public class BuildingRepairWidget : PopupBaseType1 
{
    private long slotBuildingId;
    private QuavaRix.Blueprint.SlotBuilding nextSlotBuildingRef;
    
    protected override void Start()
    {
        base.Start();
        SetupViewTransform(this.transform.Find("Msg"));
    }
    
    public void SetTargetInfo(long slotBuildingId, int buildngRefID)
    {
        this.slotBuildingId = slotBuildingId;
        QuavaRix.Blueprint.SlotBuilding prevRef = BlueprintStorage.Instance.Tables.SlotBuilding[buildngRefID];
        // Every record is scanned for the same Type and a grade one higher. The loop does not
        // stop, so if several records match, the last one enumerated is kept. If none match, the
        // field keeps its earlier value.
        foreach (var slotBuilding in BlueprintStorage.Instance.Tables.SlotBuilding.Records.Values)
        {
            if (slotBuilding.Type == prevRef.Type && slotBuilding.Grade == prevRef.Grade + 1)
                this.nextSlotBuildingRef = slotBuilding;
        }
    }
    
    protected override void OnUpdateView()
    {
        if (this.nextSlotBuildingRef == null) {
            return;
        }
        viewTransform.Find("Label").GetComponent<UILabel>().text = StringUtil.GetUIString("Question_RepairBuilding", this.nextSlotBuildingRef.L10N().ExtName, null, null, null);
        viewTransform.Find("Coin/Value").GetComponent<UILabel>().text = this.nextSlotBuildingRef.Price.ToNumberString();
    }
    
    private void SendSlotBuildingUpgrade()
    {
        if (this.nextSlotBuildingRef == null) {
            return;
        }
        // With enough coins the request is sent and the popup closes. Otherwise crystal payment is
        // offered for the price, and the action passed to it calls this method again to recheck
        // the coins.
        if (ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin >= this.nextSlotBuildingRef.Price) {
            NetworkHelper.SendSlotBuildingUpgrade((int)this.slotBuildingId);
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
        }
        else {
            ManagerBase<WidgetManager>.Instance.CrystalPayment("CrystalPayment_LackGoods", (QuavaRix.MaterialItem)null, this.nextSlotBuildingRef.Price, 0, GOAction.New(gameObject).OnLive(delegate {
                SendSlotBuildingUpgrade();
            }), null, 0);
        }
    }
    
    public void OnClickRepair()
    {
        if (!IsExpanded()) {
            return;
        }
        SendSlotBuildingUpgrade();
    }
    
    public void OnClickCancel()
    {
        if (!IsExpanded()) {
            return;
        }
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    private void OnNavigateBack()
    {
        OnClickCancel();    
    }
}
