/*
 * Draws one reusable cell of the dweller collection list. Owned dwellers are shown with their
 * grade and progress to the next grade, and unowned ones with progress toward inviting them.
 * UpdateData stores the cell data, sets the face and name, then picks the owned or locked layout
 * and its ticket bar. dwellerRef must be present, while a null DwellerData marks the dweller as
 * unowned. Tapping opens the detail popup with the same pair of values.
 */
using System.Collections.Generic;
using UnityEngine;
using Blueprint=QuavaRix.Blueprint;

public class DwellerListSlot : UIReuseScrollViewCell {
    private const string normalBar = "Bar_Inbg3";
    private const string grayBar = "Bar_Inbg5";
    private const string redBar = "Bar_Inbg6";

    private DwellerData dwellerData;
    private Blueprint.Dweller dwellerRef;

    public override void UpdateData(IReuseCellData cellData) {
        DwellerCellData dwellerCellData = cellData as DwellerCellData;
        dwellerData = dwellerCellData.DwellerData;
        dwellerRef = dwellerCellData.DwellerRef;

        SetNpcRef(dwellerRef);
        if (dwellerData != null) {
            UpdateOwnedView();
            UpdateOwnedTicketView();
        } else {
            UpdateLockedView();
            UpdateLockTicketView();
        }
	}
    
    private void OnDisable() {
        StopAllCoroutines();
    }

    private void SetNpcRef(Blueprint.Dweller dwellerRef) {
        Blueprint.Npc npcRef = BlueprintStorage.Instance.Tables.Npc[dwellerRef.ID];
        UITexture npcFace = transform.Find("Face").GetComponent<UITexture>();
        // The list uses the dweller icon set rather than the NPC icon, named by NPC name and
        // grade.
        npcFace.mainTexture = ResourceHelper.GetDwellerIconTexture(npcRef.Name + "_" + dwellerRef.Grade.ToString());
        // Shows only a sub-rectangle of the icon in UV space: it starts 15.7% across and 12.3% up,
        // and spans 68.35% of the width and 75.19% of the height.
        npcFace.uvRect = new Rect(0.157f, 0.123f, 0.6835f, 0.7519f);
        transform.Find("Name").GetComponent<UILabel>().text = npcRef.L10N().ExtName;

        gameObject.name = npcRef.ID.ToString();
    }
    
    /// <summary>
    /// The Face/Off overlay is hidden in both layouts; ownership is shown by the material and by
    /// the Owned or Locked group.
    /// </summary>
    private void UpdateOwnedView() {
        transform.Find("Owned").gameObject.SetActive(true);
        transform.Find("Locked").gameObject.SetActive(false);
        transform.Find("Face/Off").gameObject.SetActive(false);
        transform.Find("Face").GetComponent<UITexture>().material = Resources.Load<Material>("Materials/DwellerListOn");
        // Each of the S, A and B grades has its own marker, and only the one matching the owned
        // grade is active.
        transform.Find("Owned/S").gameObject.SetActive(dwellerData.DwellerRef.Grade == Blueprint.DwellerGradeType.S);
        transform.Find("Owned/A").gameObject.SetActive(dwellerData.DwellerRef.Grade == Blueprint.DwellerGradeType.A);
        transform.Find("Owned/B").gameObject.SetActive(dwellerData.DwellerRef.Grade == Blueprint.DwellerGradeType.B);
    }

    private void UpdateLockedView() {
        transform.Find("Locked").gameObject.SetActive(true);
        transform.Find("Owned").gameObject.SetActive(false);
        transform.Find("Face/Off").gameObject.SetActive(false);
        transform.Find("Face").GetComponent<UITexture>().material = Resources.Load<Material>("Materials/DwellerListOff");
    }

    /// <summary>
    /// Mirrors the detail popup's owned ticket view, and switches the cell to Label_OK once enough
    /// tickets for the next grade are held.
    /// </summary>
    private void UpdateOwnedTicketView() {
        Transform ratingTransform = transform.Find("Ticket");
        int myTicketCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(dwellerRef.TicketID);
        Blueprint.Dweller nextUpgradeDwellerRef = null;
        // The next grade is the record in the same group whose grade value is one above; the last
        // match enumerated wins.
        foreach (KeyValuePair<int, Blueprint.Dweller> pair in BlueprintStorage.Instance.Tables.Dweller.Records) {
            if (pair.Value.GroupID == dwellerRef.GroupID && (int)(dwellerRef.Grade) + 1 == (int)(pair.Value.Grade)) {
                nextUpgradeDwellerRef = pair.Value;
            }
        }
        // For example, 12 tickets toward a cost of 10 writes "12/10", turns the bar red and shows
        // Label_OK in place of Label.
        if (nextUpgradeDwellerRef != null) {
            ratingTransform.GetComponent<UIProgressBar>().value = (float)myTicketCount/(float)nextUpgradeDwellerRef.TicketAmount;
            ratingTransform.FindChild("Value").GetComponent<UILabel>().text = myTicketCount.ToString() + "/" + nextUpgradeDwellerRef.TicketAmount.ToString();
            if (myTicketCount >= nextUpgradeDwellerRef.TicketAmount) {
                ratingTransform.FindChild("FG").GetComponent<UISprite>().spriteName = redBar;
            } else {
                ratingTransform.FindChild("FG").GetComponent<UISprite>().spriteName = normalBar;
            }
            transform.Find("Owned/Label").gameObject.SetActive(myTicketCount < nextUpgradeDwellerRef.TicketAmount);
            transform.Find("Owned/Label_OK").gameObject.SetActive(myTicketCount >= nextUpgradeDwellerRef.TicketAmount);
        } else {
            // At the top grade the bar is full, the label reads "n/0", and both labels are hidden.
            ratingTransform.GetComponent<UIProgressBar>().value = 1;
            ratingTransform.FindChild("Value").GetComponent<UILabel>().text = myTicketCount.ToString() + "/0";
            ratingTransform.FindChild("FG").GetComponent<UISprite>().spriteName = normalBar;
            transform.Find("Owned/Label").gameObject.SetActive(false);
            transform.Find("Owned/Label_OK").gameObject.SetActive(false);
        }
    }

    private void UpdateLockTicketView() {
        Transform ratingTransform = transform.Find("Ticket");
        int myTicketCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(dwellerRef.TicketID);
        // Progress is measured against the entry's own TicketAmount: for example, 4 tickets toward
        // 20 gives 0.2 and "4/20".
        ratingTransform.GetComponent<UIProgressBar>().value = (float)myTicketCount/(float)dwellerRef.TicketAmount;
        ratingTransform.FindChild("Value").GetComponent<UILabel>().text = myTicketCount.ToString() + "/" + dwellerRef.TicketAmount.ToString();
        if (myTicketCount >= dwellerRef.TicketAmount) {
            ratingTransform.FindChild("FG").GetComponent<UISprite>().spriteName = redBar;
        } else {
            ratingTransform.FindChild("FG").GetComponent<UISprite>().spriteName = normalBar;
        }
        transform.Find("Locked/Label").gameObject.SetActive(myTicketCount < dwellerRef.TicketAmount);
        transform.Find("Locked/Label_OK").gameObject.SetActive(myTicketCount >= dwellerRef.TicketAmount);
    }

    /// <summary>
    /// A null dwellerData is passed through, which opens the popup in its unowned form.
    /// </summary>
    public void OnClickDwellerInfo() {
        DwellerDetailWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Dweller Detail Widget") as DwellerDetailWidget;
        widget.myDwellerData = dwellerData;
        widget.dwellerRef = dwellerRef;
    }
}
