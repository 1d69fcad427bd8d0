using UnityEngine;

/// <summary>
/// Frames a conversation by turning the camera's yaw and looking at the midpoint between the player
/// and the talker.
/// </summary>
public class CameraStateTalk : CameraState
{
	public CameraStateTalk() : base(E_CAMERA_STATE.Talk)
	{
	}

	protected CameraStateTalk(E_CAMERA_STATE id) : base(id)
	{
	}

	public override void Enter()
	{
		base.Enter();
		UpdateCameraParams();
	}

	void UpdateCameraParams()
	{
		// 보는 방향을 기준으로 다가오는 대화 상대가 항상 화면 오른쪽에서 온다.
		DialogWidget dialogWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DialogWidget>("Dialog Widget");
		PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		Vector3 playerPos = playerCharacter.transform.position;

		// 핸드폰 응답의 경우 카메라는 무조건 로컬플레이어를 바라본다.
		if (playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.PHONE_ANSWER)
		{
			// Returns before dialogWidget.talker is read, so answering the phone never needs a
			// talker.
			controller.SetLookAtTarget(playerPos);
			return;
		}
		
		// 1) 나와 대화중인 케릭터의 상대적인 위치를 구한다.
		Vector3 talkerPos = dialogWidget.talker.transform.position;

		// 2) 현재 카메라의 위치에서 플레이어를 바라보는 방향을 어느 방향으로 적용할 것인가 결정한다. 
		// 카메라의 Forward
		Vector3 cameraForward = new Vector3(controller.targetCamera.transform.forward.x, 0, controller.targetCamera.transform.forward.z).normalized;
		// 카메라의 Right
		Vector2 cameraRight = new Vector2(controller.targetCamera.transform.right.x, controller.targetCamera.transform.right.z).normalized;
		Vector3 talkerToPlayerDir = (playerCharacter.transform.position - talkerPos).normalized;
		
		float fixedAngle = 30.0f;
		Vector3 dirToLook = Vector3.zero;
		float dot = Vector2.Dot(new Vector2(talkerToPlayerDir.x, talkerToPlayerDir.z).normalized, cameraRight);
		// A dot of exactly zero counts as the right side. The talker-to-player direction is turned
		// 30 degrees toward that side.
		if (dot >= 0)
		{
			// 오른쪽 방향에 있는 경우 우측으로 회전
			dirToLook = Quaternion.Euler(0.0f, fixedAngle, 0.0f) * talkerToPlayerDir;
		}
		else
		{
			dirToLook = Quaternion.Euler(0.0f, -fixedAngle, 0.0f) * talkerToPlayerDir;
		}

		// 3) 회전 각도를 계산한다.
		float rotateDegree = Vector3.Angle(cameraForward, -dirToLook);

		// 왼쪽으로 회전해야할 경우 각도의 부호를 반전
		if (Vector2.Dot(new Vector2((-dirToLook).x, (-dirToLook).z).normalized, cameraRight) < 0)
			rotateDegree = -rotateDegree;

		// 4) 현재 플레이어와 대화 대상 NPC의 중점을 바라본다.
		Vector3 lookAtPosition = (playerPos + talkerPos) / 2.0f;

		// 변경된 카메라 정보 적용
		controller.ResetPresetBlending();
		controller.currentSetting.yaw.enable = true;
		// Adds to the current yaw instead of replacing it. rotateDegree is a signed delta: a
		// camera 40 degrees off the target view gives +40 or -40.
		controller.currentSetting.yaw.value += rotateDegree;
		
		controller.SetLookAtTarget(lookAtPosition);
	}
}
