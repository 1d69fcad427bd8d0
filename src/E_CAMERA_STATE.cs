/// <summary>
/// Camera states; None is zero, followed by seventeen scene and interaction modes.
/// </summary>
public enum E_CAMERA_STATE
{
	None,
	SceneChange,
	OutdoorInit,
	Outdoor,
	OutdoorEnter,
	IndoorInit,
	Indoor,
	TownArrive,
	Talk,
	TargetFocus,
	MyCostume,
	MannequinCostume,
	TryOn,
	AvatarMaker,
	BeautyShop,
	Emotion,
	KickAnimal,
	PlayerWork
}
