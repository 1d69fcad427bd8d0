/*
 * Shows a yellow message that fades in, stays for a given number of real-time seconds, fades out
 * and then destroys its own object. Play looks the text up by string ID, while PlayWithString uses
 * it as given. Disabling the object destroys it too.
 */
using UnityEngine;
using System.Collections;

public class GuideMessage : MonoBehaviour
{
    private bool destroying = false;
    private UILabel messageLabel;

    void Awake()
    {
        this.messageLabel = transform.Find("Message").GetComponent<UILabel>();
    }

    void OnDisable()
    {
        // destroying stops a second Destroy call when the object is disabled during its own
        // destruction.
        if (!destroying) {
            destroying = true;
            Destroy(gameObject);
        }
    }

    private void SetMessage(string message)
    {
        this.messageLabel.color = Color.yellow;
        this.messageLabel.text = message;
    }

    public void Play(string stringID, float lifetimeInSec)
    {
        string message = StringUtil.GetUIString(stringID);
        PlayWithString(message, lifetimeInSec);
    }

    public void PlayWithString(string message, float lifetimeInSec)
    {
        SetMessage(message);
        StartCoroutine(PlayCurves(lifetimeInSec));
    }

    private IEnumerator PlayCurves(float lifetime)
    {
        float t = 0f;
        do {
            // Unscaled time drives the fades, so Time.timeScale does not change their pace. Each
            // loop ends once alpha reaches 1 or 0.
            messageLabel.alpha = Mathf.Min(MathFunctions.TweenCurve(LeanTweenType.easeOutExpo, 0f, 1f, t * 1f), 1.0f);
            yield return null; t += RealTime.deltaTime;
        } while (messageLabel.alpha < 1f);

        yield return new WaitForSecondsRealtime(lifetime);

        t = 0f;
        do {
            messageLabel.alpha = (1.0f - Mathf.Min(MathFunctions.TweenCurve(LeanTweenType.easeInExpo, 0f, 1f, t * 1f), 1.0f));
            yield return null; t += RealTime.deltaTime;
        } while (messageLabel.alpha > 0f);

        destroying = true;
        Destroy(this.gameObject);
    }
}
