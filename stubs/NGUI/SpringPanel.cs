// Stands in for NGUI's SpringPanel: moves a panel to a target position over frames.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	UIPanel mPanel;
	UIScrollView mDrag;

	void Start()
	{
		mPanel = GetComponent<UIPanel>();
		mDrag = GetComponent<UIScrollView>();
	}

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, Mathf.Clamp01(strength * RealTime.deltaTime));
		// NGUI stops within a threshold set from the starting distance, while this stub stops at a
		// fixed squared distance of 0.01.
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
		}
		Vector3 offset = after - before;
		transform.localPosition = after;
		if (mPanel != null)
		{
			Vector2 co = mPanel.clipOffset;
			mPanel.clipOffset = new Vector2(co.x - offset.x, co.y - offset.y);
		}
		if (mDrag != null) mDrag.UpdateScrollbars();
		if (!enabled && onFinished != null) onFinished();
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
