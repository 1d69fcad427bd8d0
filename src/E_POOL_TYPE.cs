/// <summary>
/// Seventeen pool kinds numbered from World 0, with Max at 17 counting them.
/// </summary>
public enum E_POOL_TYPE
{
	World,
	CharacterPart,
	Creature,
	Animal,
	Fish,
	Tree,
	Flower,
	Site,
	Farm,
	Crop,
	Ranch,
	WildObject,
	Prop,
	Factory,
	FloorTile,
	Building,
	Interior,
	Max
}
