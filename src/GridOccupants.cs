/// <summary>
/// Bit flags for what occupies a grid cell, which can be combined.
/// </summary>
[System.Flags]
public enum GridOccupants
{
	None = 0,
	Site = 1 << 0,
	Farm = 1 << 2,
	Ranch = 1 << 3,
	Building = 1 << 4,
	Prop = 1 << 5,
	Tree = 1 << 6,
	Rock = 1 << 7,
	Relic = 1 << 8,
	Letter = 1 << 10,
	FloorTile = 1 << 11,
	Fence = 1 << 12,
	/// <summary>
	/// WaterWay takes bit 16, out of order in the list; PartitionV, PartitionR and Block fill bits
	/// 13 to 15.
	/// </summary>
	WaterWay = 1 << 16,
	PartitionV = 1 << 13,
	PartitionR = 1 << 14,
	Block = 1 << 15,
	/// <summary>
	/// The union of bits 20 to 23 (0xF00000); C# allows it to refer to members declared after it.
	/// </summary>
	PathObstacle = PathObstacle_0 | PathObstacle_1 | PathObstacle_2 | PathObstacle_3,
	PathObstacle_0 = 1 << 20,
	PathObstacle_1 = 1 << 21,
	PathObstacle_2 = 1 << 22,
	PathObstacle_3 = 1 << 23,
	Npc = 1 << 30,
}
