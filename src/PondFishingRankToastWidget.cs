/*
 * Pops a rank-up or rank-down toast with the new rank: it slides in from above, holds, then slides
 * back up and hides itself. rank and rankUp have to be set before Start, which builds and animates
 * the whole view.
 */
using UnityEngine;

public class PondFishingRankToastWidget : WidgetBase
{
    private const float OffsetY = 130f;
    private const float TweenMoveTime = 0.3f;

    public int rank = 0;
    public bool rankUp = false;

    /// <summary>
    /// ID of the slide-in tween while it runs; 0 once it has completed.
    /// </summary>
    int tweenID = 0;

    Transform viewTransform;
    UILabel rankLabel; 

    protected override void Start()
    {
        base.Start();

        viewTransform = transform.Find("Child");
        viewTransform.localPosition = new Vector3(0f, OffsetY, 0f);

        viewTransform.Find("Up").gameObject.SetActive(rankUp);
        viewTransform.Find("Down").gameObject.SetActive(!rankUp);

        if (rankUp)
        {
            rankLabel = viewTransform.Find("Up/Rank").GetComponent<UILabel>();
        }
        else
        {
            rankLabel = viewTransform.Find("Down/Rank").GetComponent<UILabel>();
        }

        rankLabel.text = ManagerBase<DataManager>.Instance.Blackboard.GetStringFromExpr(
            StringUtil.GetUIString("PondFishing_Rank"),
            rank.ToString());

        viewTransform.Find("Deco").gameObject.SetActive(rankUp);

        // Slides from y 130 to -130 over 0.3 s; on completion it clears tweenID and calls Hide
        // after a further 1 s.
        tweenID = LeanTween.moveLocalY(viewTransform.gameObject, -OffsetY, TweenMoveTime).setEase(LeanTweenType.easeOutCubic).setOnComplete(delegate()
        {
            tweenID = 0;
            LeanTween.delayedCall(1f, delegate()
            {
                Hide();
            });
        }).id;

        // After a 0.2 s delay the label grows to 1.3 over 0.2 s, then shrinks back to 1 over 0.2
        // s.
        LeanTween.scale(rankLabel.gameObject, new Vector3(1.3f, 1.3f, 1.3f), 0.2f).setEase(LeanTweenType.easeOutCubic).setDelay(0.2f).setOnComplete(delegate()
        {
            LeanTween.scale(rankLabel.gameObject, Vector3.one, 0.2f).setEase(LeanTweenType.easeInCubic);
        });
    }

    protected override void OnShow()
    {
        base.Show();
    }

    protected override bool OnHide()
    {
        base.OnHide();

        // Stops the slide-in if Hide comes early, so the two moves don't fight.
        if (tweenID != 0)
        {
            LeanTween.cancel(tweenID);
        }

        LeanTween.moveLocalY(viewTransform.gameObject, OffsetY, TweenMoveTime).setEase(LeanTweenType.easeInCubic).setOnComplete(delegate()
        {
            ForceHide();
        });

        // Returns false and leaves ForceHide to the end of the slide-out.
        return false;
    }
}
