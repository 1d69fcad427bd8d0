/*
 * Flies a reward effect from where it spawns to the avatar picture on the main HUD, then removes
 * itself. Start caches the Icon child and launches Play. Play hides the children during an
 * optional delay, grows the icon along scaleCurve, then moves the whole object along a Bezier path
 * from its start position through an offset control point while spinning the icon. DoFinalize
 * plays the arrival sound, releases fxID, calls the handler and destroys the object. OnDestroy
 * releases fxID only if DoFinalize has not already set it to zero.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MagnetSkillExp : MonoBehaviour
{
	#region Serializable Members

	public LeanTweenType accelCurveType;
	public float speed;
	public float rotationSpeed;
	public Vector3 controlPointOffset1;

	public string value;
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
	private Vector3 targetPositon;
	private Vector3 cp1;
	private Transform iconTransform;
	private Core.Action finalizeHandler;

	void Start()
	{
		iconTransform = transform.Find("Icon");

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

	public void SetItemTexture(Texture texture)
	{
		transform.Find("Icon").GetComponent<UITexture>().mainTexture = texture;
	}

	IEnumerator Play()
	{
		if (startDelayInSec > 0)
		{
			transform.Find("Icon").gameObject.SetActive(false);
			transform.Find("Label").gameObject.SetActive(false);
			transform.Find("Sprite").gameObject.SetActive(false);
			
			yield return new WaitForSeconds(startDelayInSec);
		}

		// Without the HUD there is no target, so the effect finalizes at once with no destroy
		// delay; the sound and the handler still run.
		MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");

		if (hud != null)
		{
			// The target is read once here, so the path ends where the avatar picture was at this
			// moment.
			targetPositon = hud.profile.Find("AvatarPic").position;

			startPosition = transform.position;
			cp1 = startPosition + controlPointOffset1;
		}
		else
		{
			yield return StartCoroutine( DoFinalize(0) );

			yield break;
		}
		
		iconTransform.gameObject.SetActive(true);

		var label = transform.Find("Label");
		label.gameObject.SetActive(true);

		UISpriteAnimation spriteAnim = transform.Find("Sprite").GetComponent<UISpriteAnimation>();
		spriteAnim.gameObject.SetActive(true);
		spriteAnim.Play();

		var t = 0.0f;

		while (true)
		{
			t = Mathf.Clamp01(t + Time.deltaTime * scaleSpeed);

			float scale = scaleCurve.Evaluate(t);
			iconTransform.localScale = new Vector3(scale, scale, scale);

			yield return null;

			// The check comes after the yield so the full-scale frame is shown before the flight
			// starts; scaleSpeed must be positive for t ever to reach 1.
			if (t == 1.0f) break;
		}

		t = 0.0f;

		while (true)
		{
			t = Mathf.Clamp01(t + Time.deltaTime * speed);

			var posTweenedTime = MathFunctions.TweenCurve(accelCurveType, 0.0f, 1.0f, t);
			var scaleTweenedTime = MathFunctions.TweenCurve(LeanTweenType.easeInCubic, 0.0f, 1.0f, t);

			Vector3 targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, targetPositon, posTweenedTime);
			transform.position = targetPos;

			iconTransform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, scaleTweenedTime * rotationSpeed));

			// Example: a finalizeTimeOffset of 0.2 (or -0.2) stops the flight once t reaches 0.8.
			// DoFinalize then waits 0.2 seconds before destroying the object, which stays where it
			// stopped.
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

		yield return new WaitForSeconds( destroyDelay );

		Destroy( gameObject );
	}
}
