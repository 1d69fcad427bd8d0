/*
 * Fades a posy's "DRT/m" child out through its renderers' _Alpha value. It then deletes the posy's
 * data and destroys its controller, using the Identity's instance ID.
 */
using System.Collections;
using UnityEngine;



[RequireComponent(typeof(TraitTouchable))]
[RequireComponent(typeof(TraitTimeTrigger))]
[RequireComponent(typeof(TraitCoroutineQ))]
public class PosyObject : FieldObject
{
	IEnumerator Disappear()
	{
		// At speed 1.5, alphaTime reaches 1 after about 0.67 seconds of frame time.
		float speed = 1.5f;
		float alphaTime = 0;
		GameObject onObj = null;
		onObj = transform.Find("DRT/m").gameObject;

		while (alphaTime < 1)
		{
			alphaTime = Mathf.Clamp01(alphaTime + Time.deltaTime * speed);
			// The curve rises from 0 to 1, so alpha = 1 minus curve falls from 1 to 0, dropping
			// fastest at the start.
			SetPosyAlpha(onObj, 1f - MathFunctions.TweenCurve(LeanTweenType.easeOutQuad, 0f, 1f, alphaTime));
			
			yield return null;
		}

		InstanceID posyID = GetComponent<Identity>().instanceID;
		// The data is deleted before the controller, both under the same ID.
		ManagerBase<DataManager>.Instance.DelPosy((int)posyID.id);
		ManagerBase<PosyManager>.Instance.DestroyController(posyID);
	}

	void SetPosyAlpha( GameObject obj, float alpha )
	{
		Renderer[] rdrs = obj.GetComponentsInChildren<Renderer>();
		if (rdrs == null)
			return;

		for (int i = 0; i < rdrs.Length; ++i)
		{
			// Renderer.material gives each renderer its own material instance, so other objects
			// that share the material keep their alpha.
			rdrs[i].material.SetFloat("_Alpha", Mathf.Clamp01(alpha));
		}
	}

	public override Vector3 GetTargetLookAtPosition()
	{
		return transform.position + Vector3.up * 2f;
	}
}
