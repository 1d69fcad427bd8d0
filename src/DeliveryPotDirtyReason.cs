/*
 * Bit flags that combine, so SceneChanged|LevelUp is 3 and DragonCall is 16.
 */
using System;

[Flags]
public enum DeliveryPotDirtyReason
{
	None = 0,
	SceneChanged = 1,
	LevelUp = 2,
	DragonAdd = 4,
	DragonLeave = 8,
	DragonCall = 0x10
}
