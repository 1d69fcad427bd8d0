// Stands in for NGUI's UIBasicSprite: the sprite kinds (simple, sliced, filled) and their fill values.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	protected Type mType = Type.Simple;
	protected FillDirection mFillDirection = FillDirection.Radial360;
	protected float mFillAmount = 1f;
	protected bool mInvert = false;
	protected Flip mFlip = Flip.Nothing;
	protected bool mApplyGradient = false;
	protected Color mGradientTop = Color.white;
	protected Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);

	public virtual Type type { get { return mType; } set { mType = value; } }
	public FillDirection fillDirection { get { return mFillDirection; } set { mFillDirection = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
	public bool invert { get { return mInvert; } set { mInvert = value; } }
	public Flip flip { get { return mFlip; } set { mFlip = value; } }
	/// <summary>
	/// NGUI folds the final alpha, premultiplied alpha and linear color space into this color,
	/// while this stub gives the widget color unchanged.
	/// </summary>
	public Color drawingColor { get { return color; } }
}
