/*
 * Base building state: ids, grid position, facing, BGM and a lock flag. The lock flag is reached
 * through Lock and IsLocked.
 */
using QuavaRix;

public class BuildingData : ILockable
{
	public InstanceID BuildingId
	{
		get;
		protected set;
	}

	public InstanceID InteriorId
	{
		get;
		protected set;
	}

	public GridPos LocalGridPos
	{
		get;
		protected set;
	}

	public QuavaRix.Blueprint.Direction Direction
	{
		get;
		protected set;
	}

	public string BGM
	{
		get;
		protected set;
	}

	public bool Locked
	{
		get;
		set;
	}

	public BuildingBuildState BuildState
	{
		get;
		set;
	}

	public void Set(InstanceID buildingId, InstanceID interiorId, GrPos pos, QuavaRix.Blueprint.Direction direction)
	{
		BuildingId = buildingId;
		InteriorId = interiorId;
		SetLocalGridPos(pos, direction);
	}

	/// <summary>
	/// Keeps the current InteriorId type and changes only the number, so an InteriorId must already
	/// be set, as Set does.
	/// </summary>
	public void SetInteriorId(int buildingRefId)
	{
		InstanceID interiorId = new InstanceID(InteriorId.idType, buildingRefId);
		InteriorId = interiorId;
	}

	public void SetLocalGridPos(GrPos sPos, QuavaRix.Blueprint.Direction direction)
	{
		LocalGridPos = sPos.ToGridPos();
		Direction = direction;
	}

	public void Lock(bool locked = true)
	{
		Locked = locked;
	}

	public bool IsLocked()
	{
		return Locked;
	}
}
