using System.Collections;
using UnityEngine;

public partial class T_WildObject
{
    /// <summary>
    /// Hint for gathering the shellfish: the finger presses the gather button of the target action
    /// widget, again and again while the shellfish is there, until StopAnim ends it.
    /// </summary>
    public IEnumerator PlayAnimation(ShellfishController shellfishCtrl)
    {
        while (ManagerBase<ShellfishManager>.Instance.FindController(shellfishCtrl.ID) != null)
        {
            FingerWidget finger = null;
            try
            {
                TargetActionWidget targetWidget = ManagerBase<WidgetManager>.Instance.GetWidget<TargetActionWidget>("Target Action Widget");
                Transform button = targetWidget != null ? targetWidget.GetButton(ActionButtonID.WildShellfishGather) : null;
                if (button != null)
                {
                    finger = ManagerBase<WidgetManager>.Instance.ShowWidget("Finger Widget").GetComponent<FingerWidget>();
                    finger.target = button;
                    yield return new WaitForSeconds(0.4f);
                    finger.press();
                    yield return new WaitForSeconds(0.5f);
                }
            }
            finally
            {
                if (finger != null)
                    finger.release();
                ManagerBase<WidgetManager>.Instance.HideWidget("Finger Widget");
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
}
