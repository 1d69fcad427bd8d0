/*
 * Plain data component holding a panel type, anchor and 2D offset, with no behavior.
 */
using UnityEngine;

public class WidgetPosition : MonoBehaviour
{
    public PanelType panel;
    public WidgetAnchor anchor;
    public Vector2 offset;
}
