/*
 * Flies a ticket reward effect to a HUD submenu target, marks that target with submenu FX during
 * the flight, then removes itself. SetItemTexture supplies the icon and the ticket type, and the
 * type picks the target: Dweller goes to the dweller target when it is active and otherwise to
 * storage, RandomBox goes to the random box target, and every other type goes to storage. Play
 * shows "+value", waits out an optional delay, grows the icon, then moves along a Bezier path
 * whose end point is looked up every frame. DoFinalize plays a sound, releases fxID, calls the
 * handler and detaches the submenu FX before destroying the object.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class MagnetTicket : MonoBehaviour
{
	#region Serializable Members

	public LeanTweenType accelCurveType;
	public float speed;
	public float rotationSpeed;
	public Vector3 controlPointOffset1;

	public int value;
	public long fxID;

	public AnimationCurve scaleCurve;
	public float scaleSpeed;

	public float startDelayInSec;

	/// <summary>
	/// 설정한 만큼 먼저 종료됨
	/// </summary>
	public float finalizeTimeOffset;

	#endregion

	private Vector3 startPosition;
	private Vector3 cp1;
	private Transform iconTransform;
	private Core.Action finalizeHandler;
	/// <summary>
	/// Set only by SetItemTexture; it chooses the flight target and which submenu gets FX attached
	/// and detached.
	/// </summary>
	private TicketType ticketType;

	void Start()
	{
		iconTransform = transform.Find("Icon");
		transform.Find("Label").gameObject.SetActive(value > 1);
		transform.Find("Sprite").gameObject.SetActive(false);

		StartCoroutine(Play());
	}

	void OnDestroy()
	{
		if (fxID != 0)
		{
			ManagerBase<AssetChangesetManager>.Instance.UnassignFX(fxID);
			fxID = 0;
		}
	}

	public void SetItemTexture(Texture texture, TicketType type)
	{
		transform.Find("Icon").GetComponent<UITexture>().mainTexture = texture;
		transform.Find("Sprite").gameObject.SetActive(true);
		ticketType = type;
	}

	IEnumerator Play()
	{
		var label = transform.Find("Label");
		label.GetComponent<UILabel>().text = "+" + value.ToNumberString();

		if (startDelayInSec > 0)
		{
			transform.Find("Icon").gameObject.SetActive(false);
			transform.Find("Label").gameObject.SetActive(false);

			yield return new WaitForSeconds(startDelayInSec);
		}

		MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");

		if (hud != null)
		{
			startPosition = transform.position;

			// FX is attached to the same target the flight will head to; RandomBox gets none, and
			// DoFinalize makes the same choice when it detaches.
			if (ticketType == TicketType.Dweller)
			{
				var hudSubmenu = hud.GetSubMenu();
				var dwellerSubmenu = hudSubmenu.GetDwellerTarget();
				var storageSubmenu = hudSubmenu.GetStorageTarget();

				hudSubmenu.AttachSubMenuFX( dwellerSubmenu.gameObject.activeSelf ? dwellerSubmenu : storageSubmenu );
			}
			else if (ticketType == TicketType.RandomBox)
			{
				// 아무것도 안함
			}
			else
			{
				var hudSubmenu = hud.GetSubMenu();
				var storageSubmenu = hudSubmenu.GetStorageTarget();

				hudSubmenu.AttachSubMenuFX(storageSubmenu);
			}

			cp1 = startPosition + controlPointOffset1;
		}
		else
		{
			yield return StartCoroutine( DoFinalize(0) );

			yield break;
		}

		iconTransform.gameObject.SetActive(true);

		UISpriteAnimation spriteAnim = null;

			spriteAnim = transform.Find("Sprite").GetComponent<UISpriteAnimation>();

		spriteAnim.gameObject.SetActive(true);
		spriteAnim.Play();

		label.gameObject.SetActive(true);

		var t = 0.0f;

		while (true)
		{
			// t rises by deltaTime times scaleSpeed each frame, so a scaleSpeed of 2 takes about
			// half a second to reach 1. The break follows the yield so the full-scale frame is
			// shown.
			t = Mathf.Clamp01(t + Time.deltaTime * scaleSpeed);

			float scale = scaleCurve.Evaluate(t);
			iconTransform.localScale = new Vector3(scale, scale, scale);

			yield return null;

			if (t == 1.0f) break;
		}

		t = 0.0f;

		while (true)
		{
			t = Mathf.Clamp01(t + Time.deltaTime * speed);

			var posTweenedTime = MathFunctions.TweenCurve(accelCurveType, 0.0f, 1.0f, t);
			var scaleTweenedTime = MathFunctions.TweenCurve(LeanTweenType.easeInCubic, 0.0f, 1.0f, t);

			// The HUD and its target are fetched every frame, so the flight follows a target that
			// moves or that switches between dweller and storage. If the HUD is gone, the flight
			// stops and finalizes early.
			hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
			if (hud == null)
				break;
			Vector3 targetPos = Vector3.zero;

			if (ticketType == TicketType.Dweller)
			{
				var hudSubmenu = hud.GetSubMenu();
				var dwellerSubmenu = hudSubmenu.GetDwellerTarget();
				if (dwellerSubmenu.gameObject.activeSelf)
				{
					targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, dwellerSubmenu.position, posTweenedTime);
				}
				else
				{
					targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, hudSubmenu.GetStorageTarget().position, posTweenedTime);
				}
			}
			else if (ticketType == TicketType.RandomBox)
			{
				var hudSubmenu = hud.GetSubMenu();
				var randomBoxSubmenu = hudSubmenu.GetRandomBoxTarget();

				targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, randomBoxSubmenu.position, posTweenedTime);
			}
			else
			{
				var hudSubmenu = hud.GetSubMenu();
				var storageSubmenu = hudSubmenu.GetStorageTarget();

				targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, storageSubmenu.position, posTweenedTime);
			}
			
			transform.position = targetPos;

			// Rotation always eases in cubically, independent of the position curve; the angle is
			// the eased t times rotationSpeed, in degrees about Z.
			iconTransform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, scaleTweenedTime * rotationSpeed));

			// An offset of 0.25 ends the flight once t reaches 0.75 and makes DoFinalize wait 0.25
			// seconds before destroying the object.
			if (t >= (1.0f - Mathf.Abs(finalizeTimeOffset))) break;
			   
			yield return null;
		}

		yield return StartCoroutine( DoFinalize( Mathf.Abs(finalizeTimeOffset) ) );
	}

	public void SetFinalizeHandler(Core.Action handler)
	{
		finalizeHandler = handler;
	}

	IEnumerator DoFinalize(float destroyDelay)
	{
		ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Asset-Arrive", 0.2f);

		if (fxID != 0)
		{
			ManagerBase<AssetChangesetManager>.Instance.UnassignFX(fxID);
			fxID = 0;
		}

		if (finalizeHandler != null)
		{
			finalizeHandler();
		}

		// The HUD is looked up again because it may have gone during the flight; with no HUD there
		// is nothing to detach.
		MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");

		if (hud != null)
		{
			if (ticketType == TicketType.Dweller)
			{
				var hudSubmenu = hud.GetSubMenu();
				var dwellerSubmenu = hudSubmenu.GetDwellerTarget();
				var storageSubmenu = hudSubmenu.GetStorageTarget();

				hudSubmenu.DetachSubMenuFX(dwellerSubmenu.gameObject.activeSelf ? dwellerSubmenu : storageSubmenu);
			}
			else if (ticketType == TicketType.RandomBox)
			{
				// 아무것도 안함
			}
			else
			{
				var hudSubmenu = hud.GetSubMenu();
				var storageSubmenu = hudSubmenu.GetStorageTarget();

				hudSubmenu.DetachSubMenuFX(storageSubmenu);
			}
		}

		yield return new WaitForSeconds(destroyDelay);

		Destroy(gameObject);
	}
}
