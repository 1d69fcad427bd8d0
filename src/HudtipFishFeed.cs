/*
 * Tooltip for the aquarium feed timer. It raises a backscreen on expand, hides itself through it
 * and removes it on shrink. Each view update starts a loop that rewrites the button label every
 * real-time second.
 */
using Blueprint = QuavaRix.Blueprint;
using DrawingGrid = Core.DrawingGrid;

using UnityEngine;
using System.Collections;

public class HudtipFishFeed : PopupBaseTooltip {

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnBeginExpand()
    {
        ManagerBase<WidgetManager>.Instance.ShowBackscreen(NGUITools.FindInParents<UIPanel>(gameObject), GOAction.New(gameObject).OnLive(() => { Hide(); }), false, true);
    }

    protected override void OnBeginShrink()
    {
        ManagerBase<WidgetManager>.Instance.HideBackscreen();
    }

    protected override void OnUpdateView()
    {
        StartCoroutine(UpdateFeed());
    }

    IEnumerator UpdateFeed()
    {
        var avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();

        // Runs only while the player is outside their own town. At the maximum feed count it shows
        // a fixed text with the Off sprite. Otherwise it shows the time left, computed as last
        // feed time plus the cooldown minus server now.
        while (!ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            bool isMaxCount = avatarData.AquariumFeed.AquariumFishFeedCount >= BlueprintStorage.Const.MaxFeedCount;

            var timeT = viewTransform.Find("Frame/Inner1/Button");

            string time;
            if (isMaxCount)
            {
                time = StringUtil.GetUIString("HudFishFeed_MaxCount");
                timeT.GetComponent<UISprite>().spriteName = "Main_ContentBg_InBallo5Off";
            }
            else
            {
                var span = avatarData.AquariumFeed.AquariumFishFeedLastUpdateAt + BlueprintStorage.Const.FeedCoolTime - ManagerBase<NetworkManager>.Instance.Now;
                time = StringUtil.GetShortTimeSpanString(span, false);
                timeT.GetComponent<UISprite>().spriteName = "Main_ContentBg_InBallo5";
            }

            timeT.Find("Label").GetComponent<UILabel>().text = time;
            yield return new WaitForSecondsRealtime(1.0f);
        }
    }
}
