/*
 * Draws one bingo board cell by switching among four child states (Opened, Closed, Disabled and
 * Break) and fills the Opened state from the bound BingoBox. UpdateSlot stores the box and points
 * the click of every event trigger under the cell at the given delegate, with this cell's
 * gameObject as its argument. It then calls SetupView, which also looks up a localized action
 * description and keeps it in actionDesc for the tooltip. PlayEffect pulses the cell's scale, and
 * OnDisable cancels the last tracked tweens.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

public class BingoSlot : MonoBehaviour
{
    public BingoBox bingoBox;
    int colorEffectId;
    int scaleEffectId;
    public string actionDesc;

    void OnDisable()
    {
        if (colorEffectId != 0)
        {
            LeanTween.cancel(colorEffectId);
        }
        if (scaleEffectId != 0)
        {
            LeanTween.cancel(scaleEffectId);
        }
    }

    /// <summary>
    /// Disabled and break cells each show a single child and leave bingoBox untouched, so these can
    /// be called without UpdateSlot.
    /// </summary>
    public void SetDisableSlot()
    {
        transform.FindChild("Opened").gameObject.SetActive(false);
        transform.FindChild("Closed").gameObject.SetActive(false);
        transform.FindChild("Disabled").gameObject.SetActive(true);
        transform.FindChild("Break").gameObject.SetActive(false);
    }

    public void SetBreakTimeSlot()
    {
        transform.FindChild("Opened").gameObject.SetActive(false);
        transform.FindChild("Closed").gameObject.SetActive(false);
        transform.FindChild("Disabled").gameObject.SetActive(false);
        transform.FindChild("Break").gameObject.SetActive(true);
    }

    public void UpdateSlot(BingoBox bingoBox, EventDelegate onClickSlot)
    {
        this.bingoBox = bingoBox;

        // Passing true includes inactive children, so triggers under a hidden state child are
        // bound too and clicks work whichever child is showing.
        var triggers = GetComponentsInChildren<UIEventTrigger>(true);
        onClickSlot.parameters[0] = new EventDelegate.Parameter()
        {
            obj = this,
            field = "gameObject"
        };
        foreach (var trigger in triggers)
        {
            EventDelegate.Set(trigger.onClick, onClickSlot);
            TDoubleClickButton.CheckUpdate(trigger.gameObject);
        }

        SetupView();
    }

    void SetupView()
    {
        // A Rewarded box shows the "Closed" child; Opened and Closed box states both show the
        // "Opened" child.
        if (bingoBox.BoxState == BingoBoxState.Rewarded)
        {
            transform.FindChild("Opened").gameObject.SetActive(false);
            transform.FindChild("Closed").gameObject.SetActive(true);
            transform.FindChild("Disabled").gameObject.SetActive(false);
            transform.FindChild("Break").gameObject.SetActive(false);
        }
        else
        {
            transform.FindChild("Opened").gameObject.SetActive(true);
            transform.FindChild("Closed").gameObject.SetActive(false);
            transform.FindChild("Disabled").gameObject.SetActive(false);
            transform.FindChild("Break").gameObject.SetActive(false);

            var icon = transform.Find("Opened/Icon").GetComponent<UITexture>();
            var suffix = "_On";
            // The icon texture name is the action enum name plus "_On".
            icon.mainTexture = ResourceHelper.GetBingoIconTexture(bingoBox.Action.ToString() + suffix);

            // The gift box is visible only while BoxState is Closed.
            transform.Find("Opened/GiftBox").gameObject.SetActive(bingoBox.BoxState == BingoBoxState.Closed);
        }

        actionDesc = string.Empty;

        // Scans every reward record and keeps the localized name of the last one whose Action
        // matches by enum name; actionDesc stays empty if none matches.
        foreach (var data in BlueprintStorage.Instance.Tables.BingoMissionReward.Records)
        {
            if (data.Value.Action.ToString() == bingoBox.Action.ToString())
            {
                actionDesc = data.Value.L10N().ExtName;
            }
        }
    }

    public void PlayEffect()
    {
        StartCoroutine(PlayScaleEffect());
    }

    /// <summary>
    /// Two grow pulses, 1 → 1.1 → 1 twice, at 0.15 s per leg and 0.6 s in all; the view is not
    /// redrawn here.
    /// </summary>
    IEnumerator PlayScaleEffect()
    {
        float time = 0.15f;
        scaleEffectId = LeanTween.scale(gameObject, new Vector3(1.1f, 1.1f, 1.1f), time).id;

        yield return new WaitForSeconds(time);

        scaleEffectId = LeanTween.scale(gameObject, Vector3.one, time).id;

        yield return new WaitForSeconds(time);

        scaleEffectId = LeanTween.scale(gameObject, new Vector3(1.1f, 1.1f, 1.1f), time).id;

        yield return new WaitForSeconds(time);

        scaleEffectId = LeanTween.scale(gameObject, Vector3.one, time).id;
    }

    IEnumerator PlayColorEffect()
    {
        float time = 0.15f;
        GameObject bg = transform.Find("Opened/Frame").gameObject;
        GameObject check = transform.Find("Closed/Check").gameObject;
        colorEffectId = LeanTween.color(bg, new Color(0.5f, 0.5f, 0.5f, 1.0f), time).id;
        colorEffectId = LeanTween.color(check, new Color(0.5f, 0.5f, 0.5f, 1.0f), time).id;

        yield return new WaitForSeconds(time);

        colorEffectId = LeanTween.color(bg, new Color(1.0f, 1.0f, 1.0f, 1.0f), time).id;
        colorEffectId = LeanTween.color(check, new Color(1.0f, 1.0f, 1.0f, 1.0f), time).id;

        yield return new WaitForSeconds(time);

        colorEffectId = LeanTween.color(bg, new Color(0.5f, 0.5f, 0.5f, 1.0f), time).id;
        colorEffectId = LeanTween.color(check, new Color(0.5f, 0.5f, 0.5f, 1.0f), time).id;

        yield return new WaitForSeconds(time);

        colorEffectId = LeanTween.color(bg, new Color(1.0f, 1.0f, 1.0f, 1.0f), time).id;
        colorEffectId = LeanTween.color(check, new Color(1.0f, 1.0f, 1.0f, 1.0f), time).id;
    }
}
