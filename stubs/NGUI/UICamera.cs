// Stands in for NGUI's UICamera: the event camera, with the touch that an event handler reads (a press handler
// that sets its clickNotification to None keeps the release from clicking). No input arrives in the stand-in, so
// events only come from code.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always }

	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 lastPos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public float deltaTime;
		public GameObject pressed;
		public GameObject current;
		public GameObject dragged;
		public int clickCount;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VoidDelegate(GameObject go);
	public delegate int GetTouchCountCallback();

	public static List<UICamera> list = new List<UICamera>();
	public static MouseOrTouch currentTouch;
	public static Camera currentCamera;
	public static Vector2 lastEventPosition;
	public static GameObject hoveredObject;
	public static BoolDelegate onPress;
	public static VoidDelegate onClick;
	public static GetTouchCountCallback GetInputTouchCount;

	public bool useMouse = true;
	public bool useTouch = true;
	public bool useKeyboard = true;
	public bool useController = true;

	Camera mCam;

	public Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

	protected virtual void OnEnable() { list.Add(this); }
	protected virtual void OnDisable() { list.Remove(this); }

	public static int touchCount { get { return GetInputTouchCount != null ? GetInputTouchCount() : 0; } }

	public static UICamera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (UICamera cam in list)
		{
			Camera uc = cam.cachedCamera;
			if (uc != null && (uc.cullingMask & mask) != 0) return cam;
		}
		return null;
	}
}
