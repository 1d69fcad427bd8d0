/*
 * Data for context-menu buttons. The action button keeps the InputTarget the menu was opened on
 * and exposes its object and Identity. The item-choose button adds item ref IDs and quantities,
 * and refreshes the owned quantity from storage on request.
 */
using Core;
using QuavaRix.Blueprint;

using UnityEngine;

public class UIContextActionButton : UIContextBase {
    public UIContextActionButton(InputTarget inputTarget) : base() {
        this.inputTarget = inputTarget;
    }

    public InputTarget inputTarget;

    public GameObject target {
        get {
            return inputTarget.target;
        }
    }

    public Identity identity {
        get {
            return inputTarget.identity;
        }
    }
}

public class UIContextItemChooseButton : UIContextActionButton {
    public int iconRefID;
    public int itemRefID;
    public int mineQty;
    public int reqQty;
    public StuffType stuffType;

    public UIContextItemChooseButton(InputTarget inputTarget) : base(inputTarget) { }

    public void UpdateItemQty() {
        // Barn-type items are counted in the stuff storage; every other type is counted in the
        // seed storage.
        if (stuffType == StuffType.Barn) {
            mineQty = DataManager.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(this.itemRefID);
        }
        else {
            mineQty = DataManager.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(this.itemRefID);
        }
    }
}
