/*
 * Shows a floating name tag above one visiting character in the town and keeps it placed on screen
 * each frame. Start finds the tag's child nodes under "Child", fills the name labels from the
 * visitor's avatar, and leaves the tag hidden at zero scale. LateUpdate projects the character's
 * neck into UI space and clamps it to the safe rect. It then picks a layout: fishing result,
 * working, full name, or an abbreviated edge marker. It calls UpdateVisibility, which tweens the
 * scale and decides whether the position is written.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Core;
using System;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class FriendLocatorWidget : WidgetBase
{
	/// <summary>
	/// Avatar ID used to read the nickname in Start and to find this visitor in the fishing contest
	/// player list.
	/// </summary>
	public long visitorID;
	public Vector3 offset = Vector3.zero;
	/// <summary>
	/// Start reads a CharacterBase from this transform without a null check, so it must be assigned
	/// before the widget starts.
	/// </summary>
	public Transform attachTo = null;
	/// <summary>
	/// When set and no fishing result is shown, the tag uses the working layout and is raised 60 UI
	/// units.
	/// </summary>
	public bool isGuiState = false;
	
	private Transform cachedTransform = null;
	private Transform child = null;
	private CharacterBase character = null;
	/// <summary>
	/// Width and height come from the BG icon's BoxCollider2D and size the rect passed to
	/// GetSafeRect.
	/// </summary>
	private float width = 0.0f;
	private float height = 0.0f;
	private GameObject normal = null;
	private UILabel nickname = null;
	private UILabel abbr = null;
	private GameObject icon = null;
	private string username = string.Empty;
	private string fishingResult = string.Empty;
	private GameObject fishing = null;
	private UILabel fishingKg = null;
	private UILabel fishingName = null;
	private UISprite crown = null;
	private GameObject working = null;
	private int tweenID = 0;
	/// <summary>
	/// Last state passed to UpdateVisibility; LateUpdate declares a local of the same name that
	/// holds only the current frame's layout choice.
	/// </summary>
	private bool isVisible = false;
	public GameObject fameIcon = null;
	
	#region MonoBehaviour
	protected override void Start()
	{
		base.Start();
		
		child = transform.Find("Child");
		character = attachTo.GetComponent<CharacterBase>();
		
		AvatarData avatar = AvatarManager.Instance.GetAvatar(visitorID);
		username = avatar.Nickname;
		UpdateFameIcon(avatar.FameRef);
		
		normal = child.Find("Friend").gameObject;
		nickname = child.Find("Friend/Name").GetComponent<UILabel>();
		nickname.text = username;
		abbr = child.Find("Friend/Abbr").GetComponent<UILabel>();
		// The abbreviation is the first character plus a period, so "Abc" shows "A.", and an empty
		// nickname shows nothing.
		if (!string.IsNullOrEmpty(username) && username.Length > 0)
		{
			abbr.text = username.Substring(0, 1) + ".";
		}
		else
		{
			abbr.text = string.Empty;
		}
		icon = child.Find("Friend/BG").gameObject;
		fameIcon = child.Find("Friend/FameIcon").gameObject;
		
		fishing = child.Find("Fishing").gameObject;
		fishingName = child.Find("Fishing/Name").GetComponent<UILabel>();
		fishingKg = child.Find("Fishing/Kg").GetComponent<UILabel>();
		crown = child.Find("Fishing/Icon").GetComponent<UISprite>();
		
		fishingName.text = username;
		
		working = child.Find("Working").gameObject;

		BoxCollider2D bc = icon.transform.GetComponent<BoxCollider2D>();
		width = bc.size.x;
		height = bc.size.y;
		
		cachedTransform = transform;
		
		// Starting hidden at zero scale makes the first UpdateVisibility(true) run the full show
		// tween.
		isVisible = false;
		child.localScale = Vector3.zero;
		child.gameObject.SetActive(false);
	}
	
	private void LateUpdate()
	{
		// Any of these cases hides the tag and skips positioning for this frame.
		if (character == null || !character.gameObject.activeSelf || !UIManager.Instance.IsAllowCameraMove())
		{
			UpdateVisibility(false);
			return;
		}
		
		TraitVisibility trait = character.GetVisibility();
		if (trait == null)
		{
			UpdateVisibility(false);
			return;
		}
		
		// Calculate position
		bool isFishingResult = false;
		bool isVisible = false;
		Vector2 uiScreenPos = Vector2.zero;
		
		if (trait.isVisible)
		{
			isVisible = true;
			isFishingResult = CalculateFishingResult();
			
			// Camera pitch picks the lift above the neck: pitch 15 gives a curve input of 0 and
			// lift 1, pitch 45 gives 1 and lift 2, and pitch 30 gives 0.5 before easing. Angles
			// far from 15, such as 350, clamp to 1.
			float alphaLerp = MathFunctions.TweenCurve(LeanTweenType.easeInQuad, 0f, 1f, Mathf.Clamp01(Mathf.Abs(GameManager.Scene.TownCamera.transform.eulerAngles.x - 15f) / 30f));
			Vector3 worldPos = character.GetNeckTransform().position + Vector3.up * Mathf.Lerp(1f, 2f, alphaLerp);
			if (isFishingResult || !isGuiState)
			{
				uiScreenPos = GUIUtil.TownWorldToUIScreenPoint(worldPos);
			}
			else
			{
				// The extra 60 units move the working layout higher than the plain name tag.
				uiScreenPos = GUIUtil.TownWorldToUIScreenPoint(worldPos) + new Vector2(0f, 60f);
			}
		}
		else
		{
			// A character whose trait is not visible is anchored lower; its tag only appears as an
			// off-screen edge marker.
			Vector3 worldPos = character.GetNeckTransform().position + Vector3.up * 0.5f;
			uiScreenPos = GUIUtil.TownWorldToUIScreenPoint(worldPos);
		}
		
		Rect rect = new Rect(uiScreenPos.x - width / 2f, uiScreenPos.y - height / 2f, width, height);
		Rect safeRect = WidgetManager.Instance.GetSafeRect(rect);
		// Off-screen points are clamped to the safe rect's edge and use the abbreviated marker,
		// even for characters whose trait is not visible. An on-screen point of an invisible
		// character hides the tag instead.
		if (!safeRect.Contains(uiScreenPos))
		{
			uiScreenPos.x = Mathf.Clamp(uiScreenPos.x, safeRect.xMin, safeRect.xMax);
			uiScreenPos.y = Mathf.Clamp(uiScreenPos.y, safeRect.yMin, safeRect.yMax);
			isVisible = false;
		}
		else
		{
			if (!trait.isVisible)
			{
				UpdateVisibility(false);
				return;
			}
		}
		
		if (isVisible)
		{
			// Change graphics
			if (isFishingResult)
			{
				fishing.SetActive(true);
				normal.SetActive(false);
				working.SetActive(false);
				nickname.gameObject.SetActive(false);
			}
			else
			{
				if (isGuiState)
				{
					fishing.SetActive(false);
					normal.SetActive(false);
					working.SetActive(true);
					nickname.gameObject.SetActive(true);
				}
				else
				{
					fishing.SetActive(false);
					normal.SetActive(true);
					working.SetActive(false);
					
					icon.SetActive(false);
					fameIcon.SetActive(true);
					nickname.gameObject.SetActive(true);
				}
			}

			// Every full layout hides the abbreviation, which is only used by the edge marker.
			abbr.gameObject.SetActive(false);
		}
		else
		{
			// Edge marker layout: BG icon plus abbreviated name, with no fame icon and no full
			// name.
			fishing.SetActive(false);
			normal.SetActive(true);
			working.SetActive(false);
			icon.SetActive(true);
			fameIcon.SetActive(false);
			nickname.gameObject.SetActive(false);
			abbr.gameObject.SetActive(true);
		}
		
		// Update transform
		if (UpdateVisibility(true))
		{
			Vector3 localPosition = new Vector3(uiScreenPos.x, uiScreenPos.y, 0f);
			if (cachedTransform.localPosition != localPosition)
			{
				cachedTransform.localPosition = localPosition;
			}
		}
	}
	
	/// <summary>
	/// Returns the state in effect after the call. Repeated calls with an unchanged state return at
	/// once, so the tween is not restarted every frame. A running tween is cancelled before a new
	/// one starts so show and hide never overlap. The object is deactivated only when the hide
	/// tween completes.
	/// </summary>
	private bool UpdateVisibility(bool visible)
	{
		if (isVisible == visible)
			return isVisible;
		
		isVisible = visible;
		if (tweenID != 0)
		{
			LeanTween.cancel(tweenID);
			tweenID = 0;
		}
		
		if (visible)
		{
			// show
			child.gameObject.SetActive(true);
			child.localScale = Vector3.zero;
			
			tweenID = LeanTween.scale(child.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutExpo).setOnComplete(delegate() {
				tweenID = 0;
			}).id;
		}
		else
		{
			// hide
			tweenID = LeanTween.scale(child.gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInExpo).setOnComplete(delegate() {
				tweenID = 0;
				child.gameObject.SetActive(false);
			}).id;
		}
		
		return isVisible;
	}
	
	/// <summary>
	/// Ignored in tutorial or cinematic mode; otherwise the camera is pointed at the attached
	/// character.
	/// </summary>
	public void OnClick()
	{
		if (UIManager.Instance.IsTutorialMode() || UIManager.Instance.IsCinematicMode())
			return;
		
		CameraController camCon = GameManager.Scene.CameraController;
		camCon.SetLookAtTarget(attachTo.position);
	}
	
	/// <summary>
	/// Returns true only while a pond fishing contest has started and the visitor appears in the
	/// player list. The visitor's list index decides the crown. As a side effect it fills and
	/// arranges the fishing labels that LateUpdate then shows.
	/// </summary>
	public bool CalculateFishingResult()
	{
		if (DataManager.Instance.GetTown().IsPondFishingStarted())
		{
			List<PondFishingPlayerData> list = DataManager.Instance.GetTown().FishingContest.PlayerList;
			fishingKg.gameObject.SetActive(false);
			bool isCrownVisible = false;
			
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].PlayerID == visitorID)
				{
					// Total weight is scaled by 0.001 before display; a result of zero hides the
					// weight label.
					float weight = list[i].GetTotalWeight() * 0.001f;
					fishingKg.gameObject.SetActive(weight > 0f);
					
					if (weight > 0f)
					{
						fishingKg.text = StringUtil.GetWeight(weight);
						
						// Only the first three list entries get a crown, for example index 0 uses
						// "CrownNo1S" and index 2 uses "CrownNo3S".
						if (i < 3)
						{
							isCrownVisible = true;
							crown.spriteName = "CrownNo" + (i + 1) + "S";
						}

						// With a weight shown the name sits on the crown's row; otherwise it takes
						// the weight label's row.
						fishingName.transform.localPosition = new Vector3(fishingName.transform.localPosition.x, crown.transform.localPosition.y, fishingName.transform.localPosition.z);
					}
					else
					{
						fishingName.transform.localPosition = new Vector3(fishingName.transform.localPosition.x, fishingKg.transform.localPosition.y, fishingName.transform.localPosition.z);
					}

					crown.gameObject.SetActive(isCrownVisible);

					// 크라운 포지션
					if (isCrownVisible)
					{
						Vector2 nameSize = fishingName.printedSize;
						// The crown goes left of the centred name: a name 100 wide and crown
						// height 30 give -50 - 15 + 13 = -52, and the name shifts to x 18. The
						// crown height is an int, so halving it drops any remainder.
						crown.transform.localPosition = new Vector3(-nameSize.x / 2.0f - crown.height / 2 + 13, crown.transform.localPosition.y, crown.transform.localPosition.z);
						fishingName.transform.localPosition = new Vector3(18, fishingName.transform.localPosition.y, fishingName.transform.localPosition.z);
					}
					else
					{
						// 이름 표시 기본위치
						fishingName.transform.localPosition = new Vector3(0, fishingName.transform.localPosition.y, fishingName.transform.localPosition.z);
					}
					
					return true;
				}
			}
		}
		return false;
	}
	#endregion

	public void UpdateFameIcon(int fameRef)
	{
	}
}
