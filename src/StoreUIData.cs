/*
 * Holds a selected index and a horizontal scroll offset; SetTabIndex only resets scrollX to zero.
 */
using UnityEngine;
using QuavaRix;

public class StoreUIData
{
    public int selectedIndex;
    public float scrollX;
    public StoreUIData()
    {
    }
    
    public void SetTabIndex(int index)
    {
        scrollX = 0.0f;
    }
}
