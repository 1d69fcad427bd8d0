/*
 * Drives a character whose per-frame behaviour depends on moveType. Fixed looks at followTarget
 * when it comes near, Follow starts following it, and Waypoint and Path advance movement by the
 * frame time. Start defaults to Fixed with no target, so the character stays put until these are
 * set.
 */
using UnityEngine;
using BehaviorTree;


public class FriendCharacter : CharacterBase
{


	// 초기화
	protected override void Start()
	{
		base.Start ();

		// 기본값 넣어두기
		this.moveType = MoveType.Fixed;
		this.followTarget = null;
	}

	//====================
	//상태변화 확인
	//====================


	void CheckForFollow(PhysicalObject target)
	{
		// Only an idle character starts following. A distance from 2 up to 8, or under 1, starts
		// following: 5 follows, while 1.5 or 9 stays idle.
		if(GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE)
		{
			
			if(target == null)
				return;
			
			float dist = (target.currentPosition - this.currentPosition).magnitude;
			if(dist >= 2 && dist < 8)
			{
				ChangeState(new CharacterStateFollow(target, 1.8f, 2.3f), false);
			}else if(dist < 1f)
			{
				ChangeState(new CharacterStateFollow(target, 1.8f, 2.3f), false);
			}
		}
	}

	void CheckForIdleLookAt(PhysicalObject target)
	{
		if(target == null)
			return;

		E_CHARACTER_STATE state = GetCurrentCharacterState ();

		// The talking, give and follow states are left untouched.
		switch (state) {
		case E_CHARACTER_STATE.TALKING:
		case E_CHARACTER_STATE.GIVE:
		case E_CHARACTER_STATE.FOLLOW:
			return;
		}

		float dist = (target.currentPosition - this.currentPosition).magnitude;
		// Enters look-at under 4 and leaves it only above 5, so a distance of 4.5 keeps whichever
		// state is current.
		if(GetCurrentCharacterState() != E_CHARACTER_STATE.IDLE_LOOK_AT)
		{
			if(dist < 4)
			{
				StopMove(false);
				ChangeState (new CharacterStateIdleLookAt (target), false);
			}
		}
		else
		{
			if(dist > 5)
			{
				ChangeState (new CharacterStateIdle (), false);
			}
		}
	}




	protected sealed override void Update()
	{
		base.Update ();

		// With no current state no extra checks run.
		if(stateManager.GetCurrentState() == null)
			return;

		#region 상태에 따른 추가 조건

		switch (moveType) {
		case MoveType.Follow:
			{
				CheckForFollow (followTarget);
				break;
			}
		case MoveType.Fixed:
			{
				CheckForIdleLookAt (followTarget);
				break;
			}
		case MoveType.Waypoint:
			{
				UpdateWaypoint(Time.deltaTime);
				break;
			}
		case MoveType.Path:
			{
				FollowPath(Time.deltaTime);
				break;
			}
		default:
			{
				DCon.LogError ("Not allowed move type: " + moveType);
				break;
			}
		}


		// Once the emotion controller reports its end, the character returns to idle.
		if (GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE_FOR_EMOTION) {
			switch (GetEmotionState()) {
			case CharacterEmotionController.EmotionState.EMOTION_END : {	ChangeState (new CharacterStateIdle (), false);	 break; }
			}
		}
		#endregion
	}


	public void UpdatePositionDataAtBeginningScene(AvatarData avatarData, SceneChangedEventArgs args, out bool active)
	{
		// Active is true only when the avatar's saved interior matches the current world scene's
		// interior.
		active = avatarData.Position.interiorID == (ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID);
	}

}
