/*
 * Keeps the tile grids for the town map and for the current indoor room, and answers placement,
 * walkability and neighbour queries over them. LoadOutdoor reads the material and flag layers into
 * outdoorGrids, stamps the registered prop fixtures, then builds an A* grid graph. LoadIndoor does
 * the same for a room from byte data passed in, filling two parallel lists and a graph with
 * half-size nodes. Every lookup turns global grid coordinates into a row-major list index relative
 * to outdoorRect or indoorRect, so those rects and the lists must always change together.
 * Occupancy changes update Grid occupants, an optional debug texture and the path graph's area,
 * and UnloadTown and UnloadIndoor clear each side.
 */
using Core;
using Core.Utility;
using CData;
using Pathfinding;
using QuavaRix;
using QuavaRix.Blueprint;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

public class GridSystem : ManagerBase<GridSystem>
{
    /// <summary>
    /// Byte values stored in the material map. LoadDataFromFile maps each of the four land kinds to
    /// a material flag plus Movable, and RIVER and SEA to a material flag only. NONE, ALL or any
    /// other byte gives no material flag at all.
    /// </summary>
    public enum E_MATERIAL_TYPE
    {
        NONE = 0,
        GROUND = 1,
        SAND = 2,
        GRASS = 3,
        RIVER = 4,
        SEA = 5,
        CONCREATE = 6,
        ALL = 7,
    };

    /// <summary>
    /// Null until CreateOutdoorPathGraph runs, and null again after ClearOutdoor; SetUnwalkable and
    /// UnsetUnwalkable skip graph updates while it is null.
    /// </summary>
    private TGridGraph outdoorPathGraph;
    private TGridGraph indoorPathGraph;
    /// <summary>
    /// 256 by 256 debug texture with one pixel per grid cell, offset by 128. OpenOccupantTexture
    /// creates it and CloseOccupantTexture drops it.
    /// </summary>
    public Texture2D occupantTexture;
    /// <summary>
    /// Set by the GridPos-based SetOccupied and UnsetOccupied when they paint pixels, so
    /// UpdateOccupantTexture uploads once for any number of changes.
    /// </summary>
    private bool occupantDirty;
    private bool useOccupantTexture;
    private GridFloor gridFloor;
    private GridFence gridFence;

    /// <summary>
    /// One Grid per outdoor cell in row-major order: index = (y - yMin) * width + (x - xMin),
    /// measured against outdoorRect.
    /// </summary>
    private List<Grid> outdoorGrids = new List<Grid>();
    private Rect outdoorRect = new Rect();
    private List<PropGrids> propFixtures = new List<PropGrids>();

    /// <summary>
    /// Same layout, measured against indoorRect. indoorPlaceGrids holds the matching
    /// GridIndoorPlace at the same index, and LoadIndoor and ClearIndoor fill and clear the two
    /// lists together.
    /// </summary>
    private List<Grid> indoorGrids = new List<Grid>();
    private Rect indoorRect = new Rect();
    /// <summary>
    /// True once an outdoor material map has been read. The PropGrids and PropSubGrids overloads of
    /// SetOccupied and UnsetOccupied do nothing while it is false.
    /// </summary>
    private bool loaded;
    List<Grid> emptyGardenGrids = new List<Grid>(256);

    private List<GridIndoorPlace> indoorPlaceGrids = new List<GridIndoorPlace>();

    /// <summary>
    /// Only creates the floor and fence lookup tables used by CheckNearFloorGrid,
    /// CheckNearWaterGrid and CheckNearFenceGrid; no grids exist until a Load call.
    /// </summary>
    public GridSystem()
        : base()
    {
        gridFloor = new GridFloor();
        gridFence = new GridFence();
    }

    /// <summary>
    /// Override of the ManagerBase hook; removes the indoor graph and empties both indoor lists.
    /// </summary>
    public override void UnloadIndoor()
    {
        ClearIndoor();
    }

    /// <summary>
    /// Override of the ManagerBase hook; removes the outdoor grids, the outdoor graph and the
    /// registered prop fixtures.
    /// </summary>
    public override void UnloadTown()
    {
        ClearOutdoor();
    }

    public Rect GetDimension(bool outdoor)
    {
        return outdoor ? outdoorRect : indoorRect;
    }

    /// <summary>
    /// Outdoor positions are not range-checked, so a caller must test IsInArea first or check the
    /// index. Indoor positions outside the inclusive bounds give -1. Example: a 200 by 100 map has
    /// outdoorRect starting at (-100, -50), so cell (0, 0) gives 50 * 200 + 100 = 10100.
    /// </summary>
    public int GridPosToIndex(bool outdoor, int gridX, int gridY)
    {
        if (outdoor)
        {
            return (gridY - (int)outdoorRect.yMin) * (int)outdoorRect.width + (gridX - (int)outdoorRect.xMin);
        }
        else
        {
            if (indoorRect.xMin <= gridX && gridX <= indoorRect.xMax &&
                indoorRect.yMin <= gridY && gridY <= indoorRect.yMax)
            {
                return (gridY - (int)indoorRect.yMin) * (int)indoorRect.width + (gridX - (int)indoorRect.xMin);
            }
            else
            {
                return -1;
            }
        }
    }

    /// <summary>
    /// Outdoor path coordinates are already zero-based, so the result is a plain row-major index
    /// without the rect offset. Indoors it packs the absolute grid position, each part cut to 16
    /// bits, as gridY &lt;&lt; 16 | gridX. With xMin = yMin = -2, path cell (5, 4) is grid (3, 2)
    /// and gives 2 &lt;&lt; 16 | 3 = 131075. Negative coordinates wrap to large ushort values.
    /// </summary>
    public int PathGridPosToIndex(bool outdoor, int pGridX, int pGridY)
    {
        if (outdoor)
        {
            return (pGridY) * (int)outdoorRect.width + (pGridX);
        }
        else
        {
            Rect rect = GetDimension(false);
            ushort gridX = (ushort)(pGridX + (int)rect.xMin);
            ushort gridY = (ushort)(pGridY + (int)rect.yMin);
            return gridY << 16 | gridX;
        }
    }

    /// <summary>
    /// Inverse of GridPosToIndex. With width 200, xMin -100 and yMin -50, index 10100 gives x = 100
    /// - 100 = 0 and y = 50 - 50 = 0. No range check is made on index.
    /// </summary>
    public void IndexToGridPos(bool outdoor, int index, out int gridX, out int gridY)
    {
        if (outdoor)
        {
            int width = (int)outdoorRect.width;

            gridX = index % width + (int)outdoorRect.xMin;
            gridY = index / width + (int)outdoorRect.yMin;
        }
        else
        {
            int width = (int)indoorRect.width;

            gridX = index % width + (int)indoorRect.xMin;
            gridY = index / width + (int)indoorRect.yMin;
        }
    }

    /// <summary>
    /// With useDefault the caller always gets a Grid. A Grid built for an out-of-range position is
    /// not stored in either list, so changes made to it are not kept. The index check against Count
    /// covers outdoor positions, which GridPosToIndex does not range-check.
    /// </summary>
    public Grid GetGridByGridPos(bool outdoor, int gridX, int gridY, bool useDefault)
    {
        int index = GridPosToIndex(outdoor, ((gridX)), ((gridY)));

        if (outdoor)
        {
            if (index >= 0 && index < outdoorGrids.Count)
            {
                return outdoorGrids[index];
            }
        }
        else
        {
            if (index >= 0 && index < indoorGrids.Count)
            {
                return indoorGrids[index];
            }
        }

        return useDefault ? new Grid(gridX, gridY) : (Grid)null;
    }

    public Grid GetGrid(bool outdoor, int gridX, int gridY)
    {
        return GetGridByGridPos(outdoor, gridX, gridY, false);
    }

    public Grid GetGrid(bool outdoor, GridPos gridPos)
    {
        return GetGridByGridPos(outdoor, gridPos.gridX, gridPos.gridY, false);
    }

    /// <summary>
    /// Visits the chosen list in index order, that is row by row from the lowest y.
    /// </summary>
    public void ForEach(bool outdoor, Core.Action<Grid> predicate)
    {
        if (outdoor)
        {
            outdoorGrids.ForEach(grid => predicate.Invoke(grid));
        }
        else
        {
            indoorGrids.ForEach(grid => predicate.Invoke(grid));
        }
    }

    /// <summary>
    /// Adds a grid graph of one-unit nodes matching the map size, then scans. On an even axis the
    /// centre is shifted by half a node so that node centres land on whole grid positions. Example:
    /// width 200 spans -100.5 to 99.5 around centre x -0.5, giving node centres -100 to 99.
    /// </summary>
    private void CreateOutdoorPathGraph()
    {
        outdoorPathGraph = AstarPath.active.astarData.AddGraph(typeof(TGridGraph)) as TGridGraph;
        outdoorPathGraph.width = (int)outdoorRect.width;
        outdoorPathGraph.depth = (int)outdoorRect.height;
        outdoorPathGraph.nodeSize = 1.0f;
        outdoorPathGraph.center = new Vector3(outdoorRect.width % 2 == 0 ? -0.5f : 0.0f, 0.0f, outdoorRect.height % 2 == 0 ? -0.5f : 0.0f);
        outdoorPathGraph.erodeIterations = 0;
        outdoorPathGraph.cutCorners = true;
        outdoorPathGraph.isOutdoor = true;
        outdoorPathGraph.useBuiltInGridSource = true;
        outdoorPathGraph.collision.collisionCheck = false;
        outdoorPathGraph.collision.heightCheck = false;
        outdoorPathGraph.UpdateSizeFromWidthDepth();
        AstarPath.active.Scan();
    }

    /// <summary>
    /// Indoor nodes are half a grid wide, so the graph has twice the cells on each axis over the
    /// same area. The centre is the floored rect centre, moved back half a unit on an even axis.
    /// Example: a rect at (-5, -3) sized 10 by 6 has centre (0, 0) and gets graph centre (-0.5,
    /// -0.5). The outdoor graph's gizmos stay hidden until ClearIndoor shows them again.
    /// </summary>
    private void CreateIndoorPathGraph()
    {
        float centerX = Mathf.Floor(indoorRect.center.x);
        float centerZ = Mathf.Floor(indoorRect.center.y);
        indoorPathGraph = AstarPath.active.astarData.AddGraph(typeof(TGridGraph)) as TGridGraph;
        indoorPathGraph.width = (int)indoorRect.width * 2;
        indoorPathGraph.depth = (int)indoorRect.height * 2;
        indoorPathGraph.nodeSize = 0.5f;
        indoorPathGraph.center = new Vector3(indoorRect.width % 2 == 0 ? centerX - 0.5f : centerX, 0.0f, indoorRect.height % 2 == 0 ? centerZ - 0.5f : centerZ);
        indoorPathGraph.erodeIterations = 0;
        indoorPathGraph.cutCorners = true;
        indoorPathGraph.isOutdoor = false;
        indoorPathGraph.useBuiltInGridSource = true;
        indoorPathGraph.collision.collisionCheck = false;
        indoorPathGraph.collision.heightCheck = false;
        indoorPathGraph.UpdateSizeFromWidthDepth();
        AstarPath.active.Scan();

        if (outdoorPathGraph != null)
        {
            outdoorPathGraph.drawGizmos = false;
        }
    }

    /// <summary>
    /// mapType is written with two digits, so 3 reads "Maps/Map03.Mat.bytes". Only the material map
    /// is required: if it is missing the method returns early and loaded stays false. Any other
    /// layer that is missing just leaves its flag unset on every cell.
    /// </summary>
    private void LoadDataFromFile(int mapType)
    {
        string mapPath = string.Format("Maps/Map{0:00}.Mat.bytes", mapType);
        TextAsset mapAsset = ResourceHelper.Load(E_BUNDLE_TYPE.GameData, -1, mapPath, typeof(TextAsset)) as TextAsset;

        if (mapAsset == null) { return; }

        string walkablePath = string.Format("Maps/Map{0:00}.Walkable.bytes", mapType);
        TextAsset walkableAsset = ResourceHelper.Load(E_BUNDLE_TYPE.GameData, -1, walkablePath, typeof(TextAsset)) as TextAsset;
        string estatePath = string.Format("Maps/Map{0:00}.Estate.bytes", mapType);
        TextAsset estateAsset = ResourceHelper.Load(E_BUNDLE_TYPE.GameData, -1, estatePath, typeof(TextAsset)) as TextAsset;
        string estate2Path = string.Format("Maps/Map{0:00}.Estate2.bytes", mapType);
        TextAsset estate2Asset = ResourceHelper.Load(E_BUNDLE_TYPE.GameData, -1, estate2Path, typeof(TextAsset)) as TextAsset;
        string dropablePath = string.Format("Maps/Map{0:00}.Droppable.bytes", mapType);
        TextAsset dropableAsset = ResourceHelper.Load(E_BUNDLE_TYPE.GameData, -1, dropablePath, typeof(TextAsset)) as TextAsset;

        ISerializer ser = ProtocolSerializerFactory.Create();

        var map = ser.Deserialize<GridByteData>(new MemoryStream(mapAsset.bytes));
        GridBitData walkable = null;
        GridBitData estate = null;
        GridBitData estate2 = null;
        GridBitData dropable = null;

        if (walkableAsset != null)
        {
            walkable = ser.Deserialize<GridBitData>(new MemoryStream(walkableAsset.bytes));
        }
        if (estateAsset != null)
        {
            estate = ser.Deserialize<GridBitData>(new MemoryStream(estateAsset.bytes));
        }
        if (estate2Asset != null)
        {
            estate2 = ser.Deserialize<GridBitData>(new MemoryStream(estate2Asset.bytes));
        }
        if (dropableAsset != null)
        {
            dropable = ser.Deserialize<GridBitData>(new MemoryStream(dropableAsset.bytes));
        }

        // The map is centred on the origin: width 200 and height 100 give a rect from (-100, -50)
        // to (100, 50).
        outdoorRect = new Rect(-map.Width / 2.0f, -map.Height / 2.0f, map.Width, map.Height);

        // Both loops walk local and global coordinates together, in the same row-major order that
        // GridPosToIndex uses. Each computed index therefore equals the list's current Count, so
        // Insert appends; this holds only when outdoorGrids starts empty.
        for (int globalY = (int)outdoorRect.yMin, localY = 0; localY < map.Height; globalY++, localY++)
        {
            for (int globalX = (int)outdoorRect.xMin, localX = 0; localX < map.Width; globalX++, localX++)
            {
                var attr = GridAttributes.None;

                var value = map.Get(localX, localY);
                switch (value)
                {
                    case (byte)E_MATERIAL_TYPE.CONCREATE:
                        attr |= GridAttributes.MatConcreate;
                        attr |= GridAttributes.Movable;
                        break;
                    case (byte)E_MATERIAL_TYPE.GRASS:
                        attr |= GridAttributes.MatGrass;
                        attr |= GridAttributes.Movable;
                        break;
                    case (byte)E_MATERIAL_TYPE.GROUND:
                        attr |= GridAttributes.MatGround;
                        attr |= GridAttributes.Movable;
                        break;
                    case (byte)E_MATERIAL_TYPE.SAND:
                        attr |= GridAttributes.MatSand;
                        attr |= GridAttributes.Movable;
                        break;
                    case (byte)E_MATERIAL_TYPE.RIVER:
                        attr |= GridAttributes.MatRiver;
                        break;
                    case (byte)E_MATERIAL_TYPE.SEA:
                        attr |= GridAttributes.MatSea;
                        break;
                }

                // Walkable comes only from this layer and is kept apart from Movable, which the
                // material sets.
                if (walkable != null && walkable.Get(localX, localY))
                {
                    attr |= GridAttributes.Walkable;
                }
                if (estate != null && estate.Get(localX, localY))
                {
                    attr |= GridAttributes.Estate;
                }
                if (estate2 != null && estate2.Get(localX, localY))
                {
                    attr |= GridAttributes.Estate2;
                }
                if (dropable != null && dropable.Get(localX, localY))
                {
                    attr |= GridAttributes.Droppable;
                }

                outdoorGrids.Insert(GridPosToIndex(true, globalX, globalY), new Grid(globalX, globalY, attr));
            }
        }

        // Set only after every cell exists, so the prop occupancy calls made from LoadOutdoor can
        // find their cells.
        loaded = true;
    }

    /// <summary>
    /// 동네진입 시 PathGraph 구축.
    /// </summary>
    public void LoadOutdoor(int townRefID)
    {
        // Order matters: the grids must exist before the ground callbacks run and before the
        // fixtures are stamped, and the path graph is built last. If no outdoor graph exists yet,
        // the graph updates inside SetOccupied have nothing to apply to, so only cell occupants
        // are set. Map tool mode builds no graph.
        LoadDataFromFile(townRefID);

        GameManager.Scene.Ground.GetComponent<Ground>().OnBeforeLoadingGrids();
        if (GameManager.Scene.GroundDeco != null)
        {
            GameManager.Scene.GroundDeco.GetComponent<GroundDeco>().OnBeforeLoadingGrids();
        }

        // Stamps every fixture registered with AddPropFixture. Each call does nothing if the
        // material map was missing, since loaded is then false.
        for (int i = 0, count = propFixtures.Count; i < count; i++)
        {
            var item = propFixtures[i];
            SetOccupied(true, item);
        }

        if (GameManager.IsMapToolMode() == false)
        {
            CreateOutdoorPathGraph();
        }
    }

    /// <summary>
    /// Expects both indoor lists to be empty, as ClearIndoor leaves them, because Insert relies on
    /// each index equalling the current Count. Without grid data it logs a warning and returns
    /// without changing anything.
    /// </summary>
    public void LoadIndoor(GridByteData gridSource, Vector2 gridOffset, GridByteData edgeSource, Vector2 edgeOffset)
    {
        if (gridSource == null)
        {
            DCon.LogWarning("Cannot load grid data.");
            return;
        }

        // Edge data is used only when it has the same size and offset as the grid data. Otherwise
        // the cells are still loaded but get no edge attributes.
        var isValidEdge = false;
        if (edgeSource == null)
        {
            DCon.LogWarning("Cannot load edge data.");
        }
        else if (gridSource.Width != edgeSource.Width || gridSource.Height != edgeSource.Height || gridOffset != edgeOffset)
        {
            DCon.LogWarning("Edge meta info is different from grid meta. Cannot load edge data.");
        }
        else
        {
            isValidEdge = true;
        }

        // The rect starts at minus gridOffset, so an offset of (5, 3) puts local cell (0, 0) at
        // grid (-5, -3).
        indoorRect = new Rect(-gridOffset.x, -gridOffset.y, gridSource.Width, gridSource.Height);

        for (int globalY = (int)indoorRect.yMin, localY = 0; localY < gridSource.Height; globalY++, localY++)
        {
            for (int globalX = (int)indoorRect.xMin, localX = 0; localX < gridSource.Width; globalX++, localX++)
            {
                var attr = GridAttributes.None;
                var value = gridSource.Get(localX, localY);
                // Any non-zero byte makes the cell both Walkable and Movable; zero leaves it with
                // no attributes.
                if (value > 0)
                {
                    attr = GridAttributes.Walkable | GridAttributes.Movable;
                }

                var grid = new Grid(globalX, globalY, attr);
                // The GridIndoorPlace copy gets the same attributes and edges and is kept at the
                // same index for the placement checks.
                var placegrid = new GridIndoorPlace(globalX, globalY, attr);
                if (isValidEdge)
                {
                    // value is reused for the edge byte, which IndoorEdges splits into one
                    // attribute per side.
                    value = edgeSource.Get(localX, localY);
                    if (value > 0)
                    {
                        var southEdge = IndoorEdges.GetAttribute(value, Direction.South);
                        var northEdge = IndoorEdges.GetAttribute(value, Direction.North);
                        var westEdge = IndoorEdges.GetAttribute(value, Direction.West);
                        var eastEdge = IndoorEdges.GetAttribute(value, Direction.East);

                        if (southEdge != IndoorEdges.EdgeAttr.None)
                        {
                            grid.SetEdgeAttribute(Direction.South, ConvertEdgeAttr(southEdge));
                            placegrid.SetEdgeAttribute(Direction.South, ConvertEdgeAttr(southEdge));
                        }

                        if (northEdge != IndoorEdges.EdgeAttr.None)
                        {
                            grid.SetEdgeAttribute(Direction.North, ConvertEdgeAttr(northEdge));
                            placegrid.SetEdgeAttribute(Direction.North, ConvertEdgeAttr(northEdge));
                        }

                        if (westEdge != IndoorEdges.EdgeAttr.None)
                        {
                            grid.SetEdgeAttribute(Direction.West, ConvertEdgeAttr(westEdge));
                            placegrid.SetEdgeAttribute(Direction.West, ConvertEdgeAttr(westEdge));
                        }

                        if (eastEdge != IndoorEdges.EdgeAttr.None)
                        {
                            grid.SetEdgeAttribute(Direction.East, ConvertEdgeAttr(eastEdge));
                            placegrid.SetEdgeAttribute(Direction.East, ConvertEdgeAttr(eastEdge));
                        }
                    }
                }
                indoorGrids.Insert(GridPosToIndex(false, globalX, globalY), grid);

                indoorPlaceGrids.Insert(GridPosToIndex(false, globalX, globalY), placegrid);
            }
        }

        // The indoor path graph is built only after every cell exists.
        CreateIndoorPathGraph();
    }

    /// <summary>
    /// A fixture added twice is stored once. LoadOutdoor stamps the fixtures into the grid and
    /// ClearOutdoor empties the list, so a fixture added after LoadOutdoor is not stamped by this
    /// call.
    /// </summary>
    public void AddPropFixture(PropGrids propGrids)
    {
        if (propFixtures.Contains(propGrids) == false)
        {
            propFixtures.Add(propGrids);
        }
    }

    public void RemovePropFixture(PropGrids propGrids)
    {
        propFixtures.Remove(propGrids);
    }

	/// <summary>
	/// Wall edges count as blocked and also allow wall mounting, which isEdgeGird and
	/// GetIndoorClosestEdge look for. Any value other than Blocked or Wall gives None.
	/// </summary>
	EdgeAttributes ConvertEdgeAttr(IndoorEdges.EdgeAttr sourceAttr)
	{
		if (sourceAttr == IndoorEdges.EdgeAttr.Blocked)
		{
            return EdgeAttributes.Blocked;
		}
		else if (sourceAttr == IndoorEdges.EdgeAttr.Wall)
		{
            return EdgeAttributes.Blocked | EdgeAttributes.WallMountable;
		}
        else
        {
            return EdgeAttributes.None;
        }
	}

    /// <summary>
    /// loaded is reset, so later prop occupancy calls do nothing until the next load. The graph is
    /// removed from AstarPath only while AstarPath exists and the application is not quitting, but
    /// the reference is dropped in every case.
    /// </summary>
    private void ClearOutdoor()
    {
        outdoorGrids.Clear();
        if (outdoorPathGraph != null)
        {
            if (AstarPath.active != null && GameManager.applicationQuitting == false)
            {
                AstarPath.active.astarData.RemoveGraph(outdoorPathGraph);
            }
            outdoorPathGraph = null;
        }
        propFixtures.Clear();
        emptyGardenGrids.Clear();
        loaded = false;
    }

    /// <summary>
    /// Unlike ClearOutdoor, this does not check applicationQuitting. Showing the outdoor gizmos
    /// again undoes what CreateIndoorPathGraph hid.
    /// </summary>
    private void ClearIndoor()
    {
        if (indoorPathGraph != null)
        {
            if (AstarPath.active != null)
            {
                AstarPath.active.astarData.RemoveGraph(indoorPathGraph);
            }
            indoorPathGraph = null;
        }

        if (outdoorPathGraph != null)
        {
            outdoorPathGraph.drawGizmos = true;
        }

        indoorGrids.Clear();

        indoorPlaceGrids.Clear();
    }

    /// <summary>
    /// Paints every outdoor cell once and uploads the texture. While useOccupantTexture is set,
    /// later GridPos-based occupancy calls keep it current. Indoor cells are not painted here.
    /// </summary>
    public void OpenOccupantTexture()
    {
        if (occupantTexture == null)
        {
            occupantTexture = new Texture2D(256, 256, TextureFormat.ARGB32, false);
        }

        useOccupantTexture = true;

        for (int i = 0, count = outdoorGrids.Count; i < count; i++)
        {
            var grid = outdoorGrids[i];
            SetOccupantValueToTexture(grid.GridX, grid.GridY, grid.HasOccupant());
        }

        occupantTexture.Apply();
    }

    public void CloseOccupantTexture()
    {
        useOccupantTexture = false;

        occupantTexture = null;
    }

    /// <summary>
    /// Pixel = grid + 128, so grid coordinates -128 to 127 cover the texture; grid (-128, 0) is
    /// pixel (0, 128). Occupied cells are a translucent grey and free ones white.
    /// </summary>
    private void SetOccupantValueToTexture(int gridX, int gridY, bool value)
    {
        occupantTexture.SetPixel(gridX + 128, gridY + 128, value ? new Color(0.5f, 0.5f, 0.5f, 0.7f) : Color.white);
    }

    /// <summary>
    /// Pixels written since the last upload reach the texture only here, and only while it is open.
    /// </summary>
    public void UpdateOccupantTexture()
    {
        if (useOccupantTexture && occupantDirty) //수정이 잇을때만.
        {
            occupantTexture.Apply();
            occupantDirty = false;
        }
    }

    /// <summary>
    /// Stamps occupant onto every cell of the footprint from GetGridRectBySize, with bounds
    /// inclusive. Because useDefault is set, a cell outside the map gets a throwaway Grid and the
    /// change is lost, though its texture pixel is still written while the texture is open. The
    /// path graph is not touched.
    /// </summary>
    public void SetOccupied(bool outdoor, GridPos gridPos, Direction direction, GrSize areaSize, Vector2f pivotOffset, GridOccupants occupant)
    {
        GridRect rect = MathFunctions.GetGridRectBySize(gridPos.gridX, gridPos.gridY, direction, areaSize, new Vector2(pivotOffset.X, pivotOffset.Y));

        for (int gridY = rect.yMin; gridY <= rect.yMax; gridY++)
        {
            for (int gridX = rect.xMin; gridX <= rect.xMax; gridX++)
            {
                var grid = GetGridByGridPos(outdoor, gridX, gridY, true);
                grid.SetOccupant(occupant);

                if (useOccupantTexture)
                {
                    SetOccupantValueToTexture(gridX, gridY, grid.HasOccupant());
                }
            }
        }

        if (useOccupantTexture)
        {
            occupantDirty = true;
        }
    }

    /// <summary>
    /// Mirror of the previous method: removes the occupant value from each footprint cell and
    /// repaints the same pixels.
    /// </summary>
    public void UnsetOccupied(bool outdoor, GridPos gridPos, Direction direction, GrSize areaSize, Vector2f pivotOffset, GridOccupants occupant)
    {
        GridRect rect = MathFunctions.GetGridRectBySize(gridPos.gridX, gridPos.gridY, direction, areaSize, new Vector2(pivotOffset.X, pivotOffset.Y));

        for (int gridY = rect.yMin; gridY <= rect.yMax; gridY++)
        {
            for (int gridX = rect.xMin; gridX <= rect.xMax; gridX++)
            {
                var grid = GetGridByGridPos(outdoor, gridX, gridY, true);
                grid.UnsetOccupant(occupant);

                if (useOccupantTexture)
                {
                    SetOccupantValueToTexture(gridX, gridY, grid.HasOccupant());
                }
            }
        }

        if (useOccupantTexture)
        {
            occupantDirty = true;
        }
    }

    /// <summary>
    /// Walks the prop's own cell mask and rotates each set cell's local offset by the direction
    /// taken from the prop's yaw. It then converts the world position to a grid cell, skipping
    /// cells off the map. A prop whose gridOccupant is 0 stamps nothing but still updates the path
    /// graph.
    /// </summary>
    public void SetOccupied(bool outdoor, PropGrids propGrids)
    {
        if (loaded == false) { return; }

        var posX = propGrids.transform.position.x;
        var posY = propGrids.transform.position.y;
        var posZ = propGrids.transform.position.z;

        var dim = propGrids.dimension;
        var direction = MathFunctions.GetDirectionFromAngle(propGrids.transform.eulerAngles.y);
        for (int y = 0; y < dim.y; y++)
        {
            for (int x = 0; x < dim.x; x++)
            {
                var isSet = propGrids.data.Get(x, y);

                var localPhysicPos = propGrids.IndexPosToLocalPhysicPos(x, y);
                if (propGrids.gridOccupant != 0 && isSet)
                {
                    var worldPos = MathFunctions.RotateOffset(direction, localPhysicPos);
                    var gridPos = MathFunctions.GetGridPosByPhysicPos(outdoor, new Vector3(posX + worldPos.x, posY, posZ + worldPos.z));
                    var grid = GetGridByGridPos(outdoor, gridPos.gridX, gridPos.gridY, false);

                    if (grid != null)
                    {
                        grid.SetOccupant(propGrids.gridOccupant);
                    }
                }
            }
        }

        // In map tool mode no path graph is built, so only cell occupants change.
        if (GameManager.IsMapToolMode()) { return; }

        // The graph box spans the positions of the first and last mask cells after rotation. Min
        // and max are taken per axis because a rotation can swap which corner is smaller; the box
        // is given a height of 0 to 1.
        var localMin = propGrids.IndexPosToLocalPhysicPos(0, 0);
        var localMax = propGrids.IndexPosToLocalPhysicPos((int)(dim.x - 1), (int)(dim.y - 1));
        var worldMin = MathFunctions.RotateOffset(direction, localMin) + new Vector3(posX, posY, posZ);
        var worldMax = MathFunctions.RotateOffset(direction, localMax) + new Vector3(posX, posY, posZ);

        Bounds bounds = new Bounds();
        bounds.SetMinMax(new Vector3(Mathf.Min(worldMin.x, worldMax.x), 0.0f, Mathf.Min(worldMin.z, worldMax.z)),
            new Vector3(Mathf.Max(worldMin.x, worldMax.x), 1.0f, Mathf.Max(worldMin.z, worldMax.z)));
        SetUnwalkable(outdoor, bounds);
    }

    /// <summary>
    /// Mirror of SetOccupied for the same prop. The prop must have the same position and rotation
    /// as when it was stamped, or different cells are cleared.
    /// </summary>
    public void UnsetOccupied(bool outdoor, PropGrids propGrids)
    {
        if (loaded == false) { return; }

        var posX = propGrids.transform.position.x;
        var posY = propGrids.transform.position.y;
        var posZ = propGrids.transform.position.z;

        var dim = propGrids.dimension;
        var direction = MathFunctions.GetDirectionFromAngle(propGrids.transform.eulerAngles.y);
        for (int y = 0; y < dim.y; y++)
        {
            for (int x = 0; x < dim.x; x++)
            {
                var isSet = propGrids.data.Get(x, y);

                var localPhysicPos = propGrids.IndexPosToLocalPhysicPos(x, y);
                if (propGrids.gridOccupant != 0 && isSet)
                {
                    var worldPos = MathFunctions.RotateOffset(direction, localPhysicPos);
                    var gridPos = MathFunctions.GetGridPosByPhysicPos(outdoor, new Vector3(posX + worldPos.x, posY, posZ + worldPos.z));
                    var grid = GetGridByGridPos(outdoor, gridPos.gridX, gridPos.gridY, false);

                    if (grid != null)
                    {
                        grid.UnsetOccupant(propGrids.gridOccupant);
                    }
                }
            }
        }

        if (GameManager.IsMapToolMode()) { return; }

        var localMin = propGrids.IndexPosToLocalPhysicPos(0, 0);
        var localMax = propGrids.IndexPosToLocalPhysicPos((int)(dim.x - 1), (int)(dim.y - 1));
        var worldMin = MathFunctions.RotateOffset(direction, localMin) + new Vector3(posX, posY, posZ);
        var worldMax = MathFunctions.RotateOffset(direction, localMax) + new Vector3(posX, posY, posZ);
        Bounds bounds = new Bounds();
        bounds.SetMinMax(new Vector3(Mathf.Min(worldMin.x, worldMax.x), 0.0f, Mathf.Min(worldMin.z, worldMax.z)),
            new Vector3(Mathf.Max(worldMin.x, worldMax.x), 1.0f, Mathf.Max(worldMin.z, worldMax.z)));

        UnsetUnwalkable(outdoor, bounds);
    }

    /// <summary>
    /// Sub-grid masks are twice as fine, with dim.x * 2 by dim.y * 2 entries, and only PathObstacle
    /// props stamp anything. Each set entry marks one quarter of its parent cell:
    /// GetSubPathObstableByOffset picks PathObstacle_0 to _3 from the entry's offset to the cell's
    /// world centre.
    /// </summary>
    public void SetOccupied(bool outdoor, PropSubGrids propSubGrids)
    {
        if (loaded == false) { return; }

        var posX = propSubGrids.transform.position.x;
        var posY = propSubGrids.transform.position.y;
        var posZ = propSubGrids.transform.position.z;

        var dim = propSubGrids.dimension;
        var direction = MathFunctions.GetDirectionFromAngle(propSubGrids.transform.eulerAngles.y);
        for (int y = 0; y < dim.y * 2; y++)
        {
            for (int x = 0; x < dim.x * 2; x++)
            {
                var isSet = propSubGrids.data.Get(x, y);

                var localPhysicPos = propSubGrids.IndexPosToLocalPhysicPos(x, y);
                if (propSubGrids.gridOccupant == GridOccupants.PathObstacle && isSet)
                {
                    var worldPos = MathFunctions.RotateOffset(direction, localPhysicPos);

                    var vPosition = new Vector3(posX + worldPos.x, posY, posZ + worldPos.z);

                    var gridPos = MathFunctions.GetGridPosByPhysicPos(outdoor, vPosition);
                    var grid = GetGridByGridPos(outdoor, gridPos.gridX, gridPos.gridY, false);

                    var parentPos = MathFunctions.GetWorldPhysicPosByGridPos(outdoor, gridPos, vPosition.y);

                    // Example: an x offset of -0.25 and a z offset of +0.25 give PathObstacle_0.
                    // An offset of exactly zero on either axis gives the whole-cell PathObstacle.
                    GridOccupants subOcuppant = ManagerBase<GridSystem>.Instance.GetSubPathObstableByOffset((vPosition.x - parentPos.x), (vPosition.z - parentPos.z));

                    if (grid != null)
                    {
                        grid.SetOccupant(subOcuppant);
                    }
                }
            }
        }

        if (GameManager.IsMapToolMode()) { return; }

        var localMin = propSubGrids.IndexPosToLocalPhysicPos(0, 0);
        // The last mask index is dim * 2 - 1 on each axis because of the doubled resolution.
        var localMax = propSubGrids.IndexPosToLocalPhysicPos((int)(dim.x * 2 - 1), (int)(dim.y * 2 - 1));
        var worldMin = MathFunctions.RotateOffset(direction, localMin) + new Vector3(posX, posY, posZ);
        var worldMax = MathFunctions.RotateOffset(direction, localMax) + new Vector3(posX, posY, posZ);

        Bounds bounds = new Bounds();
        bounds.SetMinMax(new Vector3(Mathf.Min(worldMin.x, worldMax.x), 0.0f, Mathf.Min(worldMin.z, worldMax.z)),
            new Vector3(Mathf.Max(worldMin.x, worldMax.x), 1.0f, Mathf.Max(worldMin.z, worldMax.z)));

        SetUnwalkable(outdoor, bounds);
    }

    /// <summary>
    /// Clears with the prop's whole occupant value instead of recomputing quarters. The graph area
    /// is restored the same way as for PropGrids.
    /// </summary>
    public void UnsetOccupied(bool outdoor, PropSubGrids propSubGrids)
    {
        if (loaded == false) { return; }

        var posX = propSubGrids.transform.position.x;
        var posY = propSubGrids.transform.position.y;
        var posZ = propSubGrids.transform.position.z;

        var dim = propSubGrids.dimension;
        var direction = MathFunctions.GetDirectionFromAngle(propSubGrids.transform.eulerAngles.y);
        for (int y = 0; y < dim.y * 2; y++)
        {
            for (int x = 0; x < dim.x * 2; x++)
            {
                var isSet = propSubGrids.data.Get(x, y);

                var localPhysicPos = propSubGrids.IndexPosToLocalPhysicPos(x, y);
                if (propSubGrids.gridOccupant == GridOccupants.PathObstacle && isSet)
                {
                    var worldPos = MathFunctions.RotateOffset(direction, localPhysicPos);

                    var gridPos = MathFunctions.GetGridPosByPhysicPos(outdoor, new Vector3(posX + worldPos.x, posY, posZ + worldPos.z));
                    var grid = GetGridByGridPos(outdoor, gridPos.gridX, gridPos.gridY, false);

                    if (grid != null)
                    {
                        // Clears the prop's own occupant value (PathObstacle), which holds all four
                        // quarter values set by SetOccupied.
                        grid.UnsetOccupant(propSubGrids.gridOccupant);
                    }
                }
            }
        }

        if (GameManager.IsMapToolMode()) { return; }

        var localMin = propSubGrids.IndexPosToLocalPhysicPos(0, 0);
        var localMax = propSubGrids.IndexPosToLocalPhysicPos((int)(dim.x * 2 - 1), (int)(dim.y * 2 - 1));
        var worldMin = MathFunctions.RotateOffset(direction, localMin) + new Vector3(posX, posY, posZ);
        var worldMax = MathFunctions.RotateOffset(direction, localMax) + new Vector3(posX, posY, posZ);

        Bounds bounds = new Bounds();
        bounds.SetMinMax(new Vector3(Mathf.Min(worldMin.x, worldMax.x), 0.0f, Mathf.Min(worldMin.z, worldMax.z)),
            new Vector3(Mathf.Max(worldMin.x, worldMax.x), 1.0f, Mathf.Max(worldMin.z, worldMax.z)));

        UnsetUnwalkable(outdoor, bounds);
    }

    /// <summary>
    /// Builds one graph update over the box and applies it to the chosen side's graph; nothing
    /// happens if that graph is null. The tag is the index of the last tag named "Obstacle", or 0
    /// if there is none.
    /// </summary>
    private void SetUnwalkable(bool outdoor, Bounds bound)
    {
        TGraphUpdateObject apply = new TGraphUpdateObject(bound);
        apply.modifyWalkability = false;
        apply.setWalkability = false;
        apply.addPenalty = 0;
        apply.updatePhysics = true;
        apply.updateErosion = false;
        apply.resetPenaltyOnPhysics = true;

        int TAGCODE = 0;
        string[] TagNames = AstarPath.FindTagNames();
        for (int i = 0; i < TagNames.Length; i++)
        {
            if (TagNames[i] == "Obstacle")
                TAGCODE = i;
        }
        apply.modifyTag = false;
        apply.setTag = TAGCODE;

        if (outdoor)
        {
            if (outdoorPathGraph != null)
            {
                outdoorPathGraph.UpdateArea(apply);
            }
        }
        else
        {
            if (indoorPathGraph != null)
            {
                indoorPathGraph.UpdateArea(apply);
            }
        }
    }

    /// <summary>
    /// Same update as SetUnwalkable, except setWalkability is true and the tag is 0.
    /// </summary>
    private void UnsetUnwalkable(bool outdoor, Bounds bound)
    {
        TGraphUpdateObject apply = new TGraphUpdateObject(bound);
        apply.modifyWalkability = false;
        apply.setWalkability = true;
        apply.addPenalty = 0;
        apply.updatePhysics = true;
        apply.updateErosion = false;
        apply.resetPenaltyOnPhysics = true;
        apply.modifyTag = false;
        apply.setTag = 0;

        if (outdoor)
        {
            if (outdoorPathGraph != null)
            {
                outdoorPathGraph.UpdateArea(apply);
            }
        }
        else
        {
            if (indoorPathGraph != null)
            {
                indoorPathGraph.UpdateArea(apply);
            }
        }
    }

    /// <summary>
    /// True if a downward ray from the cell's world position at height, reaching height + 5 units,
    /// hits anything on the collision mask.
    /// </summary>
    public bool CheckValidGrid(bool isOutdoor, int gridX, int gridY, float height)
    {
        Vector3 origin = MathFunctions.GetWorldPhysicPosByGridPos(isOutdoor, new GridPos(gridX, gridY), height);
        return Physics.Raycast(origin, -Vector3.up, height + 5.0f, LayerDef.maskForAllCollision);
    }

    /// <summary>
    /// Out-of-range positions are tested on a fresh default Grid. A cell counts as walkable when it
    /// has the Walkable attribute and fails TestOccupant for PathObstacle.
    /// </summary>
    public bool IsWalkable(bool outdoor, int gridX, int gridY)
    {
        var grid = GetGridByGridPos(outdoor, gridX, gridY, true);
        return (grid.TestGridAttribute(GridAttributes.Walkable) && !(grid.TestOccupant(GridOccupants.PathObstacle)));
    }

    /// <summary>
    /// Tests only the occupant that GetSubPathObstableByOffset picks for the offset within the
    /// cell. For example, negative x and positive y test PathObstacle_0, and zero on either axis
    /// tests PathObstacle.
    /// </summary>
    public bool IsWalkable(bool outdoor, int gridX, int gridY, float offsetX, float offsetY)
    {
        var grid = GetGridByGridPos(outdoor, gridX, gridY, true);

        if (grid == null)
            return false;

        var testPathOB = grid.TestOccupant(GetSubPathObstableByOffset(offsetX, offsetY));

        return (grid.TestGridAttribute(GridAttributes.Walkable) && !testPathOB);
    }

    /// <summary>
    /// One quadrant per pair of signs: (-,+) gives 0, (+,+) gives 1, (-,-) gives 2 and (+,-) gives
    /// 3. Offsets of exactly zero on either axis fall through to the whole-cell PathObstacle.
    /// </summary>
    public GridOccupants GetSubPathObstableByOffset(float offsetX, float offsetY)
    {
        if (offsetX < 0f && offsetY > 0f)
            return GridOccupants.PathObstacle_0;
        else if (offsetX > 0f && offsetY > 0f)
            return GridOccupants.PathObstacle_1;
        else if (offsetX < 0f && offsetY < 0f)
            return GridOccupants.PathObstacle_2;
        else if (offsetX > 0f && offsetY < 0f)
            return GridOccupants.PathObstacle_3;

        return GridOccupants.PathObstacle;
    }

    /// <summary>
    /// Movable comes only from the material byte, so river and sea cells fail here.
    /// </summary>
    public bool IsMovable(bool outdoor, int gridX, int gridY)
    {
        var grid = GetGridByGridPos(outdoor, gridX, gridY, true);
        return grid.TestGridAttribute(GridAttributes.Movable);
    }

    /// <summary>
    /// Every footprint cell must be inside the map and pass SceneHelper.IsOnTheGround, which is
    /// called with the whole footprint's direction and size. The first failure returns false.
    /// </summary>
    public bool IsPlaceableOnGround(bool outdoor, int gridX, int gridY, Direction direction, GrSize area)
    {
        GridRect rect = MathFunctions.GetGridRectBySize(gridX, gridY, direction, area, Vector2.zero);

        for (int globalY = rect.yMin; globalY <= rect.yMax; globalY++)
        {
            for (int globalX = rect.xMin; globalX <= rect.xMax; globalX++)
            {
                if (IsInArea(outdoor, globalX, globalY) == false)
                {
                    return false;
                }

                if (SceneHelper.IsOnTheGround(outdoor, globalX, globalY, direction, area) == false)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Indoors the answer is false as soon as the first cell is reached. Outdoors every footprint
    /// cell must be in the map, pass TestGridAttribute for Estate | Estate2 and have no occupant of
    /// any kind.
    /// </summary>
    public bool IsPlaceable(bool outdoor, int gridX, int gridY, Direction direction, GrSize buildArea)
    {
        GridRect rect = MathFunctions.GetGridRectBySize(gridX, gridY, direction, buildArea, Vector2.zero);

        for (int globalY = rect.yMin; globalY <= rect.yMax; globalY++)
        {
            for (int globalX = rect.xMin; globalX <= rect.xMax; globalX++)
            {
                if (IsInArea(outdoor, globalX, globalY) == false)
                {
                    return false;
                }

                if (outdoor == false)
                {
                    return false;
                }

                var grid = GetGridByGridPos(outdoor, globalX, globalY, true);

                if (grid.TestGridAttribute(GridAttributes.Estate | GridAttributes.Estate2) == false)
                {
                    return false;
                }

                if (grid.HasOccupant())
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Same checks as the footprint overload, over a rect the caller has already computed.
    /// </summary>
    public bool IsPlaceable(bool outdoor, GridRect placeRect)
    {
        for (int globalY = placeRect.yMin; globalY <= placeRect.yMax; globalY++)
        {
            for (int globalX = placeRect.xMin; globalX <= placeRect.xMax; globalX++)
            {
                if (IsInArea(outdoor, globalX, globalY) == false)
                {
                    return false;
                }

                if (outdoor == false)
                {
                    return false;
                }

                var grid = GetGridByGridPos(outdoor, globalX, globalY, true);

                if (grid.TestGridAttribute(GridAttributes.Estate | GridAttributes.Estate2) == false)
                {
                    return false;
                }

                if (grid.HasOccupant())
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// True only for an outdoor cell inside the map that already holds a Block occupant.
    /// </summary>
    public bool IsPlaceableBlock(bool outdoor, int gridX, int gridY)
    {
        if (outdoor == false)
        {
            return false;
        }

        if (IsInArea(outdoor, gridX, gridY) == false)
        {
            return false;
        }

        Grid grid = GetGridByGridPos(outdoor, gridX, gridY, true);

        if (grid.TestOccupant(GridOccupants.Block) == false)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Unity's Rect.Contains includes the min edges and excludes the max edges. With xMin -100 and
    /// width 200, columns -100 to 99 are inside.
    /// </summary>
    public bool IsInArea(bool outdoor, int gridX, int gridY)
    {
        if (outdoor)
        {
            return outdoorRect.Contains(new Vector2(gridX, gridY));
        }
        else
        {
            return indoorRect.Contains(new Vector2(gridX, gridY));
        }
    }

    /// <summary>
    /// Footprint version; returns false as soon as one cell lies outside.
    /// </summary>
    public bool IsInArea(bool outdoor, int gridX, int gridY, Direction direction, GrSize area)
    {
        GridRect rect = MathFunctions.GetGridRectBySize(gridX, gridY, direction, area, Vector2.zero);

        for (int globalY = rect.yMin; globalY <= rect.yMax; globalY++)
        {
            for (int globalX = rect.xMin; globalX <= rect.xMax; globalX++)
            {
                if (IsInArea(outdoor, globalX, globalY) == false)
                {
                    return false;
                }
            }
        }

        return true;
    }

    // 直線적 경로 이동 가능 여부
    public bool IsLineOfWalk(bool outdoor, int fromX, int fromY, int toX, int toY)
    {
        // Steps one cell at a time along the longer axis from its lower end, both ends included.
        // The other coordinate is baseOther + step * slope, truncated to int; the slope is
        // negative when the two axes run in opposite directions. Example: from (0, 0) to (4, 2)
        // the slope is 3/5, giving cells (0,0), (1,0), (2,1), (3,1) and (4,2). The first cell that
        // is not walkable returns false.
        int lengthX = Mathf.Abs(fromX - toX) + 1;
        int lengthY = Mathf.Abs(fromY - toY) + 1;
        int start = 0;
        int end = 0;
        int baseOther;
        float slope = 0.0f;
        bool alongX = false;

        if (lengthX >= lengthY)
        {
            start = Mathf.Min(fromX, toX);
            end = Mathf.Max(fromX, toX);
            baseOther = (start == fromX) ? fromY : toY;
            slope = (float)lengthY / (float)lengthX * ((fromX - toX) * (fromY - toY) < 0 ? -1.0f : 1.0f);
            alongX = true;
        }
        else
        {
            start = Mathf.Min(fromY, toY);
            end = Mathf.Max(fromY, toY);
            baseOther = (start == fromY) ? fromX : toX;
            slope = (float)lengthX / (float)lengthY * ((fromX - toX) * (fromY - toY) < 0 ? -1.0f : 1.0f);
            alongX = false;
        }

        for (int step = 0; step <= end - start; step++)
        {
            int other = (int)(step * slope + baseOther);
            int gridX = 0;
            int gridY = 0;

            if (alongX)
            {
                gridX = step + start;
                gridY = other;
            }
            else
            {
                gridX = other;
                gridY = step + start;
            }

            if (IsWalkable(outdoor, gridX, gridY) == false)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Gives every cell of a (2 * radius + 1) square around gridPos a score: how far its distance
    /// from gridPos is from optimalDist, plus 0.2 per row above the window's bottom row. A second
    /// pass removes each blocked cell and adds 0.1 to each of its four neighbours still present.
    /// Dictionary.Add throws on a key already present, so heatMap must not already hold any window
    /// position.
    /// </summary>
    public void GenerateEmptinessHeatMapForCharacter(bool isOutdoor, Dictionary<GridPos, float> heatMap, Vector2 gridPos, int radius, int optimalDist)
    {
        int baseY = (int)gridPos.y - radius;
        int endY = (int)gridPos.y + radius + 1;
        int baseX = (int)gridPos.x - radius;
        int endX = (int)gridPos.x + radius + 1;

        // Indoors the window is cut to the room. The loops stop before yMax and xMax, which lie
        // one past the last row and column.
        if (isOutdoor == false)
        {
            baseY = Mathf.Max((int)indoorRect.yMin, baseY);
            endY = Mathf.Min((int)indoorRect.yMax, endY);
            baseX = Mathf.Max((int)indoorRect.xMin, baseX);
            endX = Mathf.Min((int)indoorRect.xMax, endX);
        }

        for (int z = baseY; z < endY; z++)
        {
            for (int x = baseX; x < endX; x++)
            {
                // Example with gridPos (10, 10), radius 2 and optimalDist 1: cell (12, 10) is 2
                // away, so |2 - 1| = 1. Row 10 is 2 above row 8, adding 0.4, for a score of 1.4.
                heatMap.Add(new GridPos(x, z), Mathf.Abs(Vector2.Distance(new Vector2(x, z), gridPos) - optimalDist) * 1.0f + (z - (gridPos.y - radius)) * 0.2f);
            }
        }

        for (int z = baseY; z < endY; z++)
        {
            for (int x = baseX; x < endX; x++)
            {
                GridPos searchPos = new GridPos(x, z);

                Grid row = GetGridByGridPos(isOutdoor, x, z, false);

                // A cell counts as blocked when it fails TestGridAttribute for Walkable | Movable
                // or has any occupant. Positions outside the map return null and keep their score.
                // Cells are removed in scan order, so a neighbour removed earlier is not raised,
                // and TryGetValue keeps the += from reading a missing key.
                if (row != null && (!row.TestGridAttribute(GridAttributes.Walkable | GridAttributes.Movable) || row.HasOccupant()))
                {
                    GridPos leftPos = new GridPos(row.GridX - 1, row.GridY);
                    GridPos rightPos = new GridPos(row.GridX + 1, row.GridY);
                    GridPos upPos = new GridPos(row.GridX, row.GridY + 1);
                    GridPos downPos = new GridPos(row.GridX, row.GridY - 1);

                    float outvalue;
                    if (heatMap.TryGetValue(leftPos, out outvalue))
                    {
                        heatMap[leftPos] += 0.1f;
                    }

                    if (heatMap.TryGetValue(rightPos, out outvalue))
                    {
                        heatMap[rightPos] += 0.1f;
                    }

                    if (heatMap.TryGetValue(upPos, out outvalue))
                    {
                        heatMap[upPos] += 0.1f;
                    }

                    if (heatMap.TryGetValue(downPos, out outvalue))
                    {
                        heatMap[downPos] += 0.1f;
                    }

                    heatMap.Remove(searchPos);
                }
            }
        }
    }

    /// <summary>
    /// Records the prop on each place grid of the rect that lies inside the room, using the same
    /// index rule as GridPosToIndex. Cells outside the room are skipped.
    /// </summary>
    public void SetIndoorPlaceGridAttr(InstanceID propId, GridRect placeRect, float objHeight, float targetHeight, short placementType)
    {
        // 배치가능 영역 계산
        for (int globalY = placeRect.yMin; globalY <= placeRect.yMax; globalY++)
        {
            for (int globalX = placeRect.xMin; globalX <= placeRect.xMax; globalX++)
            {
                if (indoorRect.xMin <= globalX && globalX <= indoorRect.xMax &&
                indoorRect.yMin <= globalY && globalY <= indoorRect.yMax)
                {
                    int index = (globalY - (int)indoorRect.yMin) * (int)indoorRect.width + (globalX - (int)indoorRect.xMin);
                    if (index >= 0 && index < indoorPlaceGrids.Count)
                    {
                        GridIndoorPlace grid = indoorPlaceGrids[index];
                        grid.SetOccupyAttribute(propId, objHeight, targetHeight, placementType);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Mirror of SetIndoorPlaceGridAttr: passes the same arguments to RemoveOccupyAttribute on each
    /// in-room cell of the rect.
    /// </summary>
    public void RemoveIndoorPlaceGridAttr(InstanceID propId, GridRect placeRect, float objHeight, float targetHeight, short placementType)
    {
        for (int globalY = placeRect.yMin; globalY <= placeRect.yMax; globalY++)
        {
            for (int globalX = placeRect.xMin; globalX <= placeRect.xMax; globalX++)
            {
                if (indoorRect.xMin <= globalX && globalX <= indoorRect.xMax &&
                indoorRect.yMin <= globalY && globalY <= indoorRect.yMax)
                {
                    int index = (globalY - (int)indoorRect.yMin) * (int)indoorRect.width + (globalX - (int)indoorRect.xMin);
                    if (index >= 0 && index < indoorPlaceGrids.Count)
                    {
                        GridIndoorPlace grid = indoorPlaceGrids[index];
                        grid.RemoveOccupyAttribute(propId, objHeight, targetHeight, placementType);
                    }

                }
            }
        }
    }


    /// <summary>
    /// checkHeight is reset for each cell and each recorded object, so on return it holds the value
    /// left by the last one examined. A cell fails when it is outside the room, fails Walkable |
    /// Movable, or when its currentHeight plus objHeight exceeds 3.0; for example 2.5 + 0.6 = 3.1
    /// fails.
    /// </summary>
    public bool IsPlaceableIndoor(GridRect placeRect, float objHeight, ref float checkHeight)
    {
        for (int globalY = placeRect.yMin; globalY <= placeRect.yMax; globalY++)
        {
            for (int globalX = placeRect.xMin; globalX <= placeRect.xMax; globalX++)
            {
                checkHeight = 0.0f;

                if (IsInArea(false, globalX, globalY) == false)
                {
                    return false;
                }

                GridIndoorPlace grid = GetPlaceGridByGridPos(globalX, globalY);

                if (!grid.TestGridAttribute(GridAttributes.Walkable | GridAttributes.Movable))
                {
                    return false;
                }

                if (grid.currentHeight + objHeight > 3.0f)
                {
                    return false;
                }

                // In a rect wider than one cell, PartitionV is allowed only in the xMin column. In
                // a rect taller than one cell, PartitionR is allowed only in the yMax row, checked
                // next.
                if (placeRect.sizeX > 1 && globalX != placeRect.xMin && grid.TestOccupant(GridOccupants.PartitionV))
                {
                    return false;
                }

                if (placeRect.sizeY > 1 && globalY != placeRect.yMax &&  grid.TestOccupant(GridOccupants.PartitionR))
                {
                    return false;
                }

                // Checks each recorded object by placement type. Type 0 is ignored. Type 0x03 or
                // 0x06 passes only when IsIntersectIndex is false for objHeight at height 0. Type
                // 0x02 is allowed only for a one-cell rect and sets checkHeight to the cell's
                // currentHeight. Any other type fails, and so does a 0x03 or 0x06 that does
                // intersect.
                for (int idx = 0; idx < grid.gridObjAttibute.Count; idx++)
                {
                    checkHeight = 0.0f;

                    if (grid.gridObjAttibute[idx].placementType == 0)
                    {
                        continue;
                    }

                    // 블록 타입의 붙임
                    if (grid.gridObjAttibute[idx].placementType == 0x03 ||
                        grid.gridObjAttibute[idx].placementType == 0x06)
                    {
                        // 이 그리드에 오프젝트 인덱스를 체크하고
                        if (grid.IsIntersectIndex(objHeight, checkHeight) == false)
                        {
                            continue;
                        }
                    }

                    // 맵기믹용 오브젝트 아웃
                    if (grid.gridObjAttibute[idx].placementType == 0x02)
                    {
                        // 하나만 깔수있다
                        // 가로세로가 1이하일때
                        if (placeRect.sizeX > 1 ||
                            placeRect.sizeY > 1)
                        {
                            return false;
                        }
                        else
                        {
                            checkHeight = grid.currentHeight;
                        }
                    }
                    else
                    {
                        return false;
                    }

                }
            }
        }

        return true;
    }



    /// <summary>
    /// Fails on a cell outside the room, a cell that fails Walkable | Movable, or a cell holding
    /// any recorded object of placement type 0. Objects of other types do not block.
    /// </summary>
    public bool IsPlaceableIndoorCarpet(GridRect placeRect)
    {
        for (int globalY = placeRect.yMin; globalY <= placeRect.yMax; globalY++)
        {
            for (int globalX = placeRect.xMin; globalX <= placeRect.xMax; globalX++)
            {
                if (IsInArea(false, globalX, globalY) == false)
                {
                    return false;
                }

                GridIndoorPlace grid = GetPlaceGridByGridPos(globalX, globalY);

                // Grid에 walkable인지가 뭔지
                if (!grid.TestGridAttribute(GridAttributes.Walkable | GridAttributes.Movable))
                {
                    return false;
                }

                for (int idx = 0; idx < grid.gridObjAttibute.Count; idx++)
                {
                    if (grid.gridObjAttibute[idx].placementType == 0)
                    {
                        return false;
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// checkHeight is set to targetHeight for each cell reached. Any cell where
    /// IsIntersectIndex(objHeight, targetHeight) is true fails the whole rect.
    /// </summary>
    public bool IsPlaceableIndoorHangable(GridRect placeRect, float objHeight, float targetHeight, ref float checkHeight)
    {
        for (int globalY = placeRect.yMin; globalY <= placeRect.yMax; globalY++)
        {
            for (int globalX = placeRect.xMin; globalX <= placeRect.xMax; globalX++)
            {
                checkHeight = 0.0f;

                if (IsInArea(false, globalX, globalY) == false)
                {
                    return false;
                }

                GridIndoorPlace grid = GetPlaceGridByGridPos(globalX, globalY);

                // Grid에 walkable인지가 뭔지
                if (!grid.TestGridAttribute(GridAttributes.Walkable | GridAttributes.Movable))
                {
                    return false;
                }

                checkHeight = targetHeight;

                // 이 그리드에 오프젝트 인덱스를 체크하고
                if (grid.IsIntersectIndex(objHeight, targetHeight))
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// The position must lie inside the room: otherwise GridPosToIndex returns -1 and the list
    /// indexer throws on it.
    /// </summary>
    public bool isEdgeGird(int gridX, int gridY)
    {
        int index = GridPosToIndex(false, gridX, gridY);
        bool firstCheck = indoorPlaceGrids[index].TestEdgeAttribute(Direction.South | Direction.East | Direction.North | Direction.West, EdgeAttributes.WallMountable);

        return firstCheck;
    }

    /// <summary>
    /// Scans every place grid that has a WallMountable edge and keeps the nearest by straight-line
    /// distance. On a tie the lower index wins, because the comparison is strict. If no grid
    /// qualifies, index 0 is returned, and an empty list makes the indexer throw.
    /// </summary>
    public GridIndoorPlace GetIndoorClosestEdge(int gridX, int gridY, Direction currentDir, ref Direction targetDir)
    {
        int checkIndex = 0;
        float distMin = float.PositiveInfinity;

        for (int i = 0; i < indoorPlaceGrids.Count; i++)
        {
            bool firstCheck = false;

            firstCheck = indoorPlaceGrids[i].TestEdgeAttribute(Direction.South | Direction.East | Direction.North | Direction.West, EdgeAttributes.WallMountable);

            if (!firstCheck)
            {
                continue;
            }

            float dist = Vector2.Distance(new Vector2(gridX, gridY), new Vector2(indoorPlaceGrids[i].GridX, indoorPlaceGrids[i].GridY));
            if (dist < distMin)
            { 
                distMin = dist;
                checkIndex = i;
            }
        }

        // targetDir keeps currentDir when the found grid has a mountable edge on the opposite
        // side, for example currentDir East with an edge on the West. Otherwise the first
        // mountable edge in South, North, East, West order sets targetDir to the side opposite
        // that edge; with none, targetDir is left as passed. A currentDir other than these four
        // leaves oppDir Undefined.
        Direction oppDir = Direction.Undefined;

        if (currentDir == Direction.South)
            oppDir = Direction.North;
        if (currentDir == Direction.North)
            oppDir = Direction.South;
        if (currentDir == Direction.East)
            oppDir = Direction.West;
        if (currentDir == Direction.West)
            oppDir = Direction.East;

        // 자신이 가진 에지
        if (indoorPlaceGrids[checkIndex].TestEdgeAttribute(oppDir, EdgeAttributes.WallMountable))
        {
            targetDir = currentDir;
        }
        else if (indoorPlaceGrids[checkIndex].TestEdgeAttribute(Direction.South, EdgeAttributes.WallMountable))
        {
            targetDir = Direction.North;
        }
        else if (indoorPlaceGrids[checkIndex].TestEdgeAttribute(Direction.North, EdgeAttributes.WallMountable))
        {
            targetDir = Direction.South;
        }
        else if (indoorPlaceGrids[checkIndex].TestEdgeAttribute(Direction.East, EdgeAttributes.WallMountable))
        {
            targetDir = Direction.West;
        }
        else if (indoorPlaceGrids[checkIndex].TestEdgeAttribute(Direction.West, EdgeAttributes.WallMountable))
        {
            targetDir = Direction.East;
        }

        return indoorPlaceGrids[checkIndex];
    }

    /// <summary>
    /// Fails outside the room, or when facing East onto a cell with a mountable East edge. It also
    /// fails when this cell and its neighbour both hold occupants: the neighbour at gridY + 1 for
    /// South, or at gridX - 1 for East. Other directions skip the occupant check.
    /// </summary>
    public bool IsIndoorPartitionGrid(int gridX, int gridY, Direction currentDir)
    {
        if (!IsInArea(false, gridX, gridY))
        {
            return false;
        }

        Grid nextGrid = GetGrid(false, gridX, gridY);
        if (null == nextGrid)
        {
            return false;
        }

        //겹치는 에지가 있을경우 아무것도 없을때만 지을수 있다.
        if (nextGrid.TestEdgeAttribute(Direction.East, EdgeAttributes.WallMountable)
            && currentDir == Direction.East)
        {
            return false;
        }

        if (currentDir == Direction.South)
        {
            if(nextGrid.HasOccupant() == true
            && GetGridByGridPos(false, gridX, gridY + 1, true).HasOccupant())
            {
                return false;
            }
        }
        else if (currentDir == Direction.East)
        {
            if (nextGrid.HasOccupant() == true
            && GetGridByGridPos(false, gridX - 1, gridY, true).HasOccupant())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Positions outside the room add fresh GridIndoorPlace objects that are not stored, so the
    /// list always has one entry per rect cell.
    /// </summary>
    public List<GridIndoorPlace> FindIncludeGrids(GridRect rect)
    {
        List<GridIndoorPlace> grids = new List<GridIndoorPlace>();

        for (int globalY = rect.yMin; globalY <= rect.yMax; globalY++)
        {
            for (int globalX = rect.xMin; globalX <= rect.xMax; globalX++)
            {

                GridIndoorPlace grid = GetPlaceGridByGridPos(globalX, globalY);

                grids.Add(grid);
            }
        }

        return grids;
    }

    /// <summary>
    /// The index is checked against indoorGrids.Count, which equals indoorPlaceGrids.Count because
    /// LoadIndoor and ClearIndoor fill and clear both lists together.
    /// </summary>
    public GridIndoorPlace GetPlaceGridByGridPos(int gridX, int gridY)
    {
        if (indoorRect.xMin <= gridX && gridX <= indoorRect.xMax &&
        indoorRect.yMin <= gridY && gridY <= indoorRect.yMax)
        {
            int index = (gridY - (int)indoorRect.yMin) * (int)indoorRect.width + (gridX - (int)indoorRect.xMin);
            if (index >= 0 && index < indoorGrids.Count)
            {
                return indoorPlaceGrids[index];
            }

        }
        return new GridIndoorPlace(gridX, gridY);
    }

    /// <summary>
    /// Builds an 8-bit code from FloorTile occupants around an areaSize square at gridX, gridY,
    /// then looks it up in gridFloor.FloorAttrList for a tile number and direction. Neighbours are
    /// named as coded: upper is gridY - 1, left is gridX + areaSize and right is gridX - 1;
    /// neighbours off the map are tested on fresh default Grids. Sides add 0x02 upper, 0x08 right,
    /// 0x10 left and 0x40 lower, and a corner counts only when one of its two sides is set.
    /// </summary>
    public int CheckNearFloorGrid(bool outdoor, int gridX, int gridY, ref Direction dir, short areaSize)
    {
        var upperGrid = GetGridByGridPos(outdoor, gridX, gridY - 1, true);
        var lowerGrid = GetGridByGridPos(outdoor, gridX, gridY + areaSize, true);
        var leftGrid = GetGridByGridPos(outdoor, gridX + areaSize, gridY, true);
        var rightGrid = GetGridByGridPos(outdoor, gridX - 1, gridY, true);

        var topLeftGrid = GetGridByGridPos(outdoor, gridX + areaSize, gridY - 1, true);
        var topRightGrid = GetGridByGridPos(outdoor, (gridX - 1), gridY - 1, true);
        var bottomLeftGrid = GetGridByGridPos(outdoor, (gridX + areaSize), (gridY + areaSize), true);
        var bottomRightGrid = GetGridByGridPos(outdoor, (gridX - 1), (gridY + areaSize), true);

        var upper = upperGrid.TestOccupant(GridOccupants.FloorTile);
        var lower = lowerGrid.TestOccupant(GridOccupants.FloorTile);
        var left = leftGrid.TestOccupant(GridOccupants.FloorTile);
        var right = rightGrid.TestOccupant(GridOccupants.FloorTile);

        var tl = topLeftGrid.TestOccupant(GridOccupants.FloorTile);
        var tr = topRightGrid.TestOccupant(GridOccupants.FloorTile);
        var bl = bottomLeftGrid.TestOccupant(GridOccupants.FloorTile);
        var br = bottomRightGrid.TestOccupant(GridOccupants.FloorTile);

        int jointFloorIndex = 0x00;
        //-01234567    :  00000000
        jointFloorIndex += upper ? 0x02 : 0;   //-------0
        jointFloorIndex += right ? 0x08 : 0;   //----1---
        jointFloorIndex += left ? 0x10 : 0;   //---2----
        jointFloorIndex += lower ? 0x40 : 0;   //7-------
        // Example: upper, right and top-left set give 0x02 + 0x08 + 0x01 = 11. A code missing from
        // the table returns 0 and leaves dir unchanged.
        jointFloorIndex += (upper || right) ? (tl ? 0x01 : 0) : 0;  //------0-
        jointFloorIndex += (upper || left) ? (tr ? 0x04 : 0) : 0;  //-----1--
        jointFloorIndex += (lower || right) ? (bl ? 0x20 : 0) : 0;  //2-------
        jointFloorIndex += (lower || left) ? (br ? 0x80 : 0) : 0;  //3-------

        int floorNo = 0;
        if (gridFloor.FloorAttrList.ContainsKey(jointFloorIndex))
        {
            floorNo = gridFloor.FloorAttrList[jointFloorIndex].selectedNo;
            dir = gridFloor.FloorAttrList[jointFloorIndex].selectedDir;
        }

        return floorNo;
    }

    /// <summary>
    /// Uses four single-cell neighbours only: upper (gridY - 1) adds 0x01, right (gridX + 1) adds
    /// 0x02, left (gridX - 1) adds 0x04 and lower (gridY + 1) adds 0x08. Fences above and below
    /// give 9. A code missing from gridFence.FenceAttrList returns 0 and leaves dir unchanged.
    /// </summary>
    public int CheckNearFenceGrid(bool outdoor, int gridX, int gridY, ref Direction dir, short areaSize)
    {
        var upperGrid = GetGridByGridPos(outdoor, gridX, gridY - 1, true);
        var upper = upperGrid.TestOccupant(GridOccupants.Fence);

        var lowerGrid = GetGridByGridPos(outdoor, gridX, gridY + 1, true);
        var lower = lowerGrid.TestOccupant(GridOccupants.Fence);

        var rightGrid = GetGridByGridPos(outdoor, gridX + 1, gridY, true);
        var right = rightGrid.TestOccupant(GridOccupants.Fence);

        var leftGrid = GetGridByGridPos(outdoor, gridX - 1, gridY, true);
        var left = leftGrid.TestOccupant(GridOccupants.Fence);

        int jointFenceIndex = 0x00;

        //-0123
        jointFenceIndex += upper ? 0x01 : 0;
        jointFenceIndex += right ? 0x02 : 0;
        jointFenceIndex += left ? 0x04 : 0;
        jointFenceIndex += lower ? 0x08 : 0;

        int fenceNo = 0;
        if (gridFence.FenceAttrList.ContainsKey(jointFenceIndex))
        {
            fenceNo = gridFence.FenceAttrList[jointFenceIndex].selectedNo;
            dir = gridFence.FenceAttrList[jointFenceIndex].selectedDir;
        }

        return fenceNo;
    }

    /// <summary>
    /// Same code layout as CheckNearFloorGrid, but built from WaterWay occupants and looked up in
    /// the same gridFloor table.
    /// </summary>
    public int CheckNearWaterGrid(bool outdoor, int gridX, int gridY, ref Direction dir, short areaSize)
    {
        var upperGrid = GetGridByGridPos(outdoor, gridX, gridY - 1, true);
        var lowerGrid = GetGridByGridPos(outdoor, gridX, gridY + areaSize, true);
        var leftGrid = GetGridByGridPos(outdoor, gridX + areaSize, gridY, true);
        var rightGrid = GetGridByGridPos(outdoor, gridX - 1, gridY, true);

        var topLeftGrid = GetGridByGridPos(outdoor, gridX + areaSize, gridY - 1, true);
        var topRightGrid = GetGridByGridPos(outdoor, (gridX - 1), gridY - 1, true);
        var bottomLeftGrid = GetGridByGridPos(outdoor, (gridX + areaSize), (gridY + areaSize), true);
        var bottomRightGrid = GetGridByGridPos(outdoor, (gridX - 1), (gridY + areaSize), true);

        var upper = upperGrid.TestOccupant(GridOccupants.WaterWay);
        var lower = lowerGrid.TestOccupant(GridOccupants.WaterWay);
        var left = leftGrid.TestOccupant(GridOccupants.WaterWay);
        var right = rightGrid.TestOccupant(GridOccupants.WaterWay);

        var tl = topLeftGrid.TestOccupant(GridOccupants.WaterWay);
        var tr = topRightGrid.TestOccupant(GridOccupants.WaterWay);
        var bl = bottomLeftGrid.TestOccupant(GridOccupants.WaterWay);
        var br = bottomRightGrid.TestOccupant(GridOccupants.WaterWay);

        int jointFloorIndex = 0x00;
        //-01234567    :  00000000
        jointFloorIndex += upper ? 0x02 : 0;   //-------0
        jointFloorIndex += right ? 0x08 : 0;   //----1---
        jointFloorIndex += left ? 0x10 : 0;   //---2----
        jointFloorIndex += lower ? 0x40 : 0;   //7-------
        jointFloorIndex += (upper || right) ? (tl ? 0x01 : 0) : 0;  //------0-
        jointFloorIndex += (upper || left) ? (tr ? 0x04 : 0) : 0;  //-----1--
        jointFloorIndex += (lower || right) ? (bl ? 0x20 : 0) : 0;  //2-------
        jointFloorIndex += (lower || left) ? (br ? 0x80 : 0) : 0;  //3-------

        int floorNo = 0;
        if (gridFloor.FloorAttrList.ContainsKey(jointFloorIndex))
        {
            floorNo = gridFloor.FloorAttrList[jointFloorIndex].selectedNo;
            dir = gridFloor.FloorAttrList[jointFloorIndex].selectedDir;
        }

        return floorNo;
    }

    /// <summary>
    /// Squared distance keeps the sort in integers: (1, 2) and (4, 6) give 9 + 16 = 25.
    /// </summary>
    private int GetSqrGridDistance(Grid g1, Grid g2)
    {
        int dx = g1.GridX - g2.GridX;
        int dy = g1.GridY - g2.GridY;
        return dx * dx + dy * dy;
    }

    /// <summary>
    /// Collects every Droppable cell with no occupant on the chosen side, sorts them by squared
    /// distance to the given cell and returns the nearest, or null when none qualify. The
    /// comparator reads currentGrid's coordinates, so the given position must be on the map.
    /// List.Sort is unstable, so which of two equally near cells is returned is not fixed.
    /// </summary>
    public Grid SearchLetterDroppableGrid(bool outdoor = true, int gridX = 0, int gridY = 0)
    {
        List<Grid> grids = new List<Grid>(outdoorGrids.Count / 2);
        Grid currentGrid = GetGrid(outdoor, gridX, gridY);

        ForEach(outdoor, grid =>
        {
            if (grid.TestGridAttribute(GridAttributes.Droppable) && grid.HasOccupant() == false)
            {
                grids.Add(grid);
            }
        });

        grids.Sort((obj1, obj2) => GetSqrGridDistance(obj1, currentGrid) - GetSqrGridDistance(obj2, currentGrid));

        if (grids.Count > 0)
        {
            return grids[0];
        }

        return null;
    }

    // 주어진 그리드에서 가장 가까운 그리드(walkable)를 검색합니다
    public Grid SearchWalkableGrid(bool outdoor, int gridX, int gridY)
    {
        // Same search as SearchLetterDroppableGrid, but for cells where Grid.IsWalkable holds,
        // skipping the given cell itself. Returns null when no other walkable cell exists.
        List<Grid> grids = new List<Grid>(outdoorGrids.Count / 2);
        Grid currentGrid = GetGrid(outdoor, gridX, gridY);

        ForEach(outdoor, grid =>
        {
            // 자기 자신 그리드는 제외
            if (grid.IsWalkable() && !(grid.GridX == gridX && grid.GridY == gridY))
            {
                grids.Add(grid);
            }
        });

        grids.Sort((obj1, obj2) => GetSqrGridDistance(obj1, currentGrid) - GetSqrGridDistance(obj2, currentGrid));

        if (grids.Count > 0)
        {
            return grids[0];
        }

        return null;
    }
}
