/*
 * Shows one bingo line row in a scroll list: a localized line label, a background sprite and the
 * line's reward, all redrawn from the bound BingoLine by SetupView. UpdateSlot must run first: it
 * stores the line, wires the background's click and drag, then draws. PlayEffect and
 * PlayClickEffect set the line's state to Closed or Rewarded themselves, then pulse the row's
 * scale with LeanTween and redraw part way through, so the new look appears while the row is
 * moving. OnDisable cancels the last tween of each kind.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class BingoLineSlot : MonoBehaviour
{
    public GameObject backGround;
    public QuavaRix.BingoLine bingoLine;

    /// <summary>
    /// Base sprite name; SetupView appends "On" or "Off" to it to pick the background sprite.
    /// </summary>
    const string bgSpriteName = "Main_ContentBg_InBallo3224";

    /// <summary>
    /// A Closed line uses the white label and any other state the light grey (229) one; both
    /// outline colours are black.
    /// </summary>
    Color32 activeFont = new Color32(255, 255, 255, 255);
    Color32 activeFontEffect = new Color32(0, 0, 0, 255);

    Color32 deActiveFont = new Color32(229, 229, 229, 255);
    Color32 deActiveFontEffect = new Color32(0, 0, 0, 255);

    /// <summary>
    /// Ids of the latest LeanTween runs. 0 means none has started, which OnDisable checks before
    /// cancelling; only the most recent id of each kind is kept.
    /// </summary>
    int clickedEffectId = 0;
    int scaleEffectId = 0;
    AnimationCurve scaleCurve;

    void OnDisable()
    {
        if (clickedEffectId != 0)
        {
            LeanTween.cancel(clickedEffectId);
        }
        if (scaleEffectId != 0)
        {
            LeanTween.cancel(scaleEffectId);
        }
    }

    public void UpdateSlot(QuavaRix.BingoLine bingoLine, UIScrollView scrollView, EventDelegate onClickRewardSlot)
    {
        this.bingoLine = bingoLine;

        UIEventTrigger trigger = backGround.transform.GetComponent<UIEventTrigger>();

        // Parameter 0 of the passed delegate is bound to this slot's gameObject by field name, so
        // the click handler receives the row that was pressed. The delegate must already have at
        // least one parameter.
        onClickRewardSlot.parameters[0] = new EventDelegate.Parameter()
        {
            obj = this,
            field = "gameObject"
        };

        EventDelegate.Set(trigger.onClick, onClickRewardSlot);
        TDoubleClickButton.CheckUpdate(trigger.gameObject);

        // Dragging on the background then scrolls the given list.
        UIDragScrollView view;
        view = backGround.GetComponent<UIDragScrollView>();
        view.scrollView = scrollView;

        SetupView();
    }

    void SetupView()
    {
        // Closed is drawn as the active look, with white text and the "On" background. Opened and
        // Rewarded get grey text and the "Off" background.
        transform.Find("Child/LineText").GetComponent<UILabel>().text = StringUtil.GetUIString("Bingo_Complete", bingoLine.LineNo.ToString());
        transform.Find("Child/LineText").GetComponent<UILabel>().color = bingoLine.LineState == BingoBoxState.Closed ? activeFont : deActiveFont;
        transform.Find("Child/LineText").GetComponent<UILabel>().effectColor = bingoLine.LineState == BingoBoxState.Closed ? activeFontEffect : deActiveFontEffect;

        string str = (bingoLine.LineState == BingoBoxState.Closed) ? "On" : "Off";
        backGround.transform.GetComponent<UISprite>().spriteName = bgSpriteName + str;

        SetRewardViewType();
    }

    void SetRewardViewType()
    {
        var text = transform.Find("Child/Text").GetComponent<UILabel>();
        var icon = transform.Find("Child/Icon").GetComponent<UITexture>();
        var item = transform.Find("Child/Item").GetComponent<UITexture>();
        var rewarded = transform.Find("Child/Rewarded").gameObject;

        // All three reward widgets are hidden first, so only the case below turns one back on.
        text.gameObject.SetActive(false);
        icon.gameObject.SetActive(false);
        item.gameObject.SetActive(false);

        // A rewarded line shows only the Rewarded marker, and the text stays hidden.
        if (bingoLine.LineState == BingoBoxState.Rewarded)
        {
            rewarded.SetActive(true);
            return;
        }
        else
        {
            rewarded.SetActive(false);
        }

        text.gameObject.SetActive(true);

        // RewardCountOrID is an amount for Coin and Crystal, shown as text beside the icon. For
        // Stuff and Ticket it is an id used to fetch the item texture, and the text is left empty.
        switch (bingoLine.RewardType)
        {
            case BingoLineRewardType.None:
                {
                    text.text = string.Empty;
                }
                break;

            case BingoLineRewardType.Coin:
                {
                    icon.gameObject.SetActive(true);
                    icon.mainTexture = ResourceHelper.GetItemIconTextureByName("Coin");
                    text.text = bingoLine.RewardCountOrID.ToString();
                }
                break;

            case BingoLineRewardType.Crystal:
                {
                    icon.gameObject.SetActive(true);
                    icon.mainTexture = ResourceHelper.GetItemIconTextureByName("Crystal");
                    text.text = bingoLine.RewardCountOrID.ToString();
                }
                break;
            case BingoLineRewardType.Stuff:
                {
                    item.gameObject.SetActive(true);
                    item.mainTexture = ResourceHelper.GetStuffIconTextureById(bingoLine.RewardCountOrID);
                    text.text = string.Empty;
                }
                break;
            case BingoLineRewardType.Ticket:
                {
                    item.gameObject.SetActive(true);
                    item.mainTexture = ResourceHelper.GetTicketIconTextureById(bingoLine.RewardCountOrID);
                    text.text = string.Empty;
                }
                break;
        }
    }

    public void PlayEffect()
    {
        // The state is set before the tween so that the SetupView at the peak draws the Closed
        // look; the scale goes 1 → 1.1 → 1 over 0.3 s.
        bingoLine.LineState = BingoBoxState.Closed;
        StartCoroutine(PlayScaleEffect());
    }

    IEnumerator PlayScaleEffect()
    {
        float time = 0.15f;
        scaleEffectId = LeanTween.scale(gameObject, new Vector3(1.1f, 1.1f, 1.1f), time).id;

        yield return new WaitForSeconds(time);

        SetupView();

        scaleEffectId = LeanTween.scale(gameObject, Vector3.one, time).id;
    }

    public void PlayClickEffect()
    {
        // Marks the line Rewarded, then plays two shrink pulses (1 → 0.8 → 1, 0.15 s per leg,
        // eased by the loaded curve). SetupView runs between them at 0.3 s, so the Rewarded marker
        // appears before the second pulse.
        bingoLine.LineState = BingoBoxState.Rewarded;
        StartCoroutine(PlayClickScaleEffect());
    }
    IEnumerator PlayClickScaleEffect()
    {
        scaleCurve = (Resources.Load("AnimCurves/PopupExpandScale", typeof(TAnimationCurve)) as TAnimationCurve).curve;
        float time = 0.15f;
        clickedEffectId = LeanTween.scale(gameObject, new Vector3(0.8f, 0.8f, 0.8f), time).setEase(scaleCurve).id;

        yield return new WaitForSeconds(time);

        clickedEffectId = LeanTween.scale(gameObject, Vector3.one, time).setEase(scaleCurve).id;

        yield return new WaitForSeconds(time);

        SetupView();

        clickedEffectId = LeanTween.scale(gameObject, new Vector3(0.8f, 0.8f, 0.8f), time).setEase(scaleCurve).id;

        yield return new WaitForSeconds(time);

        clickedEffectId = LeanTween.scale(gameObject, Vector3.one, time).setEase(scaleCurve).id;
    }
}
