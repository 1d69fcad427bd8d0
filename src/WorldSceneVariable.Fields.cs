/// <summary>
/// The state of WorldSceneVariable that its other half reads.
/// </summary>
public partial class WorldSceneVariable
{
    private WorldSceneData worldSceneData;
}
