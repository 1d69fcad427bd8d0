/*
 * Shared base for tutorial cutscenes. It holds the NPC, building, item and theme shop reference
 * numbers the tutorials look up, flags for the HUD parts a tutorial has revealed, and helpers to
 * reveal or hide those parts. It also keeps at most one hint animation coroutine running through
 * StartAnim and StopAnim, and checks the basic conditions for playing. Movie prefabs can be loaded
 * either as an awaited coroutine or fire-and-forget.
 */
using QuavaRix.Blueprint;
using UnityEngine;
using System.Collections;
using QuavaRix;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public abstract partial class TutorialBase  : NTAgentHelper 
{
	public static Vector3 NpcTownPos1 = new Vector3(-16f, 0f, 49f);
	public static Vector3 NpcTownPos2 = new Vector3(-45f, 0f, 46f);

	public const int NpcRefID_TrainStation = 1000;
	public const int NpcRefID_HairDesigner = 1371;
	public const int NpcRefID_Tent = 2004;
	public const int NpcRefID_Sailor = 1370;
	public const int NpcRefID_Wiz = 2001;//위즈
	public const int NpcRefID_Pierre = 1053; // 장인 피에르 
	public const int NpcRefID_El = 5000;  // 엘
	public const int NpcRefID_Kyle = 2007; // 카일

	// 선술집 
	public const int FactoryRefID_ForageMixer = 1011;
	// 빵집 
	public const int FactoryRefID_Bakery = 1012;
	// 손수레
	public const int FieldDecoRefID_Cart = 55001;

	// 목장.
	public const int SiteRefID = 1013;

	// 밀 
	public const int ItemRefID_Wheat = 20101;
	// 옥수수
	public const int ItemRefID_Corn = 20100;
	// 빵
	public const int ItemRefID_Bread = 20120;
	// 세발모시조개
	public const int ItemRefID_ShellFish = 30012;
	// 젖소 
	public const int LivestockRefID_Cow = 5955;
	// 젖소 사료
	public const int ItemRefID_CowFeed = 20122;
	// 목장 시설
	public const int PropRefID_Farm = 1009;
	/// <summary>
	/// Same value as RanchRefID, declared further down; C# constants may refer forward.
	/// </summary>
	public const int PropRefID_Ranch = RanchRefID;


	// 빵집 튜토리얼 id
	public const int bakeryTutorialID = 102;


	public const int RanchRefID = 1008;
	// 배 justitem_boat_01
	public const int BoatItemRefID = 9411; // 배 아이템
	// 테마숍 관련 상수
	public const int ThemeShopRefId = 1;
	/// <summary>
	/// Used by the theme shop tutorial: ThemeShopRefId is the shop forced active, this is the item
	/// counted, and ThemeShopItemCount is the count that lets the tutorial run without a ticket.
	/// </summary>
	public const int ThemeShopItemRefId = 58163;
	public const int ThemeShopRewardRefId = 1;
	public const int ThemeShopItemCount = 20;
	public const int ClosetRefID = 80018;
	public const int EquipmentRefID = 19031; // 미끼상자

	public const int FishingFloatRefId = 20219;
	// 퀘스트 id
	public const int QuestRefID = 20000;
	/// <summary>
	/// Handle of the single running hint animation; null when none is running.
	/// </summary>
	Coroutine animCoroutine = null;
	protected int animIdx = 2;
	/// <summary>
	/// Each Show method sets its flag, and HideWidgets clears all four.
	/// </summary>
	public bool showHudShopButton = false;
	public bool showHudSocialButton = false;
	public bool showHudBackMyTownButton = false;
	public bool showHudQuest = false;

	public void ShowShopButton() {
		showHudShopButton = true;
        MainHUDWidget mainHUD = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
		mainHUD.ShowShopButton();
	}

	public void ShowSocialButton() {
		showHudSocialButton = true;
        ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Social, 0);
        ManagerBase<UIManager>.Instance.SetPanelOffset(Vector2.zero);
        MainHUDWidget mainHUD = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
        mainHUD.ShowSocialButton();
    }

	public void ShowHomeButton() {
        showHudBackMyTownButton = true;
		MainHUDWidget mainHUD = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
		mainHUD.ShowBackMyTownButton();
	}

	public void ShowQuestWidget() {
        showHudQuest = true;
		ManagerBase<WidgetManager>.Instance.ShowWidget("Quest Widget");
	}

	public void HideWidgets() {
        showHudShopButton = false;
		showHudSocialButton = false;
        showHudBackMyTownButton = false;
        showHudQuest = false;
		MainHUDWidget mainHUD = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
		mainHUD.ShrinkBottom(false);

		ManagerBase<UIManager>.Instance.HideSideWidgets(true, false);
	}

	public void StartAnim(IEnumerator playAnimation) {
		// A request while an animation is already running is ignored, so call StopAnim before
		// starting another.
		if (animCoroutine == null) {
			animCoroutine = PlayAndWait(playAnimation) as Coroutine;
		}
	}

	public void StopAnim() {
		if (animCoroutine != null) {
			StopRoutine(animCoroutine);
			animCoroutine = null;
		}

		// The Finger and Effect widgets are hidden even when no coroutine was running.
		ManagerBase<WidgetManager>.Instance.HideWidget("Finger Widget");
		ManagerBase<WidgetManager>.Instance.HideWidget("Effect Widget");
	}

    /// <summary>
    /// Playable only with an avatar loaded, the town configured, and the player in their own town;
    /// subclasses may override this.
    /// </summary>
    public virtual bool IsCanPlay() {
        return
            ManagerBase<DataManager>.Instance.GetMyAvatar() != null &&
            GameManager.IsTownConfigured() &&
            ManagerBase<DataManager>.Instance.IsInMyTown();
    }

	public IEnumerator StartMovie(string name) {
		// Dev Scene 이 아닐경우
		if (GameManager.CurrentScene != GameManager.SceneType.Dev) {

			// Nothing plays in the Dev scene. A name such as intro loads Movie/intro.prefab, and a
			// missing prefab ends the coroutine without playing anything.
			string filename = string.Format("Movie/{0}.prefab", name);
			GameObject prefab = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.GameData, -1, filename);

			if (prefab == null) {
				yield break;
			}
			MovieController movie = GameObject.Instantiate(prefab).GetComponent<MovieController>();

			movie.multiPlay = true;
			// The movie object destroys itself when finished, and this coroutine waits for
			// PlayMovies to complete.
			movie.onFinish = GOAction.New(movie.gameObject).OnLive(()=> {
				GameObject.Destroy(movie.gameObject);
			});
			yield return movie.StartCoroutine(movie.PlayMovies());
		}
	}

	public static void PlayMovie(string name) {
		// Dev Scene 이 아닐경우
		if (GameManager.CurrentScene != GameManager.SceneType.Dev) {
			// Static, unawaited variant: same path and cleanup, but multiPlay is left unchanged
			// and the caller is not blocked.
			string filename = string.Format("Movie/{0}.prefab", name);
			GameObject prefab = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.GameData, -1, filename);

			if (prefab == null) {
				return;
			}
			MovieController movie = GameObject.Instantiate(prefab).GetComponent<MovieController>();

			movie.onFinish = GOAction.New(movie.gameObject).OnLive(()=> {
				GameObject.Destroy(movie.gameObject);
			});
			movie.StartCoroutine(movie.PlayMovies());
        }
    }
}
