/*
 * Flies an icon with its sprite animation from its spawn point to a target along a curve, spinning
 * it on the way, then plays an arrival sound, notifies a listener and destroys itself. With
 * targetObj set, its position is captured once. Without it, the HUD heart target is followed each
 * frame, and a missing HUD ends the effect at once. No Label child is touched here.
 */
using UnityEngine;
using System.Collections;

public class MagnetRaftLine : MonoBehaviour
{
	Vector3 startPosition	= Vector3.zero;
	Transform targetTransform = null;
	Vector3 targetPosition = Vector3.zero;
	Vector3 cp1				= Vector3.zero;
	
	public Transform targetObj = null;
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
		if ( startDelayInSec > 0f ) {
			transform.Find("Icon").gameObject.SetActive(false);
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
			
			// Chooses the live target transform when one was taken from the HUD, otherwise the
			// position fixed before the flight.
			Vector3 targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, (targetTransform != null) ? targetTransform.position : targetPosition, posTweenedTime);
			transform.position = targetPos;
			// The spin angle is the easeInCubic-shaped value for t times rotationSpeed, in degrees
			// about z; with rotationSpeed 360, an eased value of 1 means one full turn.
			iconTransform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, scaleTweenedTime * rotationSpeed));
			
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
		// Must be set before the flight ends to be called, since DoFinalize reads it once.
		finalizeHandler = handler;
	}
	
	/// <summary>
	/// Sound, FX release and the handler run immediately; only the destroy waits destroyDelay,
	/// which Play passes as |finalizeTimeOffset| or 0.
	/// </summary>
	private IEnumerator DoFinalize(float destroyDelay)
	{
		SoundManager.Instance.PlayUI(-1, "2D-Asset-Arrive", 0.2f);
		
		if ( fxID != 0 ) {
			AssetChangesetManager.Instance.UnassignFX(fxID);
			fxID = 0;
		}
		
		if ( finalizeHandler != null )
			finalizeHandler();
		
		yield return new WaitForSeconds(destroyDelay);
		GameObject.Destroy(gameObject);
	}
}
