/*
 * Records the previous scene, position and player-active flag for a warp; subclasses add a town id
 * or start playerActive true.
 */
using QuavaRix;

/// <summary>
/// 월드맵/본드맵으로 출발할 때 필요한 문맥
/// </summary>
public class WarpContext
{
	public WorldSceneData preScene;

	public bool playerActive;

	public LocalPosition prePos = default(LocalPosition);
}
public class WarpToTakeTrainContext : WarpContext
{
	public long townID;
}
public class WarpToOpenRoadShop : WarpContext
{
    public WarpToOpenRoadShop()
    {
        playerActive = true;
    }
}
