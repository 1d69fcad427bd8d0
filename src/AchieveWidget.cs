/*
 * Lists the player's achievements in a grid, with one reusable slot per group, and shows a
 * finished-steps total. A full redraw, or SetupView with one changed achievement, refreshes the
 * slots and records the first slot waiting for collection. A coroutine then waits until the popup
 * is fully expanded and tweens that slot into view.
 */
using System.Collections;
using QuavaRix;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

public class AchieveWidget : PopupBaseType1
{
	public GameObject slotPrefab;

	public UIGrid slotGrid;

	/// <summary>
	/// Holds the first slot, in list order, whose achievement is Closed. When it is null, no scroll
	/// happens.
	/// </summary>
	private Transform canRewardSlot;

	protected override void Start()
	{
		base.Start();
		this.SetupViewTransform(base.transform.Find("Child"));
	}

	protected override void OnUpdateView()
	{
		this.UpdateSlots(null);
		base.StartCoroutine(this.ScrollToRewardable());
	}

	private IEnumerator ScrollToRewardable()
	{
		while (this.currentState != WidgetBaseEx.WidgetState.Expanded)
		{
			yield return null;
		}
		if (this.canRewardSlot != null)
		{
			UIScrollView scrollView = this.slotGrid.transform.parent.GetComponent<UIScrollView>();
			float currentPos = scrollView.transform.localPosition.y;
			// Slots below the top have negative y, and zero caps any above it. A slot at y -300
			// moves the scroll view to y 300 while the clip offset goes to -300, both over 0.4
			// seconds, so the panel and its clipping move together.
			float targetPos = Mathf.Min(this.canRewardSlot.localPosition.y, 0f);
			UIPanel panel = scrollView.GetComponent<UIPanel>();
			LeanTween.moveLocalY(scrollView.gameObject, -targetPos, 0.4f).setEase(LeanTweenType.easeInCubic);
			LeanTween.value(panel.gameObject, delegate(float v)
			{
				panel.clipOffset = new Vector2(0f, v);
			}, -currentPos, targetPos, 0.4f).setEase(LeanTweenType.easeInCubic);
		}
		yield break;
	}

	protected override void OnBeginShrink()
	{
		MainHUDWidget.SetDirtyNewIcon();
	}

	public void SetupView(Achievement achievement)
	{
		this.UpdateSlots(achievement);
		base.StartCoroutine(this.ScrollToRewardable());
	}

	private void UpdateSlots(Achievement changedAchievement = null)
	{
		System.Collections.Generic.List<Achievement> achievements = ManagerBase<DataManager>.Instance.GetMyAvatar().Achievements;
		// With no achievements, the grid and the total are left as they were.
		if (achievements == null || achievements.Count == 0)
		{
			return;
		}
		UIScrollView component = this.slotGrid.transform.parent.GetComponent<UIScrollView>();
		int count = BlueprintStorage.Instance.Tables.Achievement.Records.Count;
		int finishedSteps = 0;
		this.canRewardSlot = null;
		foreach (Achievement achievement in achievements)
		{
			// Slots are named by group reference padded to three digits, so group 7 is "007", and
			// later calls find and reuse them.
			Transform transform = this.slotGrid.transform.FindChild(achievement.GroupRef.ToString("D3"));
			// With a changed achievement given, only its slot is built or refreshed. The total and
			// the rewardable slot still count every achievement.
			if (changedAchievement == null || achievement.AchivementRef == changedAchievement.AchivementRef)
			{
				if (transform == null)
				{
					transform = NGUITools.AddChild(this.slotGrid.gameObject, this.slotPrefab).transform;
					transform.gameObject.name = achievement.GroupRef.ToString("D3");
				}
				transform.GetComponent<AchieveSlot>().UpdateSlot(achievement, component);
			}
			// Each achievement counts Step - 1 finished steps, and one more when it is Complete.
			// For Step 4 that is 3, or 4 if Complete. The total shown beside it is the number of
			// blueprint records.
			finishedSteps += BlueprintStorage.Instance.Tables.Achievement[achievement.AchivementRef].Step - 1;
			if (achievement.State == AchievementState.Complete)
			{
				finishedSteps++;
			}
			if (this.canRewardSlot == null && achievement.State == AchievementState.Closed)
			{
				this.canRewardSlot = transform;
			}
		}
		this.slotGrid.Reposition();
		base.transform.FindChild("Child/Result/Text").GetComponent<UILabel>().text = string.Format("{0} / {1}", finishedSteps, count);
	}

	public void OnClickClose()
	{
		// Close is ignored until the popup is fully expanded, and it goes through a UI state
		// change rather than a direct hide.
		if (!base.IsExpanded())
		{
			return;
		}
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	private void OnNavigateBack()
	{
		this.OnClickClose();
	}
}
