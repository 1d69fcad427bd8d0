/*
 * Defines the state machine for pond fish, and the manager binds its PondFishObject to each state
 * before use. Appear places the fish at its spawn point and swims it to the cork. RunAround then
 * circles the cork until the cork is gone, and switches to PondFishStateDisappear.
 */
using UnityEngine;
using Core;

public class PondFishStateManager : StateManager
{
	PondFishObject fish;
	public PondFishStateManager(PondFishObject fishObject)
	{
		fish = fishObject;
	}
	protected override void OnSetupState(StateBase state, bool reset)
	{
		(state as PondFishState).Setup(fish);
	}

	protected override void OnChangeState(StateBase prevState, StateBase nextState)
	{
	}
}

public class PondFishState : StateBaseEx
{
	protected PondFishObject fish;

	protected PondFishState(E_POND_FISH_STATE state)
		: base((int)state)
	{
	}

	public void Setup(PondFishObject fish)
	{
		this.fish = fish;
	}
}

public class PondFishStateAppear : PondFishState
{
	UnityEngine.Vector3 spawnPoint;

	public PondFishStateAppear(Vector3 spawnPoint)
		: base(E_POND_FISH_STATE.APPEAR)
	{
		this.spawnPoint = spawnPoint;
	}

	public override void Enter()
	{
		fish.SetPosition(MathFunctions.GetLogicPosByPhysicPos(true, spawnPoint));
		// Starts 0.4 below the spawn point's height.
		fish.SetHeight(spawnPoint.y - 0.4f);
		fish.ForceUpdatePhysics();

		fish.UpdateTargetPosition(fish.corkObject.position, 1.0f);
		fish.UpdateTargetAngle(fish.corkObject.position);
		fish.SetColor(GameConfig.FishColorInWater);
		fish.ChangeAnimation("walk01", true);
		fish.fx_move.SetActive(true);
		fish.SetRotateSpeed(3f);
	}

	public override void Update()
	{
		// Within 0.3 of the cork the fish switches to circling.
		if (fish.DistanceToStop < 0.3f)
		{
			fish.ChangeState(new PondFishStateRunAround());
		}
		else
		{
			fish.Move(fish.walkSpeed);
		}
	}
}

public class PondFishStateRunAround : PondFishState
{
	float distance;

	public PondFishStateRunAround()
		: base(E_POND_FISH_STATE.RUN_AROUND)
	{
	}

	public override void Enter()
	{
		fish.ChangeAnimation("walk01", true);
		fish.fx_move.SetActive(true);
		fish.SetRotateSpeed(3f);
		// The circle radius is picked once per entry, between 1.0 and 1.2.
		distance = 1f + Random.Range(0, 0.2f);
	}

	public override void Leave()
	{
		fish.fx_move.SetActive(false);
	}

	public override void Update()
	{
		if (fish.corkObject == null)
		{
			manager.ChangeState(new PondFishStateDisappear());
			return;
		}
		var corkPos = fish.corkObject.position;
		var curPos = fish.transform.position;
		var dir = -(corkPos - curPos).normalized;

		// The target is rotated deltaTime × 250 degrees about Y from the outward direction, so the
		// fish orbits the cork at 1.5 times its walk speed.
		var newPosition = corkPos + Quaternion.Euler(0.0f, Time.deltaTime * 250.0f, 0.0f) * dir * distance;
		fish.UpdateTargetPosition(newPosition);

		fish.Move(fish.walkSpeed * 1.5f);
	}
}
