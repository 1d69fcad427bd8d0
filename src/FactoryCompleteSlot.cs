/*
 * Displays one finished factory product as a sprite and plays a pickup effect. The icon drops into
 * place by tween, and an FX sprite animation starts once the tween time has passed and hides
 * itself when it ends. tweenID keeps the latest tween so OnDestroy can cancel it.
 */
using QuavaRix;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class FactoryCompleteSlot : MonoBehaviour 
{
	public UISprite itemSprite;
	public FactoryProduct product;
	public int count;

	private int tweenID;

	const float positionTime = 0.3f;
	const float positionVal = 20f;

	public void OnDestroy()
	{
		if (tweenID != 0)
			LeanTween.cancel(tweenID);
	}

	public void UpdateView(FactoryProduct product)
	{
		this.product = product;

		var itemRef = BlueprintStorage.Instance.Tables.Stuff[product.ItemRef];

		itemSprite.spriteName = itemRef.Name;
		// count comes from the recipe table entry keyed by the same item reference as the sprite.
		count = BlueprintStorage.Instance.Tables.FactoryRecipe[product.ItemRef].Quantity;
	}

	// 아이템 획득 이펙트
	public void PlayAddFx()
	{
		if (transform == null || !transform.gameObject.activeSelf)
			return;

		Transform fxTran = transform.FindChild("FX");
		fxTran.gameObject.SetActive(true);

		PlayPositionEffect();

		// The coroutine starts only when the object is active in the hierarchy, since Unity cannot
		// run coroutines on inactive objects.
		if (gameObject.activeInHierarchy)
			StartCoroutine(PlaySpriteAnimation(fxTran.GetComponent<UISpriteAnimation>()));
	}

	void PlayPositionEffect()
	{
		if (transform == null || !transform.gameObject.activeSelf)
			return;

		Vector3 endPos = transform.FindChild("Icon").localPosition;

		// The icon is raised by positionVal (20) and then tweened back to its original position
		// over positionTime (0.3 s).
		transform.FindChild("Icon").localPosition += new Vector3(0, positionVal, 0);
		tweenID = LeanTween.moveLocal(transform.FindChild("Icon").gameObject, endPos, positionTime).setEase(LeanTweenType.easeInOutQuad).id;
	}

	System.Collections.IEnumerator PlaySpriteAnimation(UISpriteAnimation anim)
	{
		yield return new WaitForSeconds(positionTime);

		anim.Play();

		while (anim.isPlaying)
			yield return null;

		anim.gameObject.SetActive(false);
	}
}
