/*
 * Shows one cloth bag item in a reusable scroll cell and hands it to the closet cabinet widget
 * when it is dragged onto a cabinet slot. UpdateData stores the cell data and redraws, and the
 * drag handlers later read that same stored data.
 */
using System;
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class AvatarClothSlot : UIReuseScrollViewCell
{
    public UITexture iconTexture;
    public UILabel itemCount;

    private EquipCellDataEx equipCellData;

    public int itemRefId;
    public int index;

    public EquipCellDataEx GetData()
    {
        return equipCellData;
    }

    public override void UpdateData(IReuseCellData cellData)
    {
        // The cast yields null for any other cell type, and the next line then throws.
        this.equipCellData = cellData as EquipCellDataEx;
        index = equipCellData.Index;
        UpdateView(this.equipCellData.Data);
    }

    void UpdateView(QuavaRix.ClothBagItem data)
    {
        var deco = transform.Find("Frame/Deco");
        // An empty cell keeps its frame but at alpha 0, hiding it along with the icon and deco.
        if (data == null)
        {
            deco.gameObject.SetActive(false);
            iconTexture.gameObject.SetActive(false);
            transform.FindChild("Frame").GetComponent<UISprite>().spriteName = "StitchBoxBrown";
            transform.FindChild("Frame").GetComponent<UISprite>().alpha = 0f;
        }
        else
        {
            deco.gameObject.SetActive(true);
            iconTexture.gameObject.SetActive(true);
            itemRefId = data.EquipmentRef;
            iconTexture.mainTexture = ResourceHelper.GetEquipmentIconTextureById(itemRefId);
            
            // A count is shown only for stacks above one.
            if (data.ItemCount > 1)
            {
                itemCount.text = data.ItemCount.ToString();
            }
            else
            {
                itemCount.text = string.Empty;
            }

            // The green frame and the equipped marker both follow IsEquipped.
            transform.FindChild("Frame").GetComponent<UISprite>().spriteName =
                equipCellData.IsEquipped ? "StitchBoxGreen" : "StitchBoxBrown";

            transform.FindChild("Frame").GetComponent<UISprite>().alpha = 1f;

            deco.Find("AvatarEquipped").gameObject.SetActive(equipCellData.IsEquipped);
        }
    }

    public void DragEnd(GameObject obj) 
    {
        if(obj == null)
            return;

        AvatarCabinetSlot cabinetSlot = obj.GetComponent<AvatarCabinetSlot>();
        // A drop counts when it lands on a cabinet slot or on an object named FG; anything else is
        // ignored.
        if(cabinetSlot != null || obj.name.Equals("FG"))
        {
            MoveCabinet();
        }
    }

    public void MoveCabinet ()
    {
        // Empty cells have nothing to move.
        if(equipCellData == null || equipCellData.Data == null)
            return;

        ClosetCabinetWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<ClosetCabinetWidget>("Closet Cabinet Widget");

        // When the cabinet widget is not present the drag has no effect.
        if(widget != null)
        {
            widget.OnClickBagItem(equipCellData);
        }
    }
}
