/*
 * Holds inspector-set placement data for a field slot and converts the slot's world position to a
 * grid position through MathFunctions.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Color = UnityEngine.Color;


public class FieldSlot : MonoBehaviour
{
	public int grade = 1;
	public Vector2 dimension = Vector2.one;
	public Direction direction = Direction.South;
	public int slotIndex;
	public bool customPivot;
	public Vector2 pivotOffset;
	/// <summary>
	/// Fixed to true, so GetGridPos always uses the outdoor grid mapping.
	/// </summary>
	private const bool isOutdoor = true;

    public Color GizmoColor = Color.white;

    public GridPos GetGridPos()
    {
        return MathFunctions.GetGridPosByPhysicPos(isOutdoor, this.transform.position);
    }

    void OnDrawGizmos()
    {
        Draw();
    }

    void Draw()
    {

    }
}
