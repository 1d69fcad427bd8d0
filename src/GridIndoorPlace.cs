/*
 * Tracks vertical occupancy of one indoor grid cell: each placed prop claims consecutive 0.5-unit
 * height slots recorded as GridObjectAttribute entries, while currentHeight accumulates the
 * stacked height of ordinary props. SetOccupyAttribute adds slots, RemoveOccupyAttribute drops
 * every slot of a prop and lowers the height, and IsIntersectIndex tests a proposed placement
 * against the recorded slots.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;

public class GridObjectAttribute
{
    public short placementType = 0;
    // 실제 가구 배치시 오브젝팅 타입의 타운 GRID정보
    public int occupyIndex = 0;

    public InstanceID propId;
}

public class GridIndoorPlace : Grid
{
    public const float MaxGridHeight = 3f;
    // 최대 타운 GRID 높이
    public const float UnitGridHeight = 0.5f;
    // 타운 GRID 높이 단위
    public float currentHeight;
    // 타운 GRID에 배치된 가구 높이    

    public List<GridObjectAttribute> gridObjAttibute = new List<GridObjectAttribute>();

    public GridIndoorPlace(int gridX, int gridY, GridAttributes attr) : base(gridX, gridY, attr)
    {
    }

    public GridIndoorPlace(int gridX, int gridY) : base(gridX, gridY)
    {
    }

    // 현재 가구 높이, 가구 배치Type, 가구 높이, 가구 ID
    public void SetOccupyAttribute(InstanceID propId, float objHeight, float targetHeight, short placementType)
    {
        // Wall and NextFloor props start at the slot of targetHeight; others stack from
        // currentHeight. Example: currentHeight 1.0 and objHeight 1.2 give start 2 and ceil(2.4) =
        // 3 slots, indices 2, 3 and 4.
        int oldGridStartIndex = 0;
        if (placementType == (short)PlacementType.Wall || placementType == (short)PlacementType.NextFloor)
        {
            oldGridStartIndex = targetHeight != 0 ? Mathf.CeilToInt(targetHeight / UnitGridHeight) : 0;
        }
        else
        {
            oldGridStartIndex = currentHeight != 0 ? Mathf.CeilToInt(currentHeight / UnitGridHeight) : 0;
        }
        int gridCount = objHeight != 0 ? Mathf.CeilToInt(objHeight / UnitGridHeight) : 0;
        for (int i = 0; i < gridCount; i++)
        {
            GridObjectAttribute attr = new GridObjectAttribute();
            attr.placementType = placementType;
            attr.occupyIndex = oldGridStartIndex + i;
            attr.propId = propId;

            gridObjAttibute.Add(attr);           
        }

        // 대틀, 벽지인 경우 업데이트 하지 않음.
        if ((placementType == (short)PlacementType.Wall)
            || (placementType == (short)PlacementType.NextFloor)
            || (placementType == (short)PlacementType.Carpetbar))
        {
            // Do Nothing
        }
        else
        {
            // Carpetbar slots start at currentHeight above but, like Wall and NextFloor, add no
            // height here.
            currentHeight += objHeight;
        }
    }

    // 현재 가구 높이, 가구 배치Type, 가구 높이, 가구 ID
    public void RemoveOccupyAttribute(InstanceID propId, float objHeight, float targetHeight, short placementType)
    {
        // Returns early when no slot belongs to propId, so removing an unplaced prop leaves
        // currentHeight unchanged.
        bool isOccupied = false;
        for (int i = 0; i < gridObjAttibute.Count; i++)
        {
            if (gridObjAttibute[i].propId == propId)
            {
                isOccupied = true;
                break;
            }
        }

        if (!isOccupied)
            return;

        // 대틀, 벽지인 경우 업데이트 하지 않음.
        if ((placementType == (short)PlacementType.Wall)
            || (placementType == (short)PlacementType.NextFloor)
            || (placementType == (short)PlacementType.Carpetbar))
        {
            // Do Nothing
        }
        else
        {
            currentHeight -= objHeight;
            // Clamps at zero so removing a prop taller than the recorded stack cannot leave a
            // negative height.
            currentHeight = Mathf.Max(0f, currentHeight);
        }

        // Matches are collected first and removed afterwards, so the list is not modified while it
        // is scanned; every slot of the prop goes.
        List<GridObjectAttribute> removeList = new List<GridObjectAttribute>();
        for (int j = 0; j < gridObjAttibute.Count; j++)
        {
            if (gridObjAttibute[j].propId == propId)
                removeList.Add(gridObjAttibute[j]);
        }

        for (int j = 0; j < removeList.Count; j++)
        {
            gridObjAttibute.Remove(removeList[j]);
        }
    }

    // 현재 가구 높이, 가구 높이
    public bool IsIntersectIndex(float objHeight, float targetHeight)
    {
        // Checks the slots the new prop would occupy from targetHeight; objHeight 0 gives no slots
        // and returns false. Example: targetHeight 1.0 and objHeight 0.5 check index 2 only.
        int oldGridStartIndex = targetHeight != 0 ? Mathf.CeilToInt(targetHeight / UnitGridHeight) : 0;
        int gridCount = objHeight != 0 ? Mathf.CeilToInt(objHeight / UnitGridHeight) : 0;

        for (int i = 0; i < gridCount; i++)
        {
            for (int j = 0; j < gridObjAttibute.Count; j++)
            {
                // 벽지, 다음층 가구가 아닐 때
                if ((gridObjAttibute[j].placementType != (short)PlacementType.Wall)
                && (gridObjAttibute[j].placementType != (short)PlacementType.NextFloor))
                {
                    // Any recorded ordinary prop makes the result depend only on stack height: a
                    // target below currentHeight is a hit whatever the slot indices.
                    if (currentHeight > targetHeight)
                        return true;
                }
                else
                {
                    // Wall and NextFloor entries collide only when their recorded slot equals one
                    // of the new slots.
                    if (gridObjAttibute[j].occupyIndex == (oldGridStartIndex + i))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
}
