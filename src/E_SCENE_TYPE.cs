/// <summary>
/// Scene types by their older names. The seed field was a scene of its own; it is no scene type of
/// this game, so the current scene is never it.
/// </summary>
public static class E_SCENE_TYPE
{
	public const SceneType SEED_FIELD = (SceneType)2;
}
