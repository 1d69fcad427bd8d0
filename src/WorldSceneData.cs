public class WorldSceneData
{
    public WorldSceneData()
    {
    }

    /// <summary>
    /// Copies the InstanceID values by assignment.
    /// </summary>
    public WorldSceneData(WorldSceneData data)
    {
        TownID = data.TownID;
        BuildingID = data.BuildingID;
        BuildingRefID = data.BuildingRefID;
        InteriorID = data.InteriorID;
        InteriorRefID = data.InteriorRefID;
        InteriorOwnerID = data.InteriorOwnerID;
    }

    /// <summary>
    /// 마을 아이디
    /// </summary>
    public long TownID
    {
        get;
        set;
    }

    /// <summary>
    /// 건물을 구분하는 아이디
    /// </summary>
    public InstanceID BuildingID
    {
        get;
        set;
    }

    /// <summary>
    /// 건물 게임 테이블 레퍼런스 아이디
    /// </summary>
    public int BuildingRefID
    {
        get;
        set;
    }

    /// <summary>
    /// 선행 도시(실내) 아이디
    /// </summary>
    public InstanceID InteriorID
    {
        get;
        set;
    }

    /// <summary>
    /// 선행 도시(실내) 게임 테이블 레퍼런스 아이디
    /// </summary>
    public int InteriorRefID
    {
        get;
        set;
    }

    /// <summary>
    /// 선행 도시 소지자 아이디
    /// </summary>
    public long InteriorOwnerID
    {
        get;
        set;
    }

    /// <summary>
    /// 마을인지 여부
    /// </summary>
    /// <returns>True if  InteriorID.id == 0</returns>
    public bool IsOutdoor()
    {
        return InteriorID.id == 0;
    }
}
