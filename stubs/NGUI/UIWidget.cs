// Stands in for NGUI's UIWidget: a rectangle of a size, colour, alpha and depth, holding what is set on it.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public delegate void OnPostFillCallback(UIWidget widget, int bufferOffset, List<Vector3> verts, List<Vector2> uvs, List<Color> cols);

	public OnPostFillCallback onPostFill;
	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;

	protected Color mColor = Color.white;
	protected Pivot mPivot = Pivot.Center;
	protected int mWidth = 100;
	protected int mHeight = 100;
	protected int mDepth = 0;

	UIDrawCall mDrawCall;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; mColor = c; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public bool isVisible { get { return enabled && gameObject.activeInHierarchy && mColor.a > 0.001f; } }
	/// <summary>
	/// Each widget gets its own UIDrawCall here, made on first read, while in NGUI this is the draw
	/// call its panel assigns, and it can be null.
	/// </summary>
	public UIDrawCall drawCall { get { return mDrawCall ?? (mDrawCall = new UIDrawCall()); } }

	public int width
	{
		get { return mWidth; }
		set
		{
			mWidth = Mathf.Max(value, minWidth);
			if (keepAspectRatio == AspectRatioSource.BasedOnWidth) mHeight = Mathf.RoundToInt(mWidth / aspectRatio);
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			mHeight = Mathf.Max(value, minHeight);
			if (keepAspectRatio == AspectRatioSource.BasedOnHeight) mWidth = Mathf.RoundToInt(mHeight * aspectRatio);
		}
	}

	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }
	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	public virtual Vector3[] localCorners
	{
		get
		{
			Vector2 o = pivotOffset;
			float x0 = -o.x * mWidth, y0 = -o.y * mHeight;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y0 + mHeight), new Vector3(x0 + mWidth, y0 + mHeight), new Vector3(x0 + mWidth, y0) };
		}
	}

	public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; }
	/// <summary>
	/// This is empty, so the base widget's position and size are left as they are; NGUI's version
	/// rounds the widget's position to whole pixels.
	/// </summary>
	public virtual void MakePixelPerfect() { }
	public virtual void OnFill(List<Vector3> verts, List<Vector2> uvs, List<Color> cols) { }
	protected virtual void Awake() { mGo = gameObject; mTrans = transform; }
}
