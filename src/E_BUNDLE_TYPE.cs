/// <summary>
/// Bundle type codes with gaps: Animal is 1, CharacterAnimation jumps to 6, World to 20, and Max
/// ends at 28.
/// </summary>
public enum E_BUNDLE_TYPE
{
	GameData,
	Animal,
	CharacterAnimation = 6,
	CharacterFaceParts,
	CharacterEquipment,
	CharacterHairParts,
	Scaffolding = 11,
	BuildingExterior,
	Interior,
	Factory = 15,
	FieldDeco,
	Furniture,
	World = 20,
	Prop,
	FX,
	SoundMusic,
	UtilityObject,
	GUITex,
	GUITexFullscreen,
	GUITexItem,
	Max
}
