/*
 * Position inside an interior, or outdoors when the interior id type is Undefined.
 */
using QuavaRix;

public struct LocalPosition
{
	public InstanceID interiorID;

	public float x;

	public float y;

	public float height;

	public float angle;

	public QuavaRix.Blueprint.Direction direction;

	public bool IsOutdoor()
	{
		return interiorID.idType == IdentifierType.Undefined;
	}
}
