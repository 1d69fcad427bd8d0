/*
 * Connects the detail popup's 3D preview area to the UI manager's dweller preview. It starts,
 * animates and stops the preview for the stored appearance, placing the model at footReference's
 * screen position, and turns the model with horizontal drags.
 */
using UnityEngine;

public class DwellerLookView : MonoBehaviour {
    public Transform footReference;
    public CharacterAppearenceData npcAppearence;

    public void ShowAppearence() {
        // Nothing is shown until npcAppearence is set.
        if (npcAppearence != null) {
            ManagerBase<UIManager>.Instance.StartDwellerView(npcAppearence, ManagerBase<WidgetManager>.Instance.GetCamera().WorldToScreenPoint(footReference.position));
        }
    }

    public void StartDwellerUpgradeAnim() {
        ManagerBase<UIManager>.Instance.StartDwellerUpgradeAnim(npcAppearence);
    }

    public void HideAppearence() {
        ManagerBase<UIManager>.Instance.StopDwellerView();
    }

    private void OnDrag() {
        // The horizontal pixel delta becomes degrees about Vector3.down; for example, a 5-pixel
        // drag to the right turns the Equip child 5 degrees about the down axis.
        float dragSpeed = UICamera.currentTouch.delta.x;
        GameObject dwellerCam = ManagerBase<UIManager>.Instance.dwellerCam;
        if (dwellerCam != null) {
            Transform npcTransform = dwellerCam.transform.FindChild("Equip");
            npcTransform.Rotate(Vector3.down * dragSpeed);
        }
    }
}
