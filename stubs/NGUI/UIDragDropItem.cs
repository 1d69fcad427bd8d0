// Stands in for NGUI's UIDragDropItem: an item that is dragged (or a clone of it, cloneOnDrag, gone once dropped)
// and dropped on a surface; its object's UIDragScrollView is off while it is dragged, so the drag leaves the list still.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	public enum Restriction { None, Horizontal, Vertical, PressAndHold }

	public Restriction restriction = Restriction.None;
	public bool cloneOnDrag = false;
	public float pressAndHoldDelay = 1f;
	public bool interactable = true;

	protected Transform mTrans;
	protected Transform mParent;
	protected bool mDragging = false;
	protected UIRoot mRoot;
	protected UIDragScrollView mDragScrollView;

	protected UICamera.MouseOrTouch mTouch;

	protected virtual void Start() { mTrans = transform; }

	/// <summary>The touch that pressed this item: only its drag drags it.</summary>
	protected virtual void OnPress(bool isPressed)
	{
		if (!interactable) return;
		if (isPressed) mTouch = UICamera.currentTouch;
		else if (mTouch == UICamera.currentTouch) mTouch = null;
	}

	/// <summary>A drag of the touch that pressed it starts dragging it, while it is enabled and the move goes the way its
	/// restriction allows (a press-and-hold item starts only once held).</summary>
	protected virtual void OnDragStart()
	{
		if (!interactable || !enabled || mTouch == null || mTouch != UICamera.currentTouch) return;
		Vector2 delta = mTouch.totalDelta;
		if (restriction == Restriction.Horizontal && Mathf.Abs(delta.x) < Mathf.Abs(delta.y)) return;
		if (restriction == Restriction.Vertical && Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) return;
		if (restriction == Restriction.PressAndHold) return;
		StartDragging();
	}
	protected virtual void Update() { }

	/// <summary>
	/// Starts a drag: of a clone when cloneOnDrag (the clone gets OnClone with this object), or of this
	/// object, moved under the drag root.
	/// </summary>
	public virtual UIDragDropItem StartDragging()
	{
		if (!interactable || mDragging) return null;
		if (cloneOnDrag)
		{
			GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
			clone.transform.localPosition = transform.localPosition;
			UIDragDropItem item = clone.GetComponent<UIDragDropItem>();
			item.mTrans = clone.transform;
			item.OnClone(gameObject);
			item.mDragging = true;
			item.OnDragDropStart();
			// The touch goes on with the clone (its drags and its release), and this object is told it is let go.
			if (UICamera.currentTouch != null) UICamera.currentTouch.pressed = UICamera.currentTouch.dragged = clone;
			gameObject.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			return item;
		}
		mDragging = true;
		OnDragDropStart();
		return this;
	}

	protected virtual void OnClone(GameObject original) { }

	protected virtual void OnDragDropStart()
	{
		if (mTrans == null) mTrans = transform;
		mParent = mTrans.parent;
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		mDragScrollView = GetComponent<UIDragScrollView>();
		if (mDragScrollView != null) mDragScrollView.enabled = false;
		if (UIDragDropRoot.root != null) mTrans.SetParent(UIDragDropRoot.root, true);
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		if (!mDragging) return;
		if (restriction == Restriction.Horizontal) delta.y = 0f;
		else if (restriction == Restriction.Vertical) delta.x = 0f;
		OnDragDropMove(delta);
	}

	protected virtual void OnDragDropMove(Vector2 delta) { mTrans.localPosition += new Vector3(delta.x, delta.y, 0f); }

	protected virtual void OnDragEnd()
	{
		if (!mDragging) return;
		mDragging = false;
		OnDragDropRelease(UICamera.hoveredObject);
	}

	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (cloneOnDrag) { Object.Destroy(gameObject); return; }
		if (mTrans == null) return;
		if (mParent != null) mTrans.SetParent(mParent, true);
		if (mDragScrollView != null) mDragScrollView.enabled = true;
	}
}
