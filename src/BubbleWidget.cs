/*
 * Shows a speech bubble made of a head sprite sized to its label and a tail sprite pointing toward
 * the pivot side, and keeps it on screen near a followed transform. Start caches the sprites,
 * label, start time and initial pivot, then lays the bubble out and places it once. Each
 * LateUpdate hides the bubble once timeOut has passed, redoes the layout when updateView is set,
 * and then repositions. Reposition sets updateView whenever it changes the pivot, so the tail is
 * rebuilt on the next frame. Hiding can first shrink the bubble with a tween before the final
 * hide.
 */
using UnityEngine;
using System;
using QuavaRix;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;


public class BubbleWidget : WidgetBase
{
	public string text;
	public Pivot pivot = Pivot.BottomLeft;
	/// <summary>
	/// Pivot from Start; put back whenever the anchor point lies inside the safe area.
	/// </summary>
	private Pivot initialPivot;
	/// <summary>
	/// Minimum head size per axis; 0 on an axis means no minimum.
	/// </summary>
	public Vector2 minScale;
	public bool hideTail = false;

	public Transform attachTo = null;
	public Vector3 offset;

	public Vector2 labelOffset;

	/// <summary>
	/// Seconds after Start at which LateUpdate hides the bubble; 0 or less turns this off.
	/// </summary>
	public float timeOut = 0.0f;

	public Color tintColor;

	/// <summary>
	/// Asks for UpdateLayout on the next LateUpdate; UpdateLayout clears it at its end.
	/// </summary>
	public bool updateView = false;

	/// <summary>
	/// Space added on each side of the printed text, so a 100×20 label needs a head at least
	/// 128×44.
	/// </summary>
	private Vector2 minPadding = new Vector2(14, 12);

	private float startTime;

	private UISprite headSprite = null;
	private UISprite tailSprite = null;
	private Transform cachedTransform = null;

	/// <summary>
	/// Each edge set above zero has the sprite's border and padding for that side taken off the
	/// label area in AlignLabel.
	/// </summary>
	private Rect useSpriteBorder = new Rect();

	public bool enableHideFX = false;

	private UILabel label = null;

	protected override void Start()
	{
		base.Start();
		// The first child must hold the Head and Tail sprites.
		headSprite = this.transform.GetChild(0).FindChild("Head").GetComponent<UISprite>();
		tailSprite = this.transform.GetChild(0).FindChild("Tail").GetComponent<UISprite>();
		startTime = Time.time;
		initialPivot = pivot;
		cachedTransform = this.transform;

		label = this.GetComponentInChildren<UILabel>();
		UpdateLayout();
		Reposition();
	}
	
	protected override void OnShow()
	{
		base.OnShow();
	}
	
	/// <summary>
	/// With enableHideFX, the bubble shrinks to 1% over 0.25 s of estimated time, and this returns
	/// false; ForceHide runs through Deactive when the tween completes. Otherwise it sends the NPC
	/// speech close event and returns true.
	/// </summary>
	protected override bool OnHide()
	{
		base.OnHide();

		if (enableHideFX)
		{
			LeanTween.scale(this.gameObject, new Vector3(0.01f, 0.01f, 0.01f), 0.25f)
				.setUseEstimatedTime(true)
				.setEase(LeanTweenType.easeInExpo)
				.setOnComplete((System.Action)this.Deactive);
			return false;
		}
        else 
        {	//Wiget 끌때 On화면 체크할 Event
            ManagerBase<WorldEventManager>.Instance.SendEvent(E_WIDGET_EVENT.NPC_SPEAK_CLOSE);
			return true;
		}
	}

	private void Deactive(object obj)
	{
		Deactive();
	}

	private void Deactive()
	{
		ForceHide();
	}

	/// <summary>
	/// Sets the sprite to BubbleHead and reports whether the name changed.
	/// </summary>
	private bool UpdateSprite(UISprite sprite)
	{
		string varKey = "BubbleHead";
		if (sprite.spriteName == varKey) return false;
		sprite.spriteName = varKey;
		return true;
	}

	/// <summary>
	/// Centres the label in the area of the raw sprite left after taking off the borders marked in
	/// useSpriteBorder, then resets the head sprite to the local origin. E.g. a 100×60 raw sprite
	/// with no edges marked gives w 100, h 60 and no padding, so the label lands at the sprite's
	/// old position plus labelOffset.
	/// </summary>
	private void AlignLabel(UILabel label, UISprite sprite, UISpriteData rawSprite)
	{
		// A positive sign on an axis makes the padding on that axis zero.
		var rotSign = GetRotationSign(pivot);
		float padLeft = 0.0f;
		float padTop = 0.0f;
		float w = rawSprite.width;
		float h = rawSprite.height;
		if (useSpriteBorder.xMin > 0)
		{
			w -= (rawSprite.borderLeft + rawSprite.paddingLeft);
			padLeft = (rotSign.y > 0) ? 0 : (rawSprite.borderLeft + rawSprite.paddingLeft);
		}
		if (useSpriteBorder.xMax > 0)
		{
			w -= (rawSprite.borderRight + rawSprite.paddingRight);
			padLeft = (rotSign.y > 0) ? 0 : (rawSprite.borderRight + rawSprite.paddingRight);
		}
		if (useSpriteBorder.yMin > 0)
		{
			h -= (rawSprite.borderBottom + rawSprite.paddingBottom);
			padTop = (rotSign.x > 0) ? 0 : (rawSprite.borderBottom + rawSprite.paddingBottom);
		}
		if (useSpriteBorder.yMax > 0)
		{
			h -= (rawSprite.borderTop + rawSprite.paddingTop);
			padTop = (rotSign.x > 0) ? 0 : (rawSprite.borderTop + rawSprite.paddingTop);
		}
		label.transform.localPosition = new Vector3(
			sprite.transform.localPosition.x - rawSprite.width / 2 + padLeft + w / 2.0f + labelOffset.x, 
			sprite.transform.localPosition.y - rawSprite.height / 2 + padTop + h / 2.0f + labelOffset.y, 
			label.transform.localPosition.z);
		sprite.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}

	/// <summary>
	/// x is 1 for TopLeft and TopRight; y is 1 for TopRight, Right and BottomRight; every other
	/// pivot gives zero.
	/// </summary>
	private Vector3 GetRotationSign(Pivot pivot)
	{
		switch (pivot)
		{
		case Pivot.TopLeft:
			return new Vector3(1, 0, 0);
		case Pivot.Top:
			return new Vector3(0, 0, 0);
		case Pivot.TopRight:
			return new Vector3(1, 1, 0);
		case Pivot.Left:
			return new Vector3(0, 0, 0);
		case Pivot.Center:
			return new Vector3(0, 0, 0);
		case Pivot.Right:
			return new Vector3(0, 1, 0);
		case Pivot.BottomLeft:
			return new Vector3(0, 0, 0);
		case Pivot.Bottom:
			return new Vector3(0, 0, 0);
		case Pivot.BottomRight:
			return new Vector3(0, 1, 0);
		}
		
		return new Vector3(0, 0, 0);
	}

	private Quaternion GetRotationFromSign(Vector3 sign)
	{
		var q = new Quaternion(0, 0, 0, 1);
		if (sign.x != 0)
		{
			q *= new Quaternion(sign.x * 180, 0, 0, 1);
		}
		if (sign.y != 0)
		{
			q *= new Quaternion(0, sign.y * 180, 0, 1);
		}
		if (sign.z != 0)
		{
			q *= new Quaternion(0, 0, sign.z * 180, 1);
		}
		return q;
	}

	/// <summary>
	/// With no attachTo, the bubble simply sits at offset. With attachTo, the bubble hides if the
	/// attached physical object is inactive. Otherwise it anchors one unit above the target (a
	/// character's neck for a CharacterBase) plus offset, in UI space. Inside the safe rect the
	/// initial pivot is kept. Outside it, the pivot comes from the side the point overflows, the
	/// point is clamped and shifted by the tail height, and a circle cast against HUD colliders can
	/// move it again.
	/// </summary>
	private void Reposition()
	{
		// Kept so a pivot change can be detected at the end.
		var buf = this.pivot;
		if(attachTo)
		{
			var attachToPhysicalObject = attachTo.GetComponent<PhysicalObject >();
			if(attachToPhysicalObject != null && !attachToPhysicalObject.gameObject.activeSelf) {
				this.Hide();
				return;
			}
			Vector3 target;
			var characterBase = attachToPhysicalObject as CharacterBase;
			if(characterBase != null) {
				target = characterBase.GetNeckTransform().position;
			} else {
				target = attachTo.position;
			}
			var targetUp = target + Vector3.up * 1.0f;
			Vector2 pointOnUI = GUIUtil.TownWorldToUIScreenPoint (targetUp + offset);
			//head와 tail의 pivot이 다르기 때문에 height를 반으로 나누어서 계산
			pointOnUI += new Vector2(0, headSprite.height / 2);

			// Head-sized rect centred on the anchor; the manager returns the safe rect for that
			// area.
			Rect areaInUI = new Rect (pointOnUI.x - (float)(headSprite.width / 2), pointOnUI.y - (float)(headSprite.height / 2), (float)headSprite.width, (float)headSprite.height);
			Rect safeRect = ManagerBase<WidgetManager>.Instance.GetSafeRect (areaInUI);
			//tail이 head에 obscured되지 않도록 뺀다.
			safeRect = new Rect (safeRect.xMin, safeRect.yMin + tailSprite.height, safeRect.width, safeRect.height - tailSprite.height);

			if (safeRect.Contains (pointOnUI)) {
				this.pivot = initialPivot;
				cachedTransform.localPosition = pointOnUI;
			} else {
				Pivot xDiv = Pivot.Center;
				Pivot yDiv = Pivot.Center;

				// Horizontal overflow counts only past half a head width beyond the safe edge:
				// with xMin 100 and head width 80, x 50 gives Left but x 70 stays Center.
				if (pointOnUI.x < safeRect.xMin - headSprite.width / 2) {
					xDiv = Pivot.Left;
				} else if (pointOnUI.x > safeRect.xMax + headSprite.width / 2) {
					xDiv = Pivot.Right;
				}
				if (pointOnUI.y < safeRect.yMin) {
					yDiv = Pivot.Bottom;
				} else if (pointOnUI.y > safeRect.yMax) {
					yDiv = Pivot.Top;
				}

				if (xDiv == Pivot.Left) {
					switch (yDiv) {
					case Pivot.Top:
						this.pivot = Pivot.TopLeft;
						break;
					case Pivot.Center:
						this.pivot = Pivot.Left;
						break;
					case Pivot.Bottom:
						this.pivot = Pivot.BottomLeft;
						break;
					}
				} else if (xDiv == Pivot.Right) {
					switch (yDiv) {
					case Pivot.Top:
						this.pivot = Pivot.TopRight;
						break;
					case Pivot.Center:
						this.pivot = Pivot.Right;
						break;
					case Pivot.Bottom:
						this.pivot = Pivot.BottomRight;
						break;
					}
				} else {
					// With no horizontal overflow, a Center row still tests the bare safe edges,
					// so x 70 in the example above becomes BottomLeft.
					switch (yDiv) {
					case Pivot.Top:
						this.pivot = yDiv;
						break;
					case Pivot.Center:
						if (pointOnUI.x < safeRect.xMin) {
							this.pivot = Pivot.BottomLeft;
						} else if (pointOnUI.x > safeRect.xMax) {
							this.pivot = Pivot.BottomRight;
						} else {
							this.pivot = Pivot.Bottom;
						}
						break;
					case Pivot.Bottom:
						this.pivot = yDiv;
						break;
					}
				}

				pointOnUI.x = Mathf.Clamp (pointOnUI.x, safeRect.xMin, safeRect.xMax);
				pointOnUI.y = Mathf.Clamp (pointOnUI.y, safeRect.yMin, safeRect.yMax);


				// Top pivots move the point down by the tail height, Left moves it right, Right
				// moves it left; bottom and center pivots leave it as is.
				switch (pivot)
				{
				case Pivot.TopLeft:
					pointOnUI = pointOnUI - new Vector2(0, tailSprite.height);
					break;
				case Pivot.Top:
					pointOnUI = pointOnUI - new Vector2(0, tailSprite.height);
					break;
				case Pivot.TopRight:
					pointOnUI = pointOnUI - new Vector2(0, tailSprite.height);
					break;
				case Pivot.Left:
					pointOnUI = pointOnUI + new Vector2(tailSprite.height, 0);
					break;
				case Pivot.Center:
					break;
				case Pivot.Right:
					pointOnUI = pointOnUI - new Vector2(tailSprite.height, 0);
					break;
				case Pivot.BottomLeft:
					break;
				case Pivot.Bottom:
					break;
				case Pivot.BottomRight:
					break;
				}

				//라벨을 에워싸는 원 그리기. targetPos부터
				int Uiwidth = ManagerBase<WidgetManager>.Instance.GetWidth ();
				int radius = 60;

				Vector2 toBasePos= GUIUtil.UIScreenPointToScreen(Uiwidth, pointOnUI.x, pointOnUI.y);
				Vector2 originBasePos= GUIUtil.UIScreenPointToScreen(Uiwidth, 0, 0);

				Camera cam = ManagerBase<WidgetManager>.Instance.GetCamera ();
				Vector3 wtarPos = cam.ScreenToWorldPoint (toBasePos);
				Vector3 woriPos =  cam.ScreenToWorldPoint (originBasePos);

				var uiwidget = ManagerBase<WidgetManager>.Instance.GetUIRoot ();
				// Holds the UI root's x scale, used to turn UI units into world units for the
				// cast.
				float townRotation = uiwidget.transform.localScale.x;

				// Casts a circle of radius 40, scaled, from the UI origin toward the bubble point,
				// over up to 1600 scaled units on HUD layers; on a hit the bubble goes to the hit
				// point, moved 60 UI units back toward the origin.
				RaycastHit2D hit = Physics2D.CircleCast(woriPos, (radius - 20)* townRotation, (wtarPos - woriPos).normalized, 800*2*townRotation, LayerDef.maskForHUD);
				if (hit.collider != null) {
					pointOnUI = GUIUtil.UIWorldToUIScreenPoint(hit.point) + -pointOnUI.normalized *  radius;
				}

				cachedTransform.localPosition = (Vector3) pointOnUI;
			}
		} else {
			var newPos = new Vector3(offset.x, offset.y, offset.z);
			// Assigns only when the position actually changed.
			if(cachedTransform.localPosition != newPos)
				cachedTransform.localPosition = newPos;
		}
		// A pivot change flags updateView, so LateUpdate rebuilds the tail next frame.
		if (buf != pivot) updateView = true;
	}

	private void UpdateLayout()
	{
		// Literal backslash-n sequences in text become real line breaks.
		var bubbleCandidates = text.Replace("\\n", "\n");

		label.text = bubbleCandidates;

		UpdateSprite(headSprite);
		UISpriteData rawSprite = headSprite.atlas.GetSprite(headSprite.spriteName);

		Vector2 textSize = label.printedSize;

		Vector2 size = new Vector2(textSize.x, textSize.y);
		// Head size is the text plus minPadding on both sides, but never smaller than the sprite's
		// borders and padding, and then at least minScale.
		size.x = Mathf.Max(rawSprite.borderLeft + rawSprite.borderRight + rawSprite.paddingLeft + rawSprite.paddingRight , size.x + minPadding.x * 2);
		size.y = Mathf.Max(rawSprite.borderTop + rawSprite.borderBottom + rawSprite.paddingTop + rawSprite.paddingBottom, size.y + minPadding.y * 2);

		if (minScale.x != 0.0f)
		{
			size.x = Mathf.Max(size.x, minScale.x);
		}
		if (minScale.y != 0.0f)
		{
			size.y = Mathf.Max(size.y, minScale.y);
		}

		headSprite.width = (int)size.x;
		headSprite.height = (int)size.y;

		var tailActive = true;

		// The tail is placed this many units inside the head's edge.
		float offsetHeightBias = 2f;

		// Default placement below the head; the switch overrides it for every named pivot except
		// Center.
		tailSprite.transform.localPosition = headSprite.transform.localPosition + new Vector3(2, -size.y/2 + offsetHeightBias, 0);
		// Top pivots flip the tail above the head, and Left and Right turn it sideways. Corner
		// pivots shift it by a fifth of the head width, e.g. ±25.6 for a 128-wide head. Center
		// turns the tail off.
		switch (pivot)
		{
		case Pivot.TopLeft:
			tailSprite.transform.localRotation = Quaternion.Euler(180, 0, 0);
			tailSprite.transform.localPosition = headSprite.transform.localPosition + new Vector3(-size.x/5, size.y/2-offsetHeightBias, 0);
			break;
		case Pivot.Top:
			tailSprite.transform.localRotation = Quaternion.Euler(180, 0, 0);
			tailSprite.transform.localPosition = headSprite.transform.localPosition + new Vector3(0, size.y/2-offsetHeightBias, 0);
			break;
		case Pivot.TopRight:
			tailSprite.transform.localRotation = Quaternion.Euler(180, 0, 0);
			tailSprite.transform.localPosition = headSprite.transform.localPosition + new Vector3(size.x/5, size.y/2-offsetHeightBias, 0);
			break;
		case Pivot.Left:
			tailSprite.transform.localRotation = Quaternion.Euler(0, 0, -90);
			tailSprite.transform.localPosition = headSprite.transform.localPosition + new Vector3(-size.x/2+offsetHeightBias, 0);
			break;
		case Pivot.Center:
			tailActive = false;
			break;
		case Pivot.Right:
			tailSprite.transform.localRotation = Quaternion.Euler(0, 0, 90);
			tailSprite.transform.localPosition = headSprite.transform.localPosition + new Vector3(size.x/2-offsetHeightBias, 0, 0);
			break;
		case Pivot.BottomLeft:
			tailSprite.transform.localRotation = Quaternion.Euler(0, 0, 0);
			tailSprite.transform.localPosition = headSprite.transform.localPosition + new Vector3(-size.x/5, -size.y/2+offsetHeightBias, 0);
			break;
		case Pivot.Bottom:
			tailSprite.transform.localRotation = Quaternion.Euler(0, 0, 0);
			tailSprite.transform.localPosition = headSprite.transform.localPosition + new Vector3(2, -size.y/2+offsetHeightBias, 0);
			break;
		case Pivot.BottomRight:
			tailSprite.transform.localRotation = Quaternion.Euler(0, 0, 0);
			tailSprite.transform.localPosition = headSprite.transform.localPosition + new Vector3(size.x/5, -size.y/2+offsetHeightBias, 0);
			break;
		default:
			break;
		}
		// hideTail overrides the pivot.
		tailSprite.gameObject.SetActive(!hideTail && tailActive);

		headSprite.color = tintColor;
		tailSprite.color = tintColor;

		AlignLabel(label, headSprite, rawSprite);

		updateView = false;
	}

	private void LateUpdate()
	{
		// The timeout check comes first, so an expired bubble is neither laid out nor moved again.
		if (timeOut > 0 && startTime + timeOut <= Time.time)
		{
			Hide();
			return;
		}

		if (updateView)
		{
			UpdateLayout();
		}
		Reposition();
	}
}
