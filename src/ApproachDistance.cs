/// <summary>
/// Named float distance thresholds; Run and RunWithTool share 4f, and Epsilon at 0.0001f sits far
/// below the smallest, PickUp at 0.4f.
/// </summary>
public static class ApproachDistance
{
	public const float Walk = 1.5f;

	public const float Run = 4f;

	public const float RunWithTool = 4f;

	public const float Gather = 1f;

	public const float PickUp = 0.4f;

	public const float Talk = 1.5f;

	public const float Feed = 0.7f;

	public const float Tree = 1.5f;

	public const float AllowEmotion = 3f;

	public const float Emotion = 1f;

	public const float Epsilon = 0.0001f;
}
