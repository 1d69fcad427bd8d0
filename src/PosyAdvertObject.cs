/*
 * Fades the "DRT/Read" child of a posy advert through the TraitCoroutineQ queue, then deletes its
 * posy data and destroys its controller. The renderers' "_Alpha" material float carries the fade,
 * and the object's Identity gives the ID.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(TraitTouchable))]
[RequireComponent(typeof(TraitCoroutineQ))]
public class PosyAdvertObject : FieldObject
{
    public void DisappearAndDestroy()
    {
        GetComponent<TraitCoroutineQ>().Enqueue(Disappear());
    }

    private IEnumerator Disappear()
    {
        float speed = 1.5f;
        float alphaTime = 0;

        GameObject onObj = transform.Find("DRT/Read").gameObject;
                
        // At speed 1.5 the fade takes about 0.67 seconds of frames.
        while (alphaTime < 1f)
        {
            alphaTime = Mathf.Clamp01(alphaTime + Time.deltaTime * speed);
            SetPosyAlpha(onObj, 1 - MathFunctions.TweenCurve(LeanTweenType.easeOutQuad, 0f, 1f, alphaTime));
            yield return null;
        }

        // The Identity here holds the ID that the controller stamped in OnLoad.
        InstanceID posyID = gameObject.GetComponent<Identity>().instanceID;

        ManagerBase<DataManager>.Instance.DelPosy((int)posyID.id);
        ManagerBase<PosyManager>.Instance.DestroyController(posyID);
    }

    private void SetPosyAlpha(GameObject obj, float alpha)
    {
        Renderer[] renders = obj.GetComponentsInChildren<Renderer>();
        if (renders == null)
        {
            return;
        }

        for (int i = 0; i < renders.Length; i++)
        {
            // Each renderer gets its own material instance, so shared materials stay as they are.
            renders[i].material.SetFloat("_Alpha", Mathf.Clamp01(alpha));
        }
    }

    #region CameraTargetable

    public override Vector3 GetTargetLookAtPosition()
    {
        return transform.position + Vector3.up * (2.0f);
    }

    #endregion

}
