/*
 * Marks an outdoor spawn position of one of three entry kinds. In the editor it is drawn as a
 * sphere plus a half-unit forward ray, colored by kind.
 */
using UnityEngine;
using QuavaRix;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

public class OutdoorSpawnPoint : MonoBehaviour
{
    public enum PointType
    {
        TownEntry,
        BuildingEntry,
        StationEntry
    }
    
    public PointType spotType = OutdoorSpawnPoint.PointType.TownEntry;
    public int buidlingRefID;

    void OnDrawGizmos()
    {
        // Yellow is for town entries, blue for buildings and green for stations; the color is set
        // once before both shapes are drawn.
        switch (spotType)
        {
            case OutdoorSpawnPoint.PointType.TownEntry:
                Gizmos.color = Color.yellow;
                break;
            case OutdoorSpawnPoint.PointType.BuildingEntry:
                Gizmos.color = Color.blue;
                break;
            case OutdoorSpawnPoint.PointType.StationEntry:
                Gizmos.color = Color.green;
                break;
        }
        Gizmos.DrawSphere(transform.position, 0.1f);

        Vector3 direction = transform.TransformDirection(Vector3.forward) * 0.5f;
        Gizmos.DrawRay(transform.position, direction);
    }
}
