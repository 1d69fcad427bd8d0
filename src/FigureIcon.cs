/// <summary>
/// Poses, faces, mouths and effects for a figure; faces and mouths list the same six names in the
/// same order, so their numbers match.
/// </summary>
public enum FigurePoses
{
	Base,
	Angry,
	HandUp,
	Cheer,
	Sigh,
	Boast,
}

public enum FigureFaces
{
	None,
	Alarm,
	Embarrass,
	Smile,
	Upset,
	Boast,
}

public enum FigureMouths
{
	None,
	Alarm,
	Embarrass,
	Smile,
	Upset,
	Boast,
}

public enum FigureFXs
{
	Emphasize,
	Sweat,
	Sigh,
}
