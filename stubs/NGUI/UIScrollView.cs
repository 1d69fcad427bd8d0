// Stands in for NGUI's UIScrollView: a panel whose content is dragged, with its notifications.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public bool disableDragIfFits = false;
	public float momentumAmount = 35f;
	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;

	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onMomentumMove;
	public OnDragNotification onStoppedMoving;

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected bool mCalculatedBounds = false;
	protected Bounds mBounds;
	protected Vector3 mMomentum = Vector3.zero;

	public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }
	public Vector3 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }
	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }
	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

	public virtual Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				mTrans = transform;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, mTrans);
			}
			return mBounds;
		}
		set
		{
			mBounds = value;
			mCalculatedBounds = true;
		}
	}

	protected virtual void Awake() { mTrans = transform; mPanel = GetComponent<UIPanel>(); }

	public void InvalidateBounds() { mCalculatedBounds = false; }

	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	/// <summary>
	/// Puts the content back at its start: the panel and its clip offset at zero.
	/// </summary>
	public void ResetPosition()
	{
		InvalidateBounds();
		mMomentum = Vector3.zero;
		DisableSpring();
		// NGUI's version instead resets the content by setting the drag amount from the view's
		// content pivot.
		MoveAbsolute(-transform.localPosition);
	}

	public virtual void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		Vector2 co = panel != null ? panel.clipOffset : Vector2.zero;
		if (panel != null) panel.clipOffset = new Vector2(co.x - relative.x, co.y - relative.y);
	}

	public void MoveAbsolute(Vector3 absolute) { MoveRelative(absolute); }

	/// <summary>
	/// These four do nothing, and RestrictWithinBounds always reports that nothing moved, so drag
	/// amounts, scrollbars and keeping content within the panel have no effect here, unlike in
	/// NGUI.
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars) { }
	public void UpdateScrollbars() { }
	public void UpdateScrollbars(bool recalculateBounds) { UpdateScrollbars(); }
	public void UpdatePosition() { }
	public bool RestrictWithinBounds(bool instant) { return false; }
}
