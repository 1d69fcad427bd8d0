/*
 * Flies a heart icon from where it spawns to a target along a curve, then plays an arrival sound,
 * notifies a listener and destroys itself. Start finds the Icon child and runs Play. Play may
 * first wait with its children hidden. It then picks a target: targetObj's position captured once,
 * or else the HUD heart target followed every frame. Next it grows the icon by scaleCurve, then
 * moves and spins it. DoFinalize and OnDestroy both release fxID, and zeroing it keeps that
 * release to one call.
 */
using UnityEngine;
using System;
using System.Collections;

public class MagnetHeart : MonoBehaviour
{
	Vector3 startPosition	= Vector3.zero;
	/// <summary>
	/// When set, the move loop reads this transform's position every frame; otherwise
	/// targetPosition, fixed before the flight, is used.
	/// </summary>
	Transform targetTransform = null;
	Vector3 targetPosition = Vector3.zero;
	Vector3 cp1				= Vector3.zero;
	
	public Transform targetObj = null;
	public LeanTweenType accelCurveType = LeanTweenType.linear;
	public float speed			= 1f;
	public float rotationSpeed	= 1f;
	public Vector3 controlPointOffset1 = Vector3.zero;
	public string value = string.Empty;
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
		StartCoroutine(Play());
	}
	
	/// <summary>
	/// Releases the FX slot if the object is destroyed before DoFinalize ran; DoFinalize zeroes
	/// fxID, so after a normal finish this does nothing.
	/// </summary>
	void OnDestroy()
	{
		if ( fxID != 0 ) {
			AssetChangesetManager.Instance.UnassignFX(fxID);
			fxID = 0;
		}
	}
	
	public void SetItemTexture(Texture texture)
	{
		transform.Find("Icon").GetComponent<UITexture>().mainTexture = texture;
	}
	
	//
	// Animation Functions
	//
	IEnumerator Play()
	{
		if ( startDelayInSec > 0f ) {
			transform.Find("Icon").gameObject.SetActive(false);
			transform.Find("Label").gameObject.SetActive(false);
			transform.Find("Sprite").gameObject.SetActive(false);
			
			yield return new WaitForSeconds(startDelayInSec);
		}
		
		if ( targetObj == null ) {
			MainHUDWidget hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
			if ( hud != null ) {
				startPosition = transform.position;
				targetTransform = hud.GetMoney().GetHeartTarget();
				cp1 = startPosition + controlPointOffset1;
			}
			else {
				// Without a HUD there is nowhere to fly, so the effect finalizes and is destroyed
				// with no delay.
				yield return StartCoroutine(DoFinalize(0f));
				yield break;
			}
		}
		else {
			startPosition = transform.position;
			targetPosition = targetObj.position;
			cp1 = startPosition + controlPointOffset1;
		}
		
		iconTransform.gameObject.SetActive(true);
		transform.Find("Label").gameObject.SetActive(true);
		
		UISpriteAnimation spriteAnim = transform.Find("Sprite").GetComponent<UISpriteAnimation>();
		spriteAnim.gameObject.SetActive(true);
		spriteAnim.Play();
		
		// 등장.
		float t = 0f;
		while ( true ) {
			t = Mathf.Clamp01(t + Time.deltaTime * scaleSpeed);
			
			float scale = scaleCurve.Evaluate(t);
			iconTransform.localScale = new Vector3(scale, scale, scale);
			
			yield return null;
			if ( t == 1f ) break;
		}
		
		// 이동.
		t = 0f;
		while ( true ) {
			t = Mathf.Clamp01(t + (Time.deltaTime * speed));
			float posTweenedTime = MathFunctions.TweenCurve(accelCurveType, 0f, 1f, t);
			float scaleTweenedTime = MathFunctions.TweenCurve(LeanTweenType.easeInCubic, 0f, 1f, t);
			
			Vector3 targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, (targetTransform != null) ? targetTransform.position : targetPosition, posTweenedTime);
			transform.position = targetPos;
			iconTransform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, scaleTweenedTime * rotationSpeed));
			
			// With finalizeTimeOffset 0.2 the flight stops once t reaches 0.8, about 0.8/speed
			// seconds in, and DoFinalize then waits 0.2 seconds before destroying.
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
		
		// The handler runs before the destroy delay, so listeners hear of the arrival while the
		// object still exists.
		if ( finalizeHandler != null )
			finalizeHandler();
		
		yield return new WaitForSeconds(destroyDelay);
		GameObject.Destroy(gameObject);
	}
}
