/*
 * Runs the animated construction sequence for a building being started. It marks the footprint as
 * occupied, sinks the model underground and spawns the controller's workers around it one by one.
 * It then raises the model back to ground level and hands control back to the building controller.
 * The controller is found by the id given to SetCtrlInfo, which must be called before
 * StartDirecting. When the rise ends, cannot start because the object is inactive, or was cut off
 * by deactivation, EndDirecting releases the grid, resets the controller's build state, has it
 * rebuild its visual and destroys this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using QuavaRix;
using Vector3 = UnityEngine.Vector3;

public class BuildingConstruction : FieldObject
{

	/// <summary>
	/// Id of the owning building controller, looked up in BuildingManager when workers are spawned
	/// and again in EndDirecting.
	/// </summary>
	private InstanceID ctrlId;
	/// <summary>
	/// True from the start of the rise until it finishes; lets OnEnable complete a sequence whose
	/// coroutine was stopped by deactivation.
	/// </summary>
	private bool isAnimating = false;
	/// <summary>
	/// Index in the controller's worker list of the worker given tool 2; -1 means no worker follows
	/// the rising model.
	/// </summary>
	private int roofWorkerIndex = -1;
	/// <summary>
	/// Kept so the effect can be destroyed when the rise ends or in OnDestroy.
	/// </summary>
	private GameObject fx;

    #region -------------------- PUBLIC FUNCTION --------------------
	public void SetCtrlInfo(InstanceID ctrlId)
	{
		this.ctrlId = ctrlId;
	}

	/// <summary>
	/// Grid cells stay occupied for the whole sequence and are released in EndDirecting.
	/// </summary>
	public void StartDirecting(GrSize buildingSize)
	{
		PropGrids grids = GetComponent<PropGrids>();
		if (grids != null)
		{
            ManagerBase<GridSystem>.Instance.SetOccupied(this.isOutdoor, grids);
        }

		if (gameObject.activeInHierarchy)
		{
			// Building's raycast is immediately done. So building should be activated immediately.
			StartCoroutine(RiseFromUnderground(buildingSize));
		}
		else
		{
			// Unity cannot start a coroutine on an inactive object, so the sequence is skipped and
			// the building is finished at once.
			EndDirecting();
		}
	}
    #endregion ------------------ PUBLIC FUNCTION --------------------

    #region -------------------- PRIVATE FUNCTION --------------------
	private void OnEnable()
	{
		// Unity stops coroutines when an object is deactivated; if that happened mid-rise,
		// re-enabling finishes the sequence instead of leaving the model sunk.
		if (isAnimating)
		{
			EndDirecting();
		}
	}

	private void OnDestroy()
	{
		// The unparented effect goes with the scene, also when it ends before the rise is done.
		if (fx != null)
		{
			Object.Destroy(fx);
		}
	}

	private void EndDirecting()
	{
		// Unset occupied
		PropGrids grids = GetComponent<PropGrids>();
		if (grids != null)
		{
            ManagerBase<GridSystem>.Instance.UnsetOccupied(this.isOutdoor, grids);
        }
		
		// change controller's resource
		BuildingController ctrl = ManagerBase<BuildingManager>.Instance.FindController(ctrlId);
		if (ctrl != null)
		{
			// Resetting to NONE makes the following rebuild take the non-construction branch of
			// the controller's OnLoad.
			ctrl.SetEffectType(BuildingBuildState.NONE);
			ctrl.ChangeBuildingObject();		

		}

		// 해당 DRT 위치 원상복구. 다른곳에서 건물 설치가 꼬일수 있으므로 원상복구처리.
		this.transform.Find("DRT").localPosition = Vector3.zero;
		Object.Destroy(this.gameObject);
	}

	/// <summary>
	/// Steps: spawn the effect, sink the model to -2.5, wait, spawn each worker with a wait after
	/// it, raise at one unit per second, then finish; from -2.5 the rise takes about 2.5 seconds.
	/// </summary>
	private IEnumerator RiseFromUnderground(GrSize buildingSize)
	{
		// Special effect
		string fxResourceName = string.Format("FX_UnderConstruct_{0}b{1}_Doing", buildingSize.Width, buildingSize.Height);
		fx = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, fxResourceName, null);
		
		isAnimating = true;
		
		// Move down
		Transform drt = transform.Find("DRT");
		drt.localPosition = new Vector3(drt.localPosition.x, -2.5f, drt.localPosition.z);

		//대기 시간
		yield return new WaitForSeconds(collisionSpace);

		// Create workers
		BuildingController ctrl = ManagerBase<BuildingManager>.Instance.FindController(ctrlId);
		List<CreatureController> lemurs = ctrl.GetLemurs();

		// Integer division: a width of 7 gives 3, the base distance workers spawn from the centre.
		int minSize = ctrl.GetPosData().AreaSize.Width / 2;
		
		List<int> existPos = new List<int>();
		List<int> existTool = new List<int>();

		// Each worker gets a distinct direction and a distinct tool index, both drawn from 0 to 3
		// without repeats.
		for (int i = 0; i < lemurs.Count; i++)
		{
			int posResult = FindRandomPos(existPos);
			existPos.Add(posResult);
			
			int toolResult = FindRandomPos(existTool);
			existTool.Add(toolResult);

			SpawnLemur(lemurs[i], minSize, toolResult, posResult);
			// Tool 2 marks the roof worker, who spawns at the centre and is lifted with the model.
			if (toolResult == 2)
			{
				roofWorkerIndex = i;
			}

			yield return new WaitForSeconds(collisionSpace);
		}
		
		// Up
		while(drt.localPosition.y < 0.0f)
		{
			float newHeight = drt.localPosition.y + 1.0f * Time.deltaTime;
			// Clamping lands the last frame exactly on 0, which ends the loop.
			if (newHeight > 0.0f)
			{
				newHeight = 0;
			}
			
			drt.localPosition = new Vector3(drt.localPosition.x, newHeight, drt.localPosition.z);	// DRT Updater Local Height.
			
			// roof worker up
			if (roofWorkerIndex != -1)
			{
				// drt.position is in world space, so the roof worker's target tracks the model's
				// world height each frame.
				lemurs[ roofWorkerIndex ].CreatureObject.targetHeight = drt.position.y;
				lemurs[ roofWorkerIndex ].CreatureObject.ForceUpdatePhysics();
			}
			
			yield return null;
		}
		
		isAnimating = false;

		// Special effect ends
		Object.Destroy(fx);
		
		EndDirecting();
	}

	/// <summary>
	/// Rejection sampling over 0 to 3. The list must hold fewer than four distinct values or this
	/// never returns; CreateCreatureCtrl makes only two or three workers.
	/// </summary>
	private int FindRandomPos(List<int> exist)
	{
		while (true)
		{
			// int range(0, 4)	// gen[0 ~ 3]
			int randomPos = Random.Range(0, 4);
			if (exist.Contains(randomPos))
			{
				continue;
			}
			
			return randomPos;
		}
	}
	
	private int FindRandomTool(List<int> exist)
	{
		while (true)
		{
			// int range(0, 6)	// gen[0 ~ 5]
			int randomPos = Random.Range(0, 6);
			if (exist.Contains(randomPos))
			{
				continue;
			}
			
			return randomPos;
		}
	}

	private void SpawnLemur(CreatureController ctrl, int minSize, int toolIndex, int angleIndex)
	{
		// A worker that already has a creature object is left as it is.
		if (ctrl.CreatureObject != null)
		{
			return;
		}
	
		// 남자 4명을 4방향으로 배치한다.
		Quaternion angle = Quaternion.AngleAxis(angleIndex * 90, Vector3.up);

		float distanceToBuilding = 1.5f;
		float distanceToMove = 0;
		// Directions 0 and 2 spawn half a unit beyond the half-width, 1 and 3 a full unit beyond;
		// a half-width of 3 gives 3.5 and 4.
		if (angleIndex == 0 || angleIndex == 2)
		{	// 후 전
			distanceToMove = minSize + 0.5f;
		}
		else if (angleIndex == 1 || angleIndex == 3)
		{
			distanceToMove = minSize + 1.0f;
		}

		if (toolIndex == 2)
		{
			// roof worker
			distanceToMove = 0;
		}

		// sourcePos, 1.5 units out along the direction, is where the worker walks to; destPos is
		// the spawn point at distanceToMove along the same line, so the roof worker spawns at the
		// centre.
		Vector3 sourcePos = transform.position + angle * Vector3.forward * distanceToBuilding;
		Vector3 destPos = transform.position + (sourcePos - transform.position).normalized * distanceToMove;

		// spawn
		ctrl.Spawn(-1, "lemur01", "lemur", true
			, MathFunctions.GetLogicPosByPhysicPos(true, destPos));
		ctrl.SetAnimWalk("jump_walk01", 2.0f);

		// move to
		ctrl.MoveTo(MathFunctions.GetLogicPosByPhysicPos(true, sourcePos), null);	// 그들이 올 때까지 막으므로 Lock은 보내지 않음.

		// change state to building_construct
		ctrl.ChangeState(WorkerBuildingConstruct(ctrl.CreatureObject, toolIndex), 0);
	}

	private IEnumerator WorkerBuildingConstruct(CreatureObject creature, int toolIndex)
	{
		// A random delay of up to one second keeps workers out of step; the loop then waits for
		// the walk to stop before tools are equipped.
		yield return new StateWaitForSeconds(Random.Range(0.0f, 1.0f));

		while (creature.DistanceToStop > Mathf.Epsilon)
		{
			yield return null;
		}

		// attach
		string tool1 = string.Empty;
		// Cases with one tool leave the second tool and socket as empty strings.
		string tool2 = string.Empty;
		
		string socket1 = string.Empty;
		string socket2 = string.Empty;
		
		string animName = string.Empty;
		
		switch(toolIndex)
		{
		case 0:
			tool1 = "tool_cement01";
			tool2 = "tool_cement02";
		
			socket1 = "L Hand";
			socket2 = "R Hand";
			
			animName = "cement01";
			break;
		case 1:
			tool1 = "tool_hammer";
			tool2 = "tool_nail01";
			
			socket1 = "R Hand";

			animName = "hammering01";
			break;
		case 2:
			tool1 = "tool_hammer";
			tool2 = "tool_nail02";
			
			socket1 = "R Hand";
			
			animName = "hammering02";
			break;
		case 3:
			tool1 = "tool_brick";
			
			socket1 = "Spine1";
			
			animName = "move01";
			break;
		case 4:
			tool1 = "tool_wood";
			
			socket1 = "R Hand";
			
			animName = "move02";
			break;
		}
		
		// animate
		creature.EquipSocketItem(socket1, -1, tool1);
		creature.EquipSocketItem(socket2, -1, tool2);
		
		creature.PlayAnimation(animName);
	}
    #endregion ------------------ PRIVATE FUNCTION --------------------
}
