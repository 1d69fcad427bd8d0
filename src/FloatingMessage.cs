/*
 * Plays a short alert text that scales, rises and fades along three inspector curves, then
 * destroys itself. Each Play variant resolves the text, colors the label by alert type through
 * SetMessage, places the object near a UI, world or screen position with random jitter, and starts
 * PlayCurves. The object is also destroyed if it gets disabled mid-play.
 */
using System;
using System.Collections;
using UnityEngine;

public class FloatingMessage : MonoBehaviour
{
    public AnimationCurve scaleCurve;
    public AnimationCurve yCurve;
    public AnimationCurve alphaCurve;

    /// <summary>
    /// Set before any Destroy call, so OnDisable, which also runs while the object is being
    /// destroyed, does not destroy it a second time.
    /// </summary>
    private bool destroying;
    private Transform translationT;
    private UILabel messageLabel;

    /// <summary>
    /// Half-width of the random placement jitter, in UI units, on each axis.
    /// </summary>
    private float RandomNoiseX = 10;
    private float RandomNoiseY = 10;

    private void Awake()
    {
        translationT = this.transform.Find("Child");
        messageLabel = translationT.Find("Message").GetComponent<UILabel>();
    }

    private void OnDisable()
    {
        if (!this.destroying)
        {
            this.destroying = true;
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }

    private void SetMessage(AlertMessageType msgType, string message)
    {
        // An alert type without a case keeps the label's current colors but still gets the new
        // text.
        switch (msgType)
        {
            case AlertMessageType.Info:
                {
                    this.messageLabel.color = Color.white;
                    this.messageLabel.effectColor = new Color32(77, 45, 0, 255);
                }
                break;
            case AlertMessageType.Prohibition:
                {
                    this.messageLabel.color = new Color32(255, 30, 30, 255);
                    this.messageLabel.effectColor = new Color32(55, 25, 0, 255);
                }
                break;
            case AlertMessageType.Guidance:
                {
                    this.messageLabel.color = Color.yellow;
                    this.messageLabel.effectColor = new Color32(77, 45, 0, 255);
                }
                break;
        }

        this.messageLabel.text = message;
    }
    
	public void Play(AlertMessageType msgType, string stringID)
	{
        string message = StringUtil.GetUIString(stringID);
        PlayWithString(msgType, message);
    }

    public void PlayWithString(AlertMessageType msgType, string message)
    {
        PlayWithString(Vector3.zero, msgType, message);
    }

    public void PlayWithString(Vector3 uiPosition, AlertMessageType msgType, string message)
    {
        SetMessage(msgType, message);

        // The float Range includes both ends, so the offset on each axis falls between -10 and 11.
        base.transform.localPosition = uiPosition + new Vector3(UnityEngine.Random.Range(-RandomNoiseX, RandomNoiseX + 1), UnityEngine.Random.Range(-RandomNoiseY, RandomNoiseY + 1), 0);
        // Only prohibition alerts play a sound, and only on this path.
        if(msgType == AlertMessageType.Prohibition) ManagerBase<SoundManager>.Instance.PlayUI(-1, "3D-Alert-Prohibition", 0.8f, false);
        
        base.StartCoroutine(PlayCurves());
    }

    public void PlayAt(Vector3 worldPosition, AlertMessageType msgType, string stringID)
    {
        string message = StringUtil.GetUIString(stringID);
        SetMessage(msgType, message);

        // Converts a town world position to UI coordinates; because the sum is a Vector2, the
        // assigned local z becomes 0.
        Vector2 uiPosition = GUIUtil.TownWorldToUIScreenPoint(worldPosition);
		base.transform.localPosition = uiPosition + new Vector2(UnityEngine.Random.Range(-RandomNoiseX, RandomNoiseX + 1), UnityEngine.Random.Range(-RandomNoiseY, RandomNoiseY + 1));

        base.StartCoroutine(PlayCurves());
    }

    public void Play(Vector3 screenPosition, AlertMessageType msgType, string stringID)
    {
        string message = StringUtil.GetUIString(stringID);
        SetMessage(msgType, message);

		base.transform.localPosition = (Vector2)screenPosition + new Vector2(UnityEngine.Random.Range(-RandomNoiseX, RandomNoiseX + 1), UnityEngine.Random.Range(-RandomNoiseY, RandomNoiseY + 1));
        
        base.StartCoroutine(PlayCurves());
    }

    private IEnumerator PlayCurves()
    {
        float t = 0f;
        // AnimationCurve.length counts keys, so the play time in seconds equals the largest key
        // count: curves with 2, 3 and 4 keys play for about 4 seconds.
        int maxTime = Mathf.Max(this.scaleCurve.length, Mathf.Max(this.yCurve.length, this.alphaCurve.length));

        while (t <= (float)maxTime)
        {
            float scale = this.scaleCurve.Evaluate(t);
            float y = this.yCurve.Evaluate(t);
            float alpha = this.alphaCurve.Evaluate(t);

            base.transform.localScale = new Vector3(scale, scale, scale);
            // Only the Child transform moves vertically, so the jittered root position stays put.
            translationT.localPosition = new Vector3(translationT.localPosition.x, y, translationT.localPosition.z);
            messageLabel.alpha = alpha;

            t += Time.deltaTime;
            yield return null;
        }
        
        this.destroying = true;
        UnityEngine.Object.Destroy(base.gameObject);
    }
}
