/*
 * Declares a tooltip type that adds nothing to PopupBaseTooltip.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class LineNotiSpecialtyWidget : PopupBaseTooltip
{
}
