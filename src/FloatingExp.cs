/*
 * Shows the Exp child rising for a few frames, then releases the effect held in fxID. It waits 1.5
 * seconds and destroys itself.
 */
using System;
using System.Collections;
using UnityEngine;

// 浮動經驗值
public class FloatingExp : MonoBehaviour
{
    public string exp;
    public long fxID;

    private Transform child;

    void Awake()
    {
        this.child = this.transform.Find("Exp");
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
        // Steps of 10, 8, 6, 4 and 2 lift the label 30 units over five frames; the loop ends when
        // the step hits 0.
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
