/*
 * Fades the letter's DRT/Read child to transparent, then deletes the letter record from
 * DataManager and asks LetterManager to destroy the controller that owns it. The fade runs as a
 * coroutine handed to the required TraitCoroutineQ component's queue rather than being started
 * directly.
 */
using UnityEngine;

using System.Collections;

[RequireComponent(typeof(TraitTouchable))]
[RequireComponent(typeof(TraitCoroutineQ))]
public class LetterAdvertObject : FieldObject
{
    public void DisappearAndDestroy()
    {
        this.GetComponent<TraitCoroutineQ>().Enqueue(Disappear());
    }
    IEnumerator Disappear()
    {
        float speed = 1.5f;
        float alphaTime = 0;
        GameObject onObj = transform.Find("DRT/Read").gameObject;
        while(alphaTime < 1.0f)
        {
            // At speed 1.5, alphaTime reaches 1 after about 0.67 s. Clamp01 lands the last step
            // exactly on 1, so the final opacity is 1 minus easeOutQuad at 1, which is 0, and the
            // loop ends.
            alphaTime = Mathf.Clamp01(alphaTime + Time.deltaTime * speed);
            SetLetterAlpha(onObj, 1.0f - MathFunctions.TweenCurve(LeanTweenType.easeOutQuad, 0, 1, alphaTime));
            yield return null;
        }

		// Removal happens only after the fade ends. The Identity that the controller's OnLoad
		// filled in supplies the ID for both the data deletion and the controller teardown.
		InstanceID letterID = GetComponent<Identity>().instanceID;
        ManagerBase<DataManager>.Instance.DelLetter((int)letterID.id);
        ManagerBase<LetterManager>.Instance.DestroyController(letterID);
    }
    void SetLetterAlpha(GameObject obj, float alpha)
    {
        Renderer[] rendList = obj.GetComponentsInChildren<Renderer>();
        if(rendList == null)
        {
            return;
        }

        for (int i = 0; i < rendList.Length; i++)
        {
            // Reading .material gives each renderer its own material instance, so the _Alpha
            // change does not touch other objects that share the asset.
            rendList[i].material.SetFloat("_Alpha", Mathf.Clamp01(alpha));
        }
    }

    public override Vector3 GetTargetLookAtPosition()
    {
        // The look-at target sits 2 units above the object's pivot.
        return transform.position + Vector3.up * 2f;
    }
}
