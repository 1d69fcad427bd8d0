/*
 * Holds the scene references for the outdoor ground and keeps some of them in step with the
 * resident's level. On Awake it spawns a raft fleet prefab chosen by map type. Before the grids
 * load, it switches between the broken and unbroken bridge objects and passes the
 * railroad-crossing permission to the train station. It also finds the water-flow direction near a
 * point along the water spline, and passes luminance values to its lights and glow effects.
 */
using Gacha = Identity;
using UnityEngine;
using System.Collections.Generic;

public class Ground : MonoBehaviour
{
    public Transform trainSocket;

    public Transform trainPlatformSocket;

    public BezierSplineComponent waterPath;

    public BezierSplineComponent[] riverPath;
	
    public BezierSplineComponent[] seaPath;

    public List<GameObject> water;

    public GameObject dock;

    public List<GameObject> bridgesBroken;
    public List<GameObject> bridgesUnbroken;
    public GameObject bridgeMain;
    
    [HideInInspector]
	public RaftFleet raftFleet;

    public HotAirBalloon hotAirBalloon;
	
	public OrderBoard orderBoard;

	public RoadShop roadShop;
    
    public BingoBoard bingoBoard;
    public FishGuidebook fishguideBook;
    
    public Gacha gacha;
    
    public Pond pond;

    public TrainStation trainStation;
    
    public DeliveryPot deliveryPot;

    public List<VFXGlow> glowEffects;
    public List<VFXLight> lights;

    void Awake()
    {
        int mapType = GameManager.GetMapType();

        if(mapType > 0)
        {
            // The prefab name is "RaftFleet" followed by the map type: for example, map type 2
            // loads "RaftFleet2" as a child of this ground.
            raftFleet = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.World, "RaftFleet" + mapType.ToString(), transform).GetComponent<RaftFleet>();
        }
    }

    public void OnBeforeLoadingGrids()
    {
        // UpdateBridge runs first, then UpdateRailroad. Both read the resident level at the moment
        // of the call.
        UpdateBridge();
        UpdateRailroad();
    }

    public void UpdateBridge()
    {
        // True once the resident level reaches the bridge permit level. Broken bridges are then
        // hidden and unbroken ones shown, and the reverse below that level.
        bool sealed_ = ManagerBase<DataManager>.Instance.GetResident().Level >= BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.Bridge);

        foreach(GameObject bridge in bridgesBroken)
        {
            bridge.gameObject.SetActive(!sealed_);
        }

        foreach(GameObject bridge in bridgesUnbroken)
        {
            bridge.gameObject.SetActive(sealed_);
        }
    }

    public void UpdateRailroad()
    {
        bool cross = ManagerBase<DataManager>.Instance.GetResident().Level >= BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.RailroadCrossing);
        
        trainStation.UpdateRailroad(cross);
    }

	/// <summary>
	/// Treats each spline segment as a straight line between its start and end points. Only
	/// segments where the target projects between those ends are considered, and the one with the
	/// smallest squared distance is kept. It returns that segment's unit tangent at its start, or a
	/// zero vector when no segment qualifies.
	/// </summary>
	public Vector3 GetWaterDirection(Vector3 target)
	{
		//WaterPath position is local
		Vector3 offset = transform.position;
		
		BezierSpline spline = waterPath.Spline;
		BaseSpline.SplineIterator iterator = spline.GetIterator();
		
		float minDistance = float.MaxValue;
		int segIdx = -1;
		
		//Measure distance between target & closestPoint in line
		for(int i=0; i<spline.GetSegmentCount(); i++)
		{
			iterator.SetSegmentIndex(i);
			Vector3 a = iterator.GetPosition();
			a = a + offset;
			
			iterator.SetSegmentIndex(i+1);
			Vector3 b = iterator.GetPosition();
			b = b + offset;
			
			float closestPointFactor = Pathfinding.VectorMath.ClosestPointOnLineFactor(a, b, target);
			float sqrDistance = Pathfinding.VectorMath.SqrDistancePointSegment(a, b, target);
			
			// Both conditions are needed: a point beside the extension of a far segment can be
			// close to that infinite line yet lie outside the segment itself.
			if(closestPointFactor >= 0 && closestPointFactor <= 1 && sqrDistance < minDistance)
			{
				minDistance = sqrDistance;
				segIdx = i;
			}
		}
		
		if(segIdx != -1)
		{
			iterator.SetSegmentIndex(segIdx);
			return iterator.GetTangent().normalized;
		}
		else
		{
			return Vector3.zero;
		}
	}

    public void ApplyLuminance(float pointLightValue, float glowValue)
    {
        // A null list is skipped. Each entry receives the same ratio.
        if (lights != null)
        {
            for (int i = 0; i < lights.Count; i++)
            {
                lights[i].UpdateRatio(pointLightValue);
            }
        }

        if (glowEffects != null)
        {
            for (int i = 0; i < glowEffects.Count; i++)
            {
                glowEffects[i].UpdateRatio(glowValue);
            }
        }
    }
}
