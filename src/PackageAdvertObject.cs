/*
 * Fades an advert package out and then removes it. DisappearAndDestroy queues the fade on
 * TraitCoroutineQ. When the fade ends, the id read from Identity is deleted from DataManager and
 * its controller is destroyed through PackageManager.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(TraitTouchable))]
[RequireComponent(typeof(TraitCoroutineQ))]
public class PackageAdvertObject : FieldObject
{
    public void DisappearAndDestroy()
    {
        GetComponent<TraitCoroutineQ>().Enqueue(Disappear());
    }

    IEnumerator Disappear()
    {
        float speed     = 1.5f;
        float alphaTime = 0.0f;

        GameObject onObj = transform.Find("DRT/Read").gameObject;
        while (alphaTime < 1f)
        {
            // At speed 1.5 the fade lasts about 0.67 s, and Clamp01 makes the last step reach
            // exactly zero alpha.
            alphaTime = Mathf.Clamp01(alphaTime + Time.deltaTime * speed);
            SetPackageAlpha(onObj, 1 - MathFunctions.TweenCurve(LeanTweenType.easeOutQuad, 0f, 1f, alphaTime));
            yield return null;
        }

        InstanceID packageID = GetComponent<Identity>().instanceID;
        ManagerBase<DataManager>.Instance.DelPackage((int)packageID.id);
        ManagerBase<PackageManager>.Instance.DestroyController(packageID);

    }

    void SetPackageAlpha(GameObject obj, float alpha)
    {
        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
        if (renderers == null)
        {
            return;
        }

        for (int i = 0; i < renderers.Length; ++i)
        {
            // Renderer.material gives each renderer its own material instance, so only this
            // object's renderers change.
            renderers[i].material.SetFloat("_Alpha", Mathf.Clamp01(alpha));
        }
    }

    public override Vector3 GetTargetLookAtPosition()
    {
        return transform.position + Vector3.up * 2.0f;
    }
}
