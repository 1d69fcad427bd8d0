/*
 * Emotion camera state that inherits all behaviour from CameraState.
 */
using UnityEngine;

public class CameraStateEmotion : CameraState 
{
	public CameraStateEmotion() : base(E_CAMERA_STATE.Emotion)
	{
	}
}
