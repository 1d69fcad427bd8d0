/*
 * A network alert widget whose hide handler calls the base handler, forces itself hidden, and
 * returns false.
 */
using UnityEngine;

public class NetworkAlertWidget : WidgetBase
{
    // Unity instance methods

    protected override void Start()
    {
        base.Start();
    }

    // WidgetBase methods
    protected override bool OnHide()
    {
        base.OnHide();
        ForceHide();

        return false;
    }
}
