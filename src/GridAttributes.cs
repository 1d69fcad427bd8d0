/// <summary>
/// Bit flags for a grid cell: material bits gathered under MatMask, plus walkable, movable, estate
/// and droppable flags.
/// </summary>
[System.Flags]
public enum GridAttributes
{
	None = 0,
	MatGround = 1 << 0,
	/// <summary>
	/// No member takes bit 1; MatSand starts at 1 &lt;&lt; 2.
	/// </summary>
	MatSand = 1 << 2,
	MatGrass = 1 << 3,
	MatRiver = 1 << 4,
	MatSea = 1 << 5,
	MatConcreate = 1 << 6,
	/// <summary>
	/// The six material bits together, 1+4+8+16+32+64 = 125; AND a cell's flags with this to keep
	/// only its material.
	/// </summary>
	MatMask = MatGround | MatSand | MatGrass | MatRiver | MatSea | MatConcreate,
	Walkable = 1 << 10,
	Movable = 1 << 11,
	Estate = 1 << 22,
	Estate2 = 1 << 23,
	Droppable = 1 << 25,
}

public struct GridFenceAttr
{
	public int selectedNo;
	public QuavaRix.Blueprint.Direction selectedDir;
}

public struct GridFloorAttr
{
	public int selectedNo;
	public QuavaRix.Blueprint.Direction selectedDir;
}
