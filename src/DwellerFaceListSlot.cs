/*
 * Draws one reusable cell in the dweller face list of the ticket change widget, with green
 * backgrounds for the selected cell and brown ones otherwise, and forwards taps to that widget.
 * UpdateData must run before a tap, since clicks read the cell data it stores.
 */
using UnityEngine;
using Blueprint=QuavaRix.Blueprint;

public class DwellerFaceListSlot : UIReuseScrollViewCell {
    private const string normalBG = "StitchBoxBrown";
    private const string selectBG = "StitchBoxGreen";

    private const string normalNameBG = "Main_ContentBg_InBallo5";
    private const string selectNameBG = "Main_ContentBg_InBallo52";

    private DwellerTicketChangeCellData dwellerCellData;
    private Blueprint.Dweller dwellerRef;

    public override void UpdateData(IReuseCellData cellData) {
        dwellerCellData = cellData as DwellerTicketChangeCellData;
        dwellerRef = dwellerCellData.DwellerRef;

        SetNpcRef(dwellerRef);
    }
    
    private void OnDisable() {
        StopAllCoroutines();
    }

    private void SetNpcRef(Blueprint.Dweller dwellerRef) {
        // The highlight reflects IsSelected as it was when UpdateData last ran.
        transform.Find("Face/BG").GetComponent<UISprite>().spriteName = dwellerCellData.IsSelected ? selectBG : normalBG;
        transform.Find("Face/Name/BG").GetComponent<UISprite>().spriteName = dwellerCellData.IsSelected ? selectNameBG : normalNameBG;
        Blueprint.Npc npcRef = BlueprintStorage.Instance.Tables.Npc[dwellerRef.ID];
        UITexture npcFace = transform.Find("Face").GetComponent<UITexture>();
        npcFace.mainTexture = ResourceHelper.GetNpcIconTexture(npcRef.Name + "_" + dwellerRef.Grade.ToString());
        transform.Find("Face/Name").GetComponent<UILabel>().text = npcRef.L10N().ExtName;

        // The cell's GameObject is renamed to the NPC id.
        gameObject.name = npcRef.ID.ToString();
    }

    public void OnClickDweller() {
        // The selected cell and the base-ticket cell cannot be chosen as the new target.
        if (dwellerCellData.IsSelected || dwellerCellData.IsBaseTicket) {
            return;
        }
        DwellerTicketChangeWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerTicketChangeWidget>("Dweller Ticket Change Widget");
        if (widget != null) {
            widget.ChangeTargetDweller(dwellerCellData.DwellerRef);
        }
    }
}
