/*
 * Extends the NGUI drag-drop item so that, while dragging outside tutorial mode, holding the item
 * near a screen edge scrolls the main camera toward that edge; ending a drag unboosts the camera
 * speed.
 */
using UnityEngine;

public class TDragDropItem : UIDragDropItem
{
	public bool cameraMoveAtEdge = false;

	protected override void OnDragEnd()
	{
		base.OnDragEnd();

		GameManager.Scene.CameraController.UnboostSpeed();

	}
	
	protected override void Update()
	{
		base.Update();
		if (mDragging == false)
		{
			return;
		}
		
		if (ManagerBase<UIManager>.Instance.IsTutorialMode())
		{
			return;
		}

		// Edge zones are beyond 90% of the half width on either side, and below -90% or above 85%
		// of the half height; e.g. with half height 360, a y above 306 triggers scrolling.
		bool textureOutbound = mTrans.localPosition.x / GUIUtil.GetUIScreenHalfWidth() < -0.9f || mTrans.localPosition.x / GUIUtil.GetUIScreenHalfWidth() > 0.9f;
		bool toolbarOutbound = mTrans.localPosition.y / GUIUtil.GetUIScreenHalfHeight() < -0.9f || mTrans.localPosition.y / GUIUtil.GetUIScreenHalfHeight() > 0.85f ;
		
		
		if (cameraMoveAtEdge)
		{
			if (textureOutbound || toolbarOutbound)
			{
				PlayerCamera targetCam = Camera.main.GetComponent<PlayerCamera>();
				float correctionMoveX = textureOutbound ? Mathf.Sign(mTrans.localPosition.x) * GUIUtil.GetUIScreenHalfWidth() * Time.deltaTime : 0f;
				float correctionMoveY = toolbarOutbound ? Mathf.Sign(mTrans.localPosition.y) * GUIUtil.GetUIScreenHalfHeight() * Time.deltaTime : 0f;
				GameManager.Scene.CameraController.ReleaseLookAtTarget();
				targetCam.TouchMoveDelta(ManagerBase<InputManager>.Instance.LastTouchDragPos,ManagerBase<InputManager>.Instance.LastTouchDragPos + new Vector3(-correctionMoveX,-correctionMoveY,0f));
			}
		}
	}

}
