/*
 * Floating HUD marker that follows one character in town, drawn above its head or, when the
 * character is off screen, clamped into a safe screen rect with a frame rotated toward it.
 * LateUpdate hides the marker in listed UI states or when the character or its visibility trait is
 * missing; otherwise it computes position and angle, switches sub-objects when the UI state
 * changes, and applies the result through UpdateVisibility, which tweens the Child scale in or
 * out. CalculateFishingResult drives the pond fishing overlay, weight label and crown for
 * visitorID, rescanning contest data only when its UpdatedAt changes.
 */
using QuavaRix;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class AvatarLocatorWidget : WidgetBase
{
	/// <summary>
	/// Matched against PlayerID in the fishing contest list; placement follows attachTo, not this
	/// ID.
	/// </summary>
	public long visitorID;

	public UITexture uiTexture;

	public Transform attachTo;

	public UISlider workingSlider;

	public UISlider fishingSlider;

	private Transform cachedTransform;

	private Transform child;

	private CharacterBase character;

	/// <summary>
	/// UI width used to convert UI screen points into screen points.
	/// </summary>
	private int manualWidth;

	/// <summary>
	/// Frame collider radius plus 10; sizes the off-screen clamp rect and the occlusion cast.
	/// </summary>
	private float circleRadius;

	private GameObject meParent;

	private GameObject meOutScreen;

	private Transform meFrame;

	private GameObject meIcon;

	private GameObject meIconMove;

	private GameObject meIconIdle;

	private UILabel myNickname;

	private string MyNickname;

	private GameObject pondFishingParent;

	private UILabel fishingKg;

	private UILabel fishingName;

	private UISprite crown;

	/// <summary>
	/// LeanTween id of the running scale tween, 0 when none runs.
	/// </summary>
	private int tweenID;

	/// <summary>
	/// Last requested visibility, which may differ from what is on screen while a tween runs.
	/// </summary>
	private bool isVisible;

	public GameObject fameIcon;

	/// <summary>
	/// Set only when the state switch lands in its default branch; enables the per-frame choice
	/// among the off-screen, fishing and nickname layouts.
	/// </summary>
	private bool checkEveryFrame;

	/// <summary>
	/// Last contest UpdatedAt processed by CalculateFishingResult; starts as the default DateTime.
	/// </summary>
	private System.DateTime pondFishingUpdatedAt;

	private bool isPondFishing;

	/// <summary>
	/// Set by CalculateFishingResult and applied to the crown sprite at the end of LateUpdate.
	/// </summary>
	private bool isCrownActive;

	/// <summary>
	/// Starting as Emotion makes the first frame in any other state run the state switch; if the
	/// first state is Emotion, the switch is skipped and checkEveryFrame stays false.
	/// </summary>
	private UIState lastUIState = UIState.Emotion;

	protected override void Start()
	{
		base.Start();

		MyNickname = StringUtil.GetUIString("Locator_Me");

		child = transform.Find("Child");
		meParent = child.Find("Me").gameObject;
		meOutScreen = child.Find("Me/OutScreen").gameObject;
		meFrame = meOutScreen.transform.Find("BG");
		meIcon = meOutScreen.transform.Find("Icon").gameObject;
		meIconMove = meIcon.transform.Find("Move").gameObject;
		meIconIdle = meIcon.transform.Find("Idle").gameObject;

		myNickname = meParent.transform.Find("Nickname").GetComponent<UILabel>();
		myNickname.text = MyNickname;

		UpdateFameIcon(ManagerBase<DataManager>.Instance.GetMyAvatar().FameRef);

		pondFishingParent = child.Find("PondFishing").gameObject;
		fishingName = pondFishingParent.transform.Find("Name").GetComponent<UILabel>();
		fishingName.text = MyNickname;
		fishingKg = pondFishingParent.transform.Find("Kg").GetComponent<UILabel>();
		crown = pondFishingParent.transform.Find("Icon").GetComponent<UISprite>();
		crown.gameObject.SetActive(false);

		circleRadius = meFrame.GetComponent<CircleCollider2D>().radius + 10f;

		manualWidth = ManagerBase<WidgetManager>.Instance.GetWidth();


		uiTexture.mainTexture = ManagerBase<UIManager>.Instance.myAvatarRT;

		cachedTransform = transform;

		character = attachTo.GetComponent<CharacterBase>();

		// Starting hidden at zero scale makes the first visible frame play the grow tween.
		isVisible = false;
		child.localScale = Vector3.zero;
		child.gameObject.SetActive(false);
	}

	private void LateUpdate()
	{
		// A missing or inactive character hides the marker without touching the sub-objects.
		if (character == null || character.gameObject.activeSelf != true)
		{
			UpdateVisibility(false);
			return;
		}

		var trait = character.GetVisibility();
		if (trait == null)
		{
			UpdateVisibility(false);
			return;
		}

		UIState state = ManagerBase<UIManager>.Instance.GetCurrentState();

		switch (state)
		{
			case UIState.FocusTargetAndMoveTo:
			case UIState.ChangeAvatar:
			case UIState.MyCostume:
			case UIState.BeautyShop:
			case UIState.PlaceOutdoorReady:
			case UIState.PlaceOutdoor:
			case UIState.PlaceOutdoorSelect:
			case UIState.Transition:
			case UIState.TransitionPre:
			case UIState.TransitionPost:
			case UIState.GUIView:
			case UIState.Dialog:
			case UIState.WaterTank:
				UpdateVisibility(false);
				return;
		}

		var visible = false;
		var birdFishing = false;
		var position = Vector2.zero;
		float angle = 0;

		// Off screen: aim 0.5 above the neck, take its UI screen point as pivot, get the safe rect
		// for a circle of circleRadius around it, and clamp the pivot into that rect.
		if (trait.isVisible == false)
		{
			var worldPos = character.GetNeckTransform().position + Vector3.up * 0.5f;

			var pivot = GUIUtil.TownWorldToUIScreenPoint(worldPos);
			var rect = new Rect(pivot.x - circleRadius, pivot.y - circleRadius, 2 * circleRadius, 2 * circleRadius);
			var safeRect = ManagerBase<WidgetManager>.Instance.GetSafeRect(rect);

			worldPos.x = Mathf.Clamp(worldPos.x, safeRect.xMin, safeRect.xMax);
			worldPos.y = Mathf.Clamp(worldPos.y, safeRect.yMin, safeRect.yMax);

			position.x = Mathf.Clamp(pivot.x, safeRect.xMin, safeRect.xMax);
			position.y = Mathf.Clamp(pivot.y, safeRect.yMin, safeRect.yMax);

			var point = GUIUtil.UIScreenPointToScreen(manualWidth, position.x, position.y);
			var zeroScreenPoint = GUIUtil.UIScreenPointToScreen(manualWidth, 0, 0);

			var camera = ManagerBase<WidgetManager>.Instance.GetCamera();
			var from = camera.ScreenToWorldPoint(point);
			var to = camera.ScreenToWorldPoint(zeroScreenPoint);
			var ratio = ManagerBase<WidgetManager>.Instance.GetUIRoot().transform.localScale.x;

			// Casts a circle of radius (circleRadius - 20) scaled by the UI root scale from the UI
			// origin toward the clamped point, up to 1600 scaled units, against HUD layers; on a
			// hit the marker moves to the hit point, pulled back by circleRadius opposite the
			// position's direction, and is clamped again.
			var occlusion = Physics2D.CircleCast(to, (circleRadius - 20f) * ratio, (from - to).normalized, 1600 * ratio, LayerDef.maskForHUD);
			if (occlusion.collider != null)
			{
				position = GUIUtil.UIWorldToUIScreenPoint(occlusion.point) + (-position.normalized * circleRadius);
				position.x = Mathf.Clamp(position.x, safeRect.xMin, safeRect.xMax);
				position.y = Mathf.Clamp(position.y, safeRect.yMin, safeRect.yMax);
			}

			// The result becomes the frame's Z rotation further down.
			angle = MathFunctions.GetTargetAngle2D(position, pivot, new Vector2(0, -1));
		}
		else
		{
			visible = true;
			birdFishing = CalculateFishingResult();
			// Height above the neck blends from 1 to 2 with camera pitch: input is |pitch - 15| /
			// 30 clamped to 0..1, then eased. With easeInQuad, pitch 30 gives input 0.5, rate
			// 0.25, height 1.25; pitch 15 gives 1.
			var rate = MathFunctions.TweenCurve(LeanTweenType.easeInQuad, 0f, 1f,
				Mathf.Clamp01(Mathf.Abs(GameManager.Scene.TownCamera.transform.eulerAngles.x - 15f) / 30f));

			var worldPos = character.GetNeckTransform().position + Vector3.up * Mathf.Lerp(1f, 2f, rate);

			// myNickname.enabled still holds last frame's value here; with neither name nor
			// fishing overlay the marker is lifted 60 UI units.
			if (birdFishing || myNickname.enabled)
			{
				position = GUIUtil.TownWorldToUIScreenPoint(worldPos);
			}
			else
			{
				position = GUIUtil.TownWorldToUIScreenPoint(worldPos) + new Vector2(0, 60);
			}
			
			angle = 0;
		}

		// Sub-objects are rearranged only when the UI state changes; gathering and float-throw
		// states show a working or fishing badge with the name hidden, and checkEveryFrame is
		// cleared so only default states get per-frame updates.
		if (lastUIState != state)
		{
			checkEveryFrame = false;

			switch (state)
			{
				case UIState.TreeHarvest:
				case UIState.TreeCut:
				case UIState.WildGather:
					pondFishingParent.SetActive(false);
					meOutScreen.SetActive(true);
					meOutScreen.transform.Find("Working").gameObject.SetActive(true);
					meOutScreen.transform.Find("Fishing").gameObject.SetActive(false);
					meIcon.SetActive(false);
					fameIcon.SetActive(false);
					myNickname.enabled = false;
					break;

				case UIState.FishingFloatThrow:
					pondFishingParent.SetActive(false);
					meOutScreen.SetActive(true);
					meOutScreen.transform.Find("Working").gameObject.SetActive(false);
					meOutScreen.transform.Find("Fishing").gameObject.SetActive(true);
					meOutScreen.transform.Find("Fishing/Grade").GetComponent<UILabel>().text = StringUtil.GetUIString("PondFishing_Grade", ManagerBase<DataManager>.Instance.GetMyAvatar().GetFishingGrade().ToString());
					fishingSlider.gameObject.SetActive(false);
					meIcon.SetActive(false);
					fameIcon.SetActive(false);
					myNickname.enabled = false;
					break;

				case UIState.FocusTargetAndMoveTo:
					pondFishingParent.SetActive(false);
					meOutScreen.SetActive(true);
					meOutScreen.transform.Find("Working").gameObject.SetActive(false);
					meOutScreen.transform.Find("Fishing").gameObject.SetActive(false);
					meIcon.SetActive(true);
					meIconMove.SetActive(true);
					meIconIdle.SetActive(false);
					fameIcon.SetActive(false);
					myNickname.enabled = false;
					break;

				// This branch leaves pondFishingParent and meOutScreen as they are; the per-frame
				// block below sets them.
				default:
					meOutScreen.transform.Find("Working").gameObject.SetActive(false);
					meOutScreen.transform.Find("Fishing").gameObject.SetActive(false);
					meIcon.SetActive(true);
					fameIcon.SetActive(true);

					myNickname.enabled = true;
					myNickname.text = MyNickname;
					checkEveryFrame = true;
					break;
			}
		}

		var isMeVisible = true;

		// Off screen shows the badge with a move or idle icon from the player's walk or run state;
		// on screen with fishing shows only the fishing overlay; otherwise the name and fame icon.
		if(checkEveryFrame)
		{
			if (visible == false)
			{
				pondFishingParent.gameObject.SetActive(false);
				meOutScreen.gameObject.SetActive(true);
				meParent.gameObject.SetActive(true);

				switch (PlayerHelper.GetPlayer().GetCurrentCharacterState())
				{
					case E_CHARACTER_STATE.WALK:
					case E_CHARACTER_STATE.RUN:
						meIconMove.SetActive(true);
						meIconIdle.SetActive(false);
						break;

					default:
						meIconMove.SetActive(false);
						meIconIdle.SetActive(true);
						break;
				}
				fameIcon.SetActive(false);
				myNickname.enabled = false;
			}
			else if (birdFishing == true)
			{
				meOutScreen.gameObject.SetActive(false);
				pondFishingParent.gameObject.SetActive(true);
				meParent.gameObject.SetActive(false);
			}
			else
			{
				pondFishingParent.gameObject.SetActive(false);
				meOutScreen.gameObject.SetActive(false);
				meParent.gameObject.SetActive(true);
				fameIcon.SetActive(true);
				myNickname.enabled = true;
			}
		}
		

		lastUIState = state;

		// Position and rotation are written only while visible is requested, and localPosition
		// only when it changed.
		if (UpdateVisibility(isMeVisible))
		{
			meFrame.localRotation = Quaternion.Euler(0f, 0f, angle);

			var current = new Vector3(position.x, position.y, 0);
			if (cachedTransform.localPosition != current)
			{
				cachedTransform.localPosition = current;
			}
		}

		// The crown changes only on a change; when shown it sits left of the printed name at x =
		// -width/2 - height/2 + 13 and the name moves to x = 18. A 100-wide name and 30-high crown
		// give x = -52.
		if (crown.gameObject.activeSelf != isCrownActive)
		{
			crown.gameObject.SetActive(isCrownActive);

			if(isCrownActive)
			{
				Vector2 nameSize = fishingName.printedSize;
				crown.transform.localPosition = new Vector3(-nameSize.x / 2 - crown.height / 2 + 13,
					crown.transform.localPosition.y, crown.transform.localPosition.z);
				fishingName.transform.localPosition = new Vector3(18,
					fishingName.transform.localPosition.y, fishingName.transform.localPosition.z);
			}
			else
			{
				fishingName.transform.localPosition = new Vector3(0,
					fishingName.transform.localPosition.y, fishingName.transform.localPosition.z);
			}
		}
	}

	/// <summary>
	/// Returns the requested visibility; repeating a request does nothing. A change cancels any
	/// running tween so grow and shrink never overlap: showing activates Child and scales 0 to 1
	/// over 0.5s, hiding scales to 0 over 0.3s and deactivates Child when done.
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
			child.gameObject.SetActive(true);
			child.localScale = Vector3.zero;
			tweenID = LeanTween.scale(child.gameObject, Vector3.one, 0.5f)
				.setEase(LeanTweenType.easeOutExpo)
				.setOnComplete(() => {
					tweenID = 0;
				})
				.id;
		}
		else
		{
			tweenID = LeanTween.scale(child.gameObject, Vector3.zero, 0.3f)
				.setEase(LeanTweenType.easeInExpo)
				.setOnComplete(() => {
					tweenID = 0;
					child.gameObject.SetActive(false);
				})
				.id;
		}
		return isVisible;
	}

	/// <summary>
	/// Ignored in tutorial or cinematic mode; otherwise points the camera at the attached
	/// transform's current position.
	/// </summary>
	public void OnClick()
	{
		if (ManagerBase<UIManager>.Instance.IsTutorialMode() ||
			ManagerBase<UIManager>.Instance.IsCinematicMode())
			return;

		CameraController camera = GameManager.Scene.CameraController;
		camera.SetLookAtTarget(attachTo.position);
	}

	/// <summary>
	/// Returns whether visitorID is in the current contest's player list. The scan and label
	/// updates run only when UpdatedAt differs from the last one seen; otherwise the cached
	/// isPondFishing is returned.
	/// </summary>
	public bool CalculateFishingResult()
	{
		TownData townData = ManagerBase<DataManager>.Instance.GetTown();

		// town data 없으면(town 에 사람이 한명도 없을 때) false
		if (townData == null) { return false; }

		// 현재 연못 낚시 중인가
		if (townData.IsPondFishingStarted())
		{
			// 정보가 갱신 됐으면 갱신해줘
			if (pondFishingUpdatedAt != townData.FishingContest.UpdatedAt)
			{
				pondFishingUpdatedAt = townData.FishingContest.UpdatedAt;

				isPondFishing = false;
				isCrownActive = false;
				// Find Player
				var playerList = ManagerBase<DataManager>.Instance.GetTown().FishingContest.PlayerList;
				fishingKg.gameObject.SetActive(false);
				for (int i = 0; i < playerList.Count; i++)
				{
					if (playerList[i].PlayerID == visitorID)
					{
						// Total weight is scaled by 0.001, so 2500 shows as 2.5, and the label
						// appears only when the result is positive.
						var getKg = playerList[i].GetTotalWeight() * 0.001f;
						
						fishingKg.gameObject.SetActive(getKg > 0f);
						if(getKg > 0f)
						{
							fishingKg.text = StringUtil.GetWeight(getKg);

							// The first three list positions get sprites CrownNo1S to CrownNo3S,
							// so the crown follows list order.
							if (i < 3)
							{
								isCrownActive = true;
								crown.spriteName = "CrownNo" + (i + 1) + "S";
							}
							// With a weight shown, the name aligns to the crown's height; without
							// one, to the Kg label's.
							fishingName.transform.localPosition = new Vector3(fishingName.transform.localPosition.x,
								crown.transform.localPosition.y,
								fishingName.transform.localPosition.z);
						}
						else
						{
							fishingName.transform.localPosition = new Vector3(fishingName.transform.localPosition.x,
								fishingKg.transform.localPosition.y,
								fishingName.transform.localPosition.z);
						}

						isPondFishing = true;
						break;
					}
				}
			}
		}
		else
		{
			// Outside a contest both flags clear at once.
			isPondFishing = false;
			isCrownActive = false;
		}

		return isPondFishing;
	}

	public void UpdateFameIcon(int fameRef)
	{
	}
}
