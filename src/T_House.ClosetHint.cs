using System.Collections;
using UnityEngine;

public partial class T_House
{
    /// <summary>
    /// Hint for placing the closet: the finger presses the closet slot of the open place widget
    /// and drags it up into the room, again and again until StopAnim ends it.
    /// </summary>
    public IEnumerator PlayAnimation()
    {
        while (true)
        {
            FingerWidget finger = null;
            try
            {
                var propWidget = ManagerBase<WidgetManager>.Instance.GetWidget<PlaceIndoorWidget>("Place Indoor Widget");
                GameObject slot = propWidget != null ? propWidget.FindSlot(ClosetRefID) : null;
                if (slot != null)
                {
                    finger = ManagerBase<WidgetManager>.Instance.ShowWidget("Finger Widget").GetComponent<FingerWidget>();
                    finger.target = slot.transform;
                    yield return new WaitForSeconds(0.4f);
                    finger.press();
                    yield return new WaitForSeconds(0.4f);
                    finger.drag();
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
