/*
 * Defines the state machine for a fish in open water. FishStateManager hands its FishObject to
 * every state in OnSetupState, and each state reads and moves the fish through its protected
 * field. Appear places the fish behind the cork and swims it in. RunToTurnPoint moves it to a
 * point 1.5 units from the cork, and RunAround then circles the cork. Bite pulls the fish onto the
 * cork and ends in Shake or Disappear, Catched recolours it, and Disappear swims it away, fades it
 * and has FishManager destroy its controller after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Core;

public class FishStateManager : StateManager
{
	FishObject fish;
	public FishStateManager(FishObject fishObject)
	{
		fish = fishObject;
	}
	/// <summary>
	/// Every state passed in must derive from FishState. With the as-cast, any other state yields
	/// null and the Setup call throws.
	/// </summary>
	protected override void OnSetupState(StateBase state, bool reset)
	{
		(state as FishState).Setup(fish);
	}

	protected override void OnChangeState(StateBase prevState, StateBase nextState)
	{
	}
}

public class FishState : StateBaseEx
{
	protected FishObject fish;

	protected FishState(E_FISH_STATE state)
		: base((int)state)
	{
	}

	public void Setup(FishObject fish)
	{
		this.fish = fish;
	}
}

public class FishStateAppear : FishState
{
	public FishStateAppear()
		: base(E_FISH_STATE.APPEAR)
	{
	}

	public override void Enter()
	{
		var dir = GameManager.Scene.Ground.GetComponent<Ground>().GetWaterDirection(fish.corkObject.position);
		// Places the pivot 2 to 5 units from the cork against the water direction, shifted up to
		// 0.8 sideways. For example, dir (0,0,1) with rolls 3 and 0.5 gives cork + (-0.5, 0, -3),
		// since Cross(dir, up) is (-1, 0, 0).
		fish.pivotPosition = MathFunctions.GetLogicPosByPhysicPos(fish.isOutdoor, fish.corkObject.position - dir * Random.Range(2.0f, 5.0f) + Vector3.Cross(dir, Vector3.up) * Random.Range(-0.8f, 0.8f));
		fish.SetPosition(fish.pivotPosition);
		// Starts half a unit below the cork's height.
		fish.SetHeight(fish.corkObject.position.y - 0.5f);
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
		// Within 0.3 of the cork the fish hands over to RunToTurnPoint instead of closing the rest
		// of the gap.
		if (fish.DistanceToStop < 0.3f)
		{
			fish.ChangeState(new FishStateRunToTurnPoint());
		}
		else
		{
			fish.Move(fish.walkSpeed);
		}
	}
}

public class FishStateRunToTurnPoint : FishState
{
	public FishStateRunToTurnPoint()
		: base(E_FISH_STATE.RUN_TO_TURN_POINT)
	{
	}
	
	public override IEnumerator Run()
	{
		fish.ChangeAnimation("walk01", true);
		fish.fx_move.SetActive(true);
		fish.SetRotateSpeed(3f);

		var distance = 1.5f; 
		// The loop runs at most once because it ends in break; with no cork it goes straight to
		// RunAround. Quaternion.Euler(0,0,0) is the identity, so the target lies 1.5 units from
		// the cork on the line through the fish.
		while (fish.corkObject != null)
		{
			var corkPos = fish.corkObject.position;
			var curPos = fish.transform.position;
			var dir = -(corkPos - curPos).normalized;
			var newPosition = corkPos + Quaternion.Euler(0.0f, 0.0f, 0.0f) * dir * distance;
			fish.UpdateTargetPosition(newPosition);
			fish.Move(fish.walkSpeed);

			while (fish.DistanceToStop > 0.0001f)
			{
				yield return null;
				fish.Move(fish.walkSpeed);
			}

			break;
		}

		fish.ChangeState(new FishStateRunAround());
	}
}

public class FishStateRunAround : FishState
{
	public FishStateRunAround()
		: base(E_FISH_STATE.RUN_AROUND)
	{
	}

	public override void Leave()
	{
		fish.fx_move.SetActive(false);
	}

	public override IEnumerator Run()
	{
		fish.ChangeAnimation("walk01", true);
		fish.fx_move.SetActive(true);
		fish.SetRotateSpeed(3f);

		var distance = 1.5f;
		// The first loop repeats the approach to the 1.5-unit point and calls ResetTime on every
		// frame of that approach. The second loop then circles the cork.
		while (fish.corkObject != null)
		{
			var corkPos = fish.corkObject.position;
			var curPos = fish.transform.position;
			var dir = -(corkPos - curPos).normalized;
			var newPosition = corkPos + Quaternion.Euler(0.0f, 0.0f, 0.0f) * dir * distance;
			fish.UpdateTargetPosition(newPosition);
			fish.Move(fish.walkSpeed);

			while (fish.DistanceToStop > 0.0001f)
			{
				yield return null;
				fish.Move(fish.walkSpeed);

				ResetTime();
			}

			break;
		}

		while (fish.corkObject != null)
		{
			var corkPos = fish.corkObject.position;
			var curPos = fish.transform.position;
			var dir = -(corkPos - curPos).normalized;
			// Rotating the outward direction by deltaTime × 250 degrees about Y puts the target
			// slightly ahead on the circle, so the fish orbits for as long as the cork exists. At
			// 60 fps that is about 4.2 degrees per frame.
			var newPosition = corkPos + Quaternion.Euler(0.0f, Time.deltaTime * 250.0f, 0.0f) * dir * distance;
			fish.UpdateTargetPosition(newPosition);
			fish.Move(fish.walkSpeed);

			yield return null;
		}
	}
}

public class FishStateRun : FishState
{
	public FishStateRun()
		: base(E_FISH_STATE.RUN)
	{
	}

	public override void Enter()
	{
		fish.ChangeAnimation("walk01", true);
		fish.fx_move.SetActive(true);
		fish.SetRotateSpeed(3f);
	}

	public override void Leave()
	{
		fish.fx_move.SetActive(false);
	}

	public override void Update()
	{
		if (fish.DistanceToStop < 1.0f)
		{
			// With under 1 unit left, the speed is half the remaining distance, so the fish eases
			// in. For example, 0.8 left gives speed 0.4.
			fish.Move(fish.DistanceToStop * 0.5f);
		}
		else
		{
			fish.Move(fish.walkSpeed);
		}
	}
}

public class FishStateBite : FishState
{
    float distanceToCork;
    bool failed;

    public FishStateBite(bool failed)
		: base(E_FISH_STATE.BITE)
	{
        this.failed = failed;
    }

	public override void Enter()
	{
		fish.UpdateTargetPosition(fish.corkObject.position);
		fish.SetRotateSpeed(2f);

		fish.ChangeAnimation("walk01", true);

		// Remembered so Update can speed up once half of the initial gap is covered.
		distanceToCork = fish.DistanceToStop;

		fish.fx_move.SetActive(true);
	}

	public override void Leave()
	{
		fish.fx_move.SetActive(false);
	}

	public override void Update()
	{
		// This local shadows the field, and the comparisons below use both. For example, starting
		// 4 units away, the fish moves at 1 until it is under 2 away, then at 3.
		float distanceToCork = fish.DistanceToStop;
		if (distanceToCork <= 0.0001f)
		{
			// Arrival ends the bite: a failed bite disappears, any other moves to Shake.
			if (failed == true)
			{
				manager.ChangeState(new FishStateDisappear(false));
			}
			else
			{
				manager.ChangeState(new FishStateShake());
			}
		}
		else if (distanceToCork < this.distanceToCork * 0.5f)
		{
			fish.Move(3.0f);
		}
		else
		{
			fish.Move(1.0f);
		}
	}
}

public class FishStateShake : FishState
{
    GameObject soundTarget;

	public FishStateShake()
		: base(E_FISH_STATE.SHAKE)
	{
	}

	public override void Enter()
	{
        // A child object anchors the looping 3D sound on the fish. Leave destroys it, so each
        // Enter and Leave pair adds and removes one child.
        soundTarget = new GameObject();
        soundTarget.transform.SetParent(fish.transform);

		SoundManager.Instance.PlayGameObject(0, "3D-Fish-Loop", 0.7f, false, soundTarget);
	}

	public override void Leave()
	{
        GameObject.Destroy(soundTarget);
	}
}

public class FishStateCatched : FishState
{
	public FishStateCatched()
		: base(E_FISH_STATE.CATCHED)
	{
	}

	public override void Enter()
	{
		fish.SetColor(GameConfig.FishColorInAir);
	}
}

public class FishStateDisappear : FishState
{
	bool dueToLifetime;

	public FishStateDisappear(bool dueToLifetime)
		: base(E_FISH_STATE.DISAPPEAR)
	{
		this.dueToLifetime = dueToLifetime;
	}

	public override void Enter()
	{
		// Expiry of the fish's lifetime sends it 8 units forward; any other reason sends it 10
		// units back. Both targets are 3 units deeper.
		var pos = dueToLifetime ? fish.currentPosition + fish.CurrentDirection * 8.0f : fish.currentPosition - fish.CurrentDirection * 10.0f;
		var h = fish.currentHeight - 3.0f;
		var fixedPos = MathFunctions.GetWorldPhysicPosByLogicPos(true, pos, h);

		fish.UpdateTargetPosition(fixedPos);

		fish.ChangeAnimation("walk01", true);

		fish.SetRotateSpeed(5f);
	}

	/// <summary>
	/// After 0.6 s the alpha eases over one second from 1 down to 1 minus the in-water colour's
	/// alpha, which is reached at 1.6 s.
	/// </summary>
	public override void Update()
	{
		// 천천히 탁명
		if(stateTime > 0.6f)
			fish.SetAlpha(1.0f - MathFunctions.TweenCurve(LeanTweenType.easeOutQuad, 0.0f, 1.0f, Mathf.Clamp01(stateTime - 0.6f)) * GameConfig.FishColorInWater.a);
		
		// At 2 s the controller is destroyed using the ID on the fish's Identity. The return skips
		// Move for that frame.
		if (stateTime > 2.0f)
		{
			ManagerBase<FishManager>.Instance.DestroyController(fish.GetComponent<Identity>().instanceID);

			return;
		}

		fish.Move(3f);
	}
}
