/*
 * Declares a class with no state, only a public parameterless constructor.
 */
using QuavaRix;
using UnityEngine;

public class OutdoorPropData
{
    public OutdoorPropData()
    {
    }
}
