/*
 * Declares region layers, two bit-flag sets and an effect state; flag members are powers of two,
 * so Town equals 32 | 64 | 128, which is 224.
 */
using System;

public enum RegionLayers
{
	Walkable = 0,
	Estate = 1,
	Estate2 = 2,
	Droppable = 3,
	Max = 4,
}

[Flags]
public enum ReleasePropOptions
{
	None = 0,
	SendSync = 1,
	MandatoryRelease = 2,
	FallOnGround = 4,
}

public enum SceneFXState
{
	Idle = 0,
	Play = 1,
	Finish = 2,
}

[Flags]
public enum SceneType
{
	None = 0,
	FrontendMenu = 1,
	Download = 4,
	Avatar = 8,
	Prologue = 16,
	TownIdle = 32,
	Indoor = 64,
	Outdoor = 128,
	MapTool = 1024,
	Town = TownIdle | Indoor | Outdoor,
	All = FrontendMenu | Download | Avatar | Prologue | Town | MapTool,
}
