/*
 * Shows the Happy child rising for a few frames, then releases the effect held in fxID. It waits
 * 1.5 seconds and destroys itself.
 */
using System;
using System.Collections;
using UnityEngine;

public class FloatingFieldPoint : MonoBehaviour
{
    public string happy;
    public long fxID;

    private Transform child;

    void Awake()
    {
        this.child = this.transform.Find("Happy");
        this.child.gameObject.SetActive(false);
    }

    private void Start()
    {
        base.StartCoroutine("PlayFX");
    }

    private void OnDestroy()
    {
        // Covers destruction before PlayFX reaches its own release; zeroing fxID keeps the effect
        // from being released twice.
        if (this.fxID != 0L)
        {
            ManagerBase<AssetChangesetManager>.Instance.UnassignFX(this.fxID);
            this.fxID = 0L;
        }
    }

    private IEnumerator PlayFX()
    {
        this.child.gameObject.SetActive(true);

        float addY = 10f;
        // The step drops 10, 8, 6, 4, 2, so the label climbs 30 units in five frames and the loop
        // ends at 0.
        do
        {
            Vector3 pos = this.child.localPosition;
            pos.y += addY;
            if (addY > 1f)
            {
                addY -= 2f;
            }
            this.child.localPosition = pos;
            yield return new WaitForEndOfFrame();
        }
        while (addY > 0f);

        if (this.fxID != 0L)
        {
            ManagerBase<AssetChangesetManager>.Instance.UnassignFX(this.fxID);
            this.fxID = 0L;
        }

        yield return new WaitForSeconds(1.5f);

        UnityEngine.Object.Destroy(this.gameObject);
    }
}
