/*
 * Reuse-grid cell whose UpdateData override leaves the cell unchanged.
 */
using UnityEngine;

public class DwellerTicketShopSlot : UIReuseScrollViewCell
{
    private bool waitForTooltip = false;

    public override void UpdateData(IReuseCellData cellData)
    {
    }
}
