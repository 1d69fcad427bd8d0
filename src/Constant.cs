/*
 * Groups fixed numeric settings as compile-time constants in static classes: a reserved invalid
 * reference id, sound volume levels split into global categories and single clips, and distance
 * limits by interaction kind. Nothing here holds state or runs code, and because the values are
 * const the compiler copies each one into the code that reads it.
 */
using UnityEngine;

public static class RefID
{
	/// <summary>
	/// Zero is reserved, so an id equal to 0 reads as Invalid and cannot also name a real entry.
	/// </summary>
	public const int Invalid = 0;
}

public static class SoundVolume
{
	/// <summary>
	/// Category levels run from 0.1 for Ambience up to 1 for Bgm and UI.
	/// </summary>
	public static class Global
	{
		public const float Bgm = 1f;

		public const float Ambience = 0.1f;

		public const float UI = 1f;

		public const float Object3D = 0.5f;
	}

	/// <summary>
	/// Clip levels all lie between 0.2 and 1.0, and each name is prefixed by its feature.
	/// </summary>
	public static class Clips
	{
		public const float BGM_Gacha = 0.3f;

		public const float Avatar_MakeOver = 0.7f;
		public const float Avatar_LevelUp = 0.4f;
		public const float Asset_Arrive = 0.2f;
		public const float Success = 0.8f;
		public const float Fail = 0.8f;
		public const float Alert_Prohibition = 0.8f;
		public const float HudMenu_Expand = 0.4f;
		public const float HudMenu_Shrink = 0.3f;
		public const float HudMenu_SlideUp = 0.3f;
		public const float HudMenu_SlideDown = 0.5f;
		public const float Gacha_Buble = 0.6f;
		public const float Gacha_Crystal = 0.5f;
		public const float Gacha_Special = 0.5f;
		public const float Gacha_Step = 0.6f;
		public const float Gacha_Stop = 0.2f;
		public const float Gacha_WizSpawn = 0.6f;
		public const float Gacha_WizPick = 0.9f;

		public const float Step_Grass = 0.2f;
		public const float Step_Ground = 0.6f;
		public const float Step_Walk = 0.5f;
		public const float Step_Sand = 0.4f;
		public const float Step_Stone = 0.4f;
		public const float Water_Select = 0.8f;

		public const float Crop_Seed = 0.6f;
		public const float Crop_Select = 0.5f;
		public const float Plant_Shake = 0.8f;
		public const float Plant_Water = 0.8f;
		public const float Tree_Cut = 0.6f;
		public const float Tree_Saw = 0.7f;
		public const float Flower_Dig = 0.7f;
		public const float Door_Open = 0.8f;
		public const float Site_Open = 0.7f;
		public const float SlingShot_Trigger = 0.8f;
		public const float SlingShot_Fire = 0.8f;
		public const float Ground_Dig = 0.7f;
		public const float Factory_Select = 1.0f;
		public const float Construction_Complete = 0.8f;
		public const float Construction_Select = 0.8f;

		public const float Ranch_Chicken_Harvest = 0.5f;
		public const float Ranch_Chicken_Select = 0.7f;
		public const float Ranch_Cow_Harvest = 0.5f;
		public const float Ranch_Cow_Select = 0.7f;
		public const float Ranch_Pig_Harvest = 0.5f;
		public const float Ranch_Pig_Select = 0.7f;

		public const float Fish_Cast = 0.8f;
		public const float Fish_Loop = 0.7f;
		public const float Fish_Strike = 0.8f;

		public const float Prize = 1f;

		public const float Train_Depart = 0.8f;
		public const float Train_Arrive = 0.7f;
		public const float Ship_Depart = 0.7f;
		public const float Ship_Load = 0.6f;

		public const float Object_Drop = 0.8f;
	}
}

/// <summary>
/// Values run from 20 for Fishing to 100 for both placements; WorldHeight, Dragging and Picking
/// share 40.
/// </summary>
public static class RaycastDistance
{
	public const float WorldHeight = 40f;
	public const float Dragging = 40f;
	public const float Picking = 40f;
	public const float Fishing = 20f;
	public const float PlaceOnField = 100f;
	public const float PlaceOnMap = 100f;
}
