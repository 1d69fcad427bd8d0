/*
 * Flies a mailbox icon from its spawn point to the HUD mailbox button along a curve, then plays an
 * arrival sound, notifies a listener and destroys itself. Play clears the label and may wait with
 * the icon hidden. It then attaches an FX to the mailbox target, grows the icon by scaleCurve and
 * moves it without spinning; DoFinalize detaches that FX again. fxID is released once, either by
 * DoFinalize or by OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class MagnetMailBox : MonoBehaviour
{
	Vector3 startPosition	= Vector3.zero;
	Vector3 cp1				= Vector3.zero;
	
	public LeanTweenType accelCurveType = LeanTweenType.linear;
	public float speed			= 1f;
	public float rotationSpeed	= 1f;
	public Vector3 controlPointOffset1 = Vector3.zero;

	public long fxID = 0;
	public AnimationCurve scaleCurve = null;
	public float scaleSpeed = 1f;
	public float startDelayInSec = 0f;
	public float finalizeTimeOffset = 0f;

	Transform iconTransform = null;
	Core.Action finalizeHandler = null;
	
	//
	// MonoBehaviour Functions
	//
	void Start()
	{
		iconTransform = transform.Find("Icon");
		transform.Find("Label").gameObject.SetActive(true);
		
		StartCoroutine(Play());
	}
	
	void OnDestroy()
	{
		if ( fxID != 0 ) {
			AssetChangesetManager.Instance.UnassignFX(fxID);
			fxID = 0;
		}
	}

	//
	// Animation Functions
	//
	IEnumerator Play()
	{
		transform.Find("Label").GetComponent<UILabel>().text = string.Empty;

		if ( startDelayInSec > 0f ) {
			transform.Find("Icon").gameObject.SetActive(false);
			
			yield return new WaitForSeconds(startDelayInSec);
		}
		
		MainHUDWidget hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
		if ( hud != null ) {
			startPosition = transform.position;
			hud.GetSubMenu().AttachSubMenuFX(hud.GetSubMenu().GetMailBoxTarget());

			cp1 = startPosition + controlPointOffset1;
		}
		else {
			// No HUD means no target, so the effect finalizes at once with no destroy delay.
			yield return StartCoroutine(DoFinalize(0f));
			yield break;
		}
		
		iconTransform.gameObject.SetActive(true);

		UISpriteAnimation spriteAnim = null;
		spriteAnim = transform.Find("Sprite").GetComponent<UISpriteAnimation>();
		
		spriteAnim.gameObject.SetActive(true);
		spriteAnim.Play();
		
		// 등장.
		float t = 0f;
		while ( true ) {
			t = Mathf.Clamp01(t + Time.deltaTime * scaleSpeed);
			
			float scale = scaleCurve.Evaluate(t);
			iconTransform.localScale = new Vector3(scale, scale, scale);
			
			yield return null;
			// The check sits after the yield, so the full-scale frame is shown before moving
			// starts; with scaleSpeed 2 at 60 fps the growth takes about 30 frames.
			if ( t == 1f ) break;
		}
		
		// 이동.
		t = 0f;
		while ( true ) {
			t = Mathf.Clamp01(t + (Time.deltaTime * speed));
			float posTweenedTime = MathFunctions.TweenCurve(accelCurveType, 0f, 1f, t);
			
			// Re-read each frame so the curve ends at the mailbox target's current position; a
			// missing HUD ends the flight early.
			hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
			if ( hud == null )
				break;
			Vector3 targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, hud.GetSubMenu().GetMailBoxTarget().position, posTweenedTime);
			transform.position = targetPos;

			// With finalizeTimeOffset 0.25 the flight stops at t 0.75, and the object is destroyed
			// 0.25 seconds after finalizing.
			if (t >= 1f - (Mathf.Abs(finalizeTimeOffset)))
				break;

			yield return null;
		}
		
		yield return StartCoroutine(DoFinalize(Mathf.Abs(finalizeTimeOffset)));
	}
	
	//
	// Public Functions
	//
	public void SetFinalizeHandler(Core.Action handler)
	{
		finalizeHandler = handler;
	}
	
	private IEnumerator DoFinalize(float destroyDelay)
	{
		SoundManager.Instance.PlayUI(-1, "2D-Asset-Arrive", 0.2f);
		
		if ( fxID != 0 ) {
			AssetChangesetManager.Instance.UnassignFX(fxID);
			fxID = 0;
		}
		
		if ( finalizeHandler != null )
			finalizeHandler();
		
		// 상자 연출 끝.
		MainHUDWidget hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
		if ( hud != null ) {
			hud.GetSubMenu().DetachSubMenuFX(hud.GetSubMenu().GetMailBoxTarget());
		}
		
		yield return new WaitForSeconds(destroyDelay);
		GameObject.Destroy(gameObject);
	}
}
