/*
 * Declares a popup type with no behaviour beyond PopupBaseType1.
 */
using UnityEngine;

public class SpecialtyRoseWidget : PopupBaseType1
{

}
