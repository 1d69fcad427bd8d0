/*
 * Scene component of a floor tile that swaps its mesh and yaw when its controller picks a
 * neighbour shape; overlay mode covers the whole object.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class FloorTileObject : OverlayObject {
    public FloorTileObject() { }

    protected override void OnEnterOverlayRenderMode() {
        GOHelper.EnableOverlayRendering(gameObject, ref originalLayers);
    }

    /// <summary>
    /// Index 0 or below is ignored, keeping the current mesh and rotation; the direction becomes a
    /// rotation about Y.
    /// </summary>
    public void SetFloorIndex(int floorIndex, Direction dir, Mesh mesh) {
        if(floorIndex > 0) {
            GetComponent<MeshFilter>().mesh = mesh;
            transform.localEulerAngles = new Vector3(0, MathFunctions.GetAngleFromDirection(dir), 0);
        }
    }

    public void SetFloorIndexChild(int floorIndex, Direction dir, Mesh mesh, Mesh childMesh) {
        if(floorIndex > 0) {
            GetComponent<MeshFilter>().mesh = mesh;
            transform.localEulerAngles = new Vector3(0, MathFunctions.GetAngleFromDirection(dir), 0);
            Transform child = transform.GetChild(0);
            if(child != null) {
                child.GetComponent<MeshFilter>().mesh = childMesh;
            }
        }
    }
}
