/*
 * Flies a reward item icon from its spawn point to the HUD storage button, with an optional
 * sparkle pause for rare items, then plays an arrival sound, notifies a listener and destroys
 * itself. SetItemTexture records the item type and rarity that Play reads later, so it has to be
 * called before Start, or before the start delay ends. Play opens or reuses the storage info
 * widget and attaches an FX to the storage target, which DoFinalize detaches. It then grows the
 * icon, sparkles if rare, and moves it. fxID is released once, by DoFinalize or OnDestroy.
 */
using UnityEngine;
using System.Collections;
using QuavaRix.Blueprint;

public class MagnetItem : MonoBehaviour
{
	Vector3 startPosition = Vector3.zero;
	Vector3 cp1	= Vector3.zero;
	
	public LeanTweenType accelCurveType = LeanTweenType.linear;
	public float speed	= 1f;
	public float rotationSpeed = 1f;
	public Vector3 controlPointOffset1 = Vector3.zero;
	public int value = 0;
	public long fxID = 0;
	public AnimationCurve scaleCurve = null;
	public float scaleSpeed = 1f;
	public float startDelayInSec = 0f;
	public float finalizeTimeOffset = 0f;
	
	Transform iconTransform = null;
	Core.Action finalizeHandler = null;
	
	StuffType stuffType = StuffType.Undefined;
	StuffRare stuffRare = StuffRare.Undefined;
	
	/// <summary>
	/// Set by OnClickReward to cut the rare-item sparkle pause short.
	/// </summary>
	bool stopEffect = false;

	//
	// MonoBehaviour Functions
	//
	void Start()
	{
		iconTransform = transform.Find("Icon");
		// The count label is shown here only for amounts above one; Play activates it again once
		// the start delay is over.
		transform.Find("Label").gameObject.SetActive(value > 1);
		transform.Find("Sprite").gameObject.SetActive(false);
		transform.Find("SpriteRare").gameObject.SetActive(false);
		
		StartCoroutine(Play());
	}
	
	void OnDestroy()
	{
		if ( fxID != 0 ) {
			AssetChangesetManager.Instance.UnassignFX(fxID);
			fxID = 0;
		}
	}
	
	public void SetItemTexture(Texture texture, StuffType stuffType, StuffRare stuffRare)
	{
		transform.Find("Icon").GetComponent<UITexture>().mainTexture = texture;

		this.stuffRare = stuffRare;
		this.stuffType = stuffType;
		
		// Any rarity other than Undefined swaps the plain sprite for the rare one; Play later
		// plays whichever sprite the same test picks.
		if ( stuffRare != StuffRare.Undefined ) {
			transform.Find("Sprite").gameObject.SetActive(false);
			transform.Find("SpriteRare").gameObject.SetActive(true);
		}
		else {
			transform.Find("Sprite").gameObject.SetActive(true);
			transform.Find("SpriteRare").gameObject.SetActive(false);
		}
	}
	
	//
	// Animation Functions
	//
	IEnumerator Play()
	{
		if ( startDelayInSec > 0f ) {
			transform.Find("Icon").gameObject.SetActive(false);
			transform.Find("Label").gameObject.SetActive(false);
			
			yield return new WaitForSeconds(startDelayInSec);
		}

		transform.Find("Label").GetComponent<UILabel>().text = "+" + value.ToNumberString();
		
		// Items with a type get an FX in the storage info widget, which is shown first if it is
		// not already active; the Silo type is passed as true and every other type as false.
		if ( stuffType != StuffType.Undefined ) {
			StorageInfoWidget storageWidget = null;
			if ( WidgetManager.Instance.IsWidgetActive("Storage Info Widget") ) {
				storageWidget = WidgetManager.Instance.GetWidget<StorageInfoWidget>("Storage Info Widget");
			}
			else {
				storageWidget = WidgetManager.Instance.ShowWidget("Storage Info Widget") as StorageInfoWidget;
			}
			
			storageWidget.AddFX(stuffType == StuffType.Silo, fxID);
		}
		
		MainHUDWidget hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
		if ( hud != null ) {
			startPosition = transform.position;
			hud.GetSubMenu().AttachSubMenuFX(hud.GetSubMenu().GetStorageTarget());
			
			if ( stuffType != StuffType.Undefined ) {
				StorageInfoWidget widget = WidgetManager.Instance.GetWidget<StorageInfoWidget>("Storage Info Widget");
				if ( widget != null ) {
					var parent = hud.GetSubMenu().GetStorageTarget();
					// Lines the widget up horizontally with the storage target by adding the
					// target's local x to its parent's local x. With the parent at x 300 and the
					// target at x 40, the widget moves to x 340 and keeps its own y and z.
					widget.transform.localPosition = new Vector3(parent.parent.localPosition.x + parent.localPosition.x, widget.transform.localPosition.y, widget.transform.localPosition.z);
				}
			}

			cp1 = startPosition + controlPointOffset1;
		}
		else {
			yield return StartCoroutine(DoFinalize(0f));
			yield break;
		}
		
		transform.Find("Icon").gameObject.SetActive(true);
		transform.Find("Label").gameObject.SetActive(true);

		UISpriteAnimation spriteAnim = null;
		if ( stuffRare != StuffRare.Undefined ) {
			spriteAnim = transform.Find("SpriteRare").GetComponent<UISpriteAnimation>();
		}
		else {
			spriteAnim = transform.Find("Sprite").GetComponent<UISpriteAnimation>();
		}
		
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

		// 고급이면 경과를 볼 수 있도록 반짝거림.
		if ( stuffRare != StuffRare.Undefined ) {
			TweenScale tween = GetComponent<TweenScale>();
			tween.enabled = true;

			transform.Find("SpriteRare/Particle").gameObject.SetActive(true);
			transform.Find("SpriteRare/Particle").GetComponent<UISpriteAnimation>().Play();

			float deltaTime = 0f;
			// Waits until OnClickReward is called or about 3.2 seconds of frame time have passed,
			// keeping the scale tween and particle running meanwhile.
			while ( !stopEffect && (deltaTime < 3.2f) ) {
				yield return null;
				deltaTime += Time.deltaTime;
			}

			tween.enabled = false;
			transform.Find("SpriteRare/Particle").gameObject.SetActive(false);
		}
		
		// 이동.
		t = 0f;
		while ( true ) {
			t = Mathf.Clamp01(t + (Time.deltaTime * speed));
			float posTweenedTime = MathFunctions.TweenCurve(accelCurveType, 0f, 1f, t);
			float scaleTweenedTime = MathFunctions.TweenCurve(LeanTweenType.easeInCubic, 0f, 1f, t);
			
			// The HUD is looked up every frame, so the curve follows the storage target if it
			// moves; if the HUD is gone, the flight ends early and finalizes.
			hud = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
			if ( hud == null )
				break;
			Vector3 targetPos = MathFunctions.GetPointOnBezierCurve(startPosition, cp1, hud.GetSubMenu().GetStorageTarget().position, posTweenedTime);
			transform.position = targetPos;
			iconTransform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, scaleTweenedTime * rotationSpeed));
			
			// Stops when t reaches 1 minus |finalizeTimeOffset|. With an offset of 0.3 that is t
			// 0.7, and DoFinalize then waits 0.3 seconds before destroying.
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
			// Undoes the AttachSubMenuFX made in Play, before the destroy delay starts.
			hud.GetSubMenu().DetachSubMenuFX(hud.GetSubMenu().GetStorageTarget());
		}
		
		yield return new WaitForSeconds(destroyDelay);
		GameObject.Destroy(gameObject);
	}

	// 클릭시 이펙트 중단.
	public void OnClickReward()
	{
		stopEffect = true;
	}
}
