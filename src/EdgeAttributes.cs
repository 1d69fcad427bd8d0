/*
 * Edge bit flags; Blocked|WallMountable combine to 3, and None is 0.
 */
using System;

[Flags]
public enum EdgeAttributes
{
	None = 0,
	Blocked = 1,
	WallMountable = 2
}
