/*
 * Pops up the Icon child after an optional delay with a bouncing scale-in and lifts it. It then
 * fades the icon out and destroys the whole object.
 */
using System.Collections;
using UnityEngine;

public class FloatingBonus : MonoBehaviour
{
    public float startDelayInSec;

    private Transform child;

    void Awake()
    {
        this.child = this.transform.Find("Icon");
        this.child.gameObject.SetActive(false);
    }

    private void Start()
    {
        base.StartCoroutine("PlayFX");
    }

    private IEnumerator PlayFX()
    {
        {
            if (this.startDelayInSec > 0)
            {
                this.child.gameObject.SetActive(false);
                yield return new WaitForSeconds(this.startDelayInSec);
            }

            this.child.gameObject.SetActive(true);
            this.child.localScale = Vector3.zero;
            LeanTween.scale(this.child.gameObject, Vector3.one, 0.5f).setEaseOutBounce();

            float addY = 10f;
            // The step shrinks by 2 each frame (10, 8, 6, 4, 2), so the icon rises 30 units over
            // five frames and stops when the step reaches 0.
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
        }

        // Fades alpha from 1 to 0 over 0.2 seconds after a 0.8 second wait; the tween then
        // destroys this game object.
        LeanTween.value(this.gameObject, delegate (float a)
        {
            this.child.GetComponent<UIWidget>().alpha = a;
        }, 1f, 0f, 0.2f).setDelay(0.8f).setEaseInQuad().setDestroyOnComplete(true);
    }
}
