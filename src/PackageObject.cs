/*
 * Drives a package object in the scene from state that is passed in from outside. SetPackageStatus
 * stores the package and item states. For a read package it also schedules a removal at the given
 * time. UpdatePackageStatus shows or hides the children under "DRT" to match the stored states, so
 * it shows whatever SetPackageStatus last stored. When the removal time comes, Disappear runs
 * through the TraitCoroutineQ queue. It fades the visible parcel child, then deletes the package
 * data and destroys its controller.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(TraitTouchable))]
[RequireComponent(typeof(TraitTimeTrigger))]
[RequireComponent(typeof(TraitCoroutineQ))]
public class PackageObject : FieldObject
{
    #region Play External FSM

    /// <summary>
    /// SetPackageStatus writes these two fields; UpdatePackageStatus and Disappear read them.
    /// </summary>
    private QuavaRix.PackageState state;
    private QuavaRix.PackageItemState itemState;

    #endregion Play External FSM

    public void SetPackageStatus(QuavaRix.PackageState state, QuavaRix.PackageItemState itemState, System.DateTime willRemoveAt)
    {
        this.state = state;
        this.itemState = itemState;

        if (state == QuavaRix.PackageState.Read)
        {
            TraitTimeTrigger timer = GetComponent<TraitTimeTrigger>();
            // Stopping the running triggers first means a repeated Read status keeps one removal
            // schedule, not two.
            timer.StopAll();
            timer.Run(willRemoveAt, GOAction.New(gameObject).OnLive(delegate
            {
                // Disappear goes through the component's coroutine queue instead of being started
                // directly.
                GetComponent<TraitCoroutineQ>().Enqueue(Disappear());
            }));
        }
    }

    public void UpdatePackageStatus()
    {
        // Every path used here must exist under this object, because Transform.Find returns null
        // for a missing child and the gameObject access would then throw.
        transform.Find("DRT/m").gameObject.SetActive(state == QuavaRix.PackageState.Unread);

        if (state == QuavaRix.PackageState.Read)
        {
            // A read package shows ParcelPostA03 when its item is collected and ParcelPostA02
            // otherwise. An unread package hides both children.
            if (itemState == QuavaRix.PackageItemState.Collected)
            {
                transform.Find("DRT/ParcelPostA03").gameObject.SetActive(true);
                transform.Find("DRT/ParcelPostA02").gameObject.SetActive(false);
            }
            else
            {
                transform.Find("DRT/ParcelPostA02").gameObject.SetActive(true);
                transform.Find("DRT/ParcelPostA03").gameObject.SetActive(false);
            }
        }
        else
        {
            transform.Find("DRT/ParcelPostA02").gameObject.SetActive(false);
            transform.Find("DRT/ParcelPostA03").gameObject.SetActive(false);
        }
    }

    #region Internal

    private IEnumerator Disappear()
    {
        // alphaTime goes up by deltaTime * 1.5 each frame, so the fade takes about 0.67 seconds.
        float speed = 1.5f;
        float alphaTime = 0;

        GameObject onObj = null;
        if (itemState == QuavaRix.PackageItemState.Collected)
        {
            onObj = transform.Find("DRT/ParcelPostA03").gameObject;
        }
        else
        {
            onObj = transform.Find("DRT/ParcelPostA02").gameObject;
        }

        while (alphaTime < 1f)
        {
            alphaTime = Mathf.Clamp01(alphaTime + Time.deltaTime * speed);
            SetPackageAlpha(onObj, 1 - MathFunctions.TweenCurve(LeanTweenType.easeOutQuad, 0f, 1f, alphaTime));
            yield return null;
        }

        // The cleanup runs only once the loop has reached alphaTime 1. It removes the data record
        // by the id cast to int, then the controller.
        InstanceID packageID = gameObject.GetComponent<Identity>().instanceID;
        ManagerBase<DataManager>.Instance.DelPackage((int)packageID.id);
        ManagerBase<PackageManager>.Instance.DestroyController(packageID);
    }

    private void SetPackageAlpha(GameObject obj, float alpha)
    {
        Renderer[] renders = obj.GetComponentsInChildren<Renderer>();
        if (renders == null)
        {
            return;
        }

        for (int i = 0; i < renders.Length; i++)
        {
            // Renderer.material gives each renderer its own material instance, so the shared
            // material is left as it is.
            renders[i].material.SetFloat("_Alpha", Mathf.Clamp01(alpha));
        }
    }

    #endregion Internal
    #region CameraTargetable

    public override Vector3 GetTargetLookAtPosition()
    {
        // The camera looks at a point 2 units above the object's pivot.
        return transform.position + Vector3.up * (2.0f);
    }
    #endregion CameraTargetable
}
