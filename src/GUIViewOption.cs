/// <summary>
/// Bit flags for what a GUI view shows; Default equals TopHUD, and NoHUD is zero.
/// </summary>
[System.Flags]
public enum GUIViewOption
{
	Default = TopHUD,
	NoDim = 1 << 0,
	TopHUD = 1 << 1,
	BottomHUD = 1 << 2,
	Quest = 1 << 3,
	HUD = TopHUD | Quest,
	KeepHUD = TopHUD | BottomHUD | Quest,
	NoHUD = 0,
	CloseOnTouchBG = 1 << 4,
	Chat = 1 << 5,
}
