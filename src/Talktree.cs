/*
 * Marks the talk tree with a bird, a locator widget and an animation when the player has something
 * to collect. OnEnable raises the avatar's TalkTreeUpdated flag. Update, in the player's own town
 * outdoors, evaluates IsCollectable only while that flag is set and then clears it, so each raise
 * gives one check. In any other town the mark is hidden every frame.
 */
using UnityEngine;
using QuavaRix;

[RequireComponent(typeof(TraitTouchable))]
[RequireComponent(typeof(CueBirdNest))]
public class Talktree : PhysicalObject, EventListener
{
	private Animation talkAnim;
	private CueBirdNest birdNest;

	protected override void Awake()
	{
		base.Awake();

		if (GameManager.IsTownScene() == false)
		{
			this.enabled = false;
		}
		// The nest and the identity type are set even when the component has just disabled itself.
		this.birdNest = this.GetComponent<CueBirdNest>();
		GOHelper.GetComponent<Identity>(this.gameObject).instanceID.idType = IdentifierType.Talktree;
	}
	
	void Start()
	{
		this.isOutdoor = true;
		ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
	}

	void OnDestroy()
	{
		ManagerBase<WorldEventManager>.Instance.RemoveEventListener(this);
	}
	
	void OnEnable()
	{
		MyAvatarData avatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
		if (avatar != null)
		{
			avatar.TalkTreeUpdated = true;
		}
	}
	
	void Update()
	{
		if (GameManager.IsTownActive() == false)
			return;

		if (GameManager.CurrentScene != SceneType.Outdoor)
			return;

		if (ManagerBase<DataManager>.Instance.IsInMyTown() == false)
		{
			UpdateActionMark(false);
			return;
		}

		MyAvatarData avatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
		if (avatar != null)
		{
			if (avatar.TalkTreeUpdated)
			{
				// After clearing, no re-check happens until something sets TalkTreeUpdated again.
				UpdateActionMark(this.IsCollectable());
				avatar.TalkTreeUpdated = false;
			}
		}
	}

	/// <summary>
	/// Collectable when any achievement is in the Closed state, or when a cloth or furniture
	/// collection reward is enabled; a null achievement list skips only the first test.
	/// </summary>
	bool IsCollectable()
	{
		MyAvatarData avatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
		
		// 수집할 업적이 있는지 여부
		if (avatar.Achievements != null)
		{
			if (avatar.Achievements.Exists(obj => obj.State == AchievementState.Closed))
				return true;
		}
		
		// 수집할 의상이나 가구가 있는지 여부
		if (avatar.EnableRewardClothCollection() || avatar.EnableRewardFurnitureCollection())
			return true;
		
		return false;
	}

	void UpdateAnimation(bool isCollectable)
	{
		if (this.talkAnim == null)
		{
			// The Animation under the child path DRT/SKEL is looked up once and cached.
			this.talkAnim = this.transform.Find("DRT/SKEL").GetComponent<Animation>();
		}

		if (ManagerBase<DataManager>.Instance.IsInMyTown() == true)
		{
			// 마이 마을에 들어있는 경우 새와 말풍선 상황에 따라 알맞게 표시
			if (isCollectable == true)
			{
				this.talkAnim.Play("joy01");
			}
			else
			{
				this.talkAnim.Play("sleep01");
			}
		}
		else
		{
			// 방문한 주민 마을에 들어있는 경우, 새와 말풍선 표시 무관하게 idle 애니메이션 재생
			this.talkAnim.Play("idle01");
		}
	}

	public bool OnMessage(EventBase msg)
	{
		return false;
	}

	private void UpdateActionMark(bool show)
	{
		// The early return means widget, bird and animation change only when the bird's presence
		// flips.
		if (this.birdNest.HasBird() == show)
			return;

		WidgetHolder widgetHolder = GOHelper.GetComponent<WidgetHolder>(this.gameObject);

		if (show == true)
		{
			TalkTreeLocatorWidget leaderWidget = widgetHolder.Show("TalkTree Locator Widget") as TalkTreeLocatorWidget;
			leaderWidget.attachTo = this.transform;

			this.birdNest.AppearBird(GOHelper.FindChild(this.gameObject, "NestSocket").transform);
		}
		else
		{
			widgetHolder.Hide("TalkTree Locator Widget");

			this.birdNest.DisappearBird();
		}

		// In the player's own town, show plays joy01 and hide plays sleep01; in a visited town
		// idle01 plays either way.
		UpdateAnimation(show);
	}

	public bool HasBird()
	{
		return this.birdNest.HasBird();
	}
}
