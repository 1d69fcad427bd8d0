/*
 * Keeps a nine-slot bingo board in the town in step with the player's bingo boxes, and adds a lock
 * icon, a curtain and a bird marker depending on level and box state. World events drive it:
 * TOWN_CONFIGURED picks up the avatar data and raises its BingoChanged flag, and the next Update
 * consumes the flag by rebuilding the slots, the action mark and the expiry timer. In another
 * character's town the board instead shows every slot filled and clears the mark and timers. Each
 * slot rebuild releases the combined slot mesh and recombines it once the board animation has
 * stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// CueBirdNest and TraitTimeTrigger are fetched with plain GetComponent and used without null
/// checks, so they must sit on this same GameObject.
/// </summary>
[RequireComponent(typeof(TraitTouchable))]
public class BingoBoard : MonoBehaviour, EventListener
{
    /// <summary>
    /// Markers for boxes not yet opened, indexed 0 to 8 in the same order as enoughSlots; both
    /// lists need at least nine entries because UpdateSlots indexes them up to 8.
    /// </summary>
    public List<Transform> notEnoughSlots;
    /// <summary>
    /// Markers shown for opened boxes.
    /// </summary>
    public List<Transform> enoughSlots;
    /// <summary>
    /// Merges the visible slot papers into one mesh; released before slot visibility changes and
    /// combined again afterwards by CombineSlot.
    /// </summary>
    public MeshCombiner slotPaperCombiner;
    public Transform curtain;

    /// <summary>
    /// Set only in the player's own town on TOWN_CONFIGURED; null elsewhere, which keeps Update
    /// from touching the slots.
    /// </summary>
    private MyAvatarData avatarData;
    private CueBirdNest birdNest;
    /// <summary>
    /// Lock icon spawned into the scene FX group rather than under this object, so OnEnable and
    /// OnDisable mirror its activity and it is destroyed explicitly.
    /// </summary>
    private GameObject levLock;

    private void Start()
    {
        GOHelper.GetComponent<Identity>(this.gameObject).instanceID.idType = IdentifierType.BingoBoard;

        birdNest = this.GetComponent<CueBirdNest>();
        // Registration is undone in OnDestroy; events arrive through OnMessage.
        ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
    }

    private void OnDestroy()
    {
        ManagerBase<WorldEventManager>.Instance.RemoveEventListener(this);
        DestroyLevelLock();
    }

    private void OnEnable()
    {
        if (levLock != null)
        {
            levLock.SetActive(true);
        }
    }

    private void OnDisable()
    {
        // Outside the town scene the lock is left in its current state when the board is disabled.
        if (GameManager.IsTownScene() == false)
        {
            return;
        }

        if (levLock != null)
        {
            levLock.SetActive(false);
        }
    }

    private void EmptySlots()
    {
        for (int i = 0; i < notEnoughSlots.Count; ++i)
        {
            notEnoughSlots[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < enoughSlots.Count; ++i)
        {
            enoughSlots[i].gameObject.SetActive(false);
        }
    }

    private void UpdateSlots()
    {
        // Released first so the combiner does not hold slot meshes while their visibility is
        // switched.
        slotPaperCombiner.Release();
        EmptySlots();

        if(avatarData.Bingo != null)
        {
            if (avatarData.Bingo.BoxList != null)
            {
                // Sorting by BoxNo ascending lets list position j map directly to slot i; the slot
                // follows the position, not the BoxNo value, so boxes numbered 2, 5 and 9 fill
                // slots 0, 1 and 2.
                avatarData.Bingo.BoxList.Sort(
                    (obj2, obj1) => (obj2.BoxNo - obj1.BoxNo));
            }

            // i walks all nine slots while j walks the boxes; with four boxes, slots 0 to 3 show
            // opened or unopened markers and slots 4 to 8 stay hidden. With no Bingo at all every
            // slot stays hidden from EmptySlots.
            for (int i = 0, j = 0; i < 9; ++i)
            {
                if (avatarData.Bingo.BoxList != null && j < avatarData.Bingo.BoxList.Count)
                {
                    BingoBox box = avatarData.Bingo.BoxList[j];
                    enoughSlots[i].gameObject.SetActive(box.BoxState == BingoBoxState.Opened);
                    notEnoughSlots[i].gameObject.SetActive(box.BoxState != BingoBoxState.Opened);
                    ++j;
                }
                else
                {
                    enoughSlots[i].gameObject.SetActive(false);
                    notEnoughSlots[i].gameObject.SetActive(false);
                }
            }
        }

        // Cancels a CombineSlot still waiting from an earlier change so only the latest visibility
        // is combined.
        StopAllCoroutines();
        StartCoroutine(CombineSlot());
    }

    private void UpdateOrderTownSlots()
    {
        slotPaperCombiner.Release();
        EmptySlots();
        for (int i = 0; i < 9; ++i)
        {
            enoughSlots[i].gameObject.SetActive(true);
        }
        StartCoroutine(CombineSlot());
    }

    private IEnumerator CombineSlot()
    {
        // Only an active child Animation is found; combining waits until it stops playing, then
        // one more frame.
        Animation anim = this.GetComponentInChildren<Animation>(false);
        while (anim != null && anim.isPlaying == true)
        {
            yield return null;
        }

        yield return null;
        slotPaperCombiner.Combine();
    }

    private void Update()
    {
        // 타운 내 이외의 장소
        if (GameManager.IsTownActive() == false)
        {
            return;
        }

        // 해외의 다른 장소
        if (GameManager.CurrentScene != SceneType.Outdoor)
        {
            return;
        }

        // Also covers another character's town, where avatarData is null.
        if (avatarData == null)
        {
            return;
        }

        // 아바타 정보에 변경이 있으면 슬롯 코인을 업데이트.
        if (ManagerBase<DataManager>.Instance.IsInMyTown() == false)
        {
            return;
        }

        // The flag is cleared only after all three refreshes, so each change causes one refresh
        // until something sets it true again.
        if (avatarData.BingoChanged)
        {
            UpdateSlots();
            CheckActionMark();
            UpdateTimeCheck();
            avatarData.BingoChanged = false;
        }
    }

    private int GetResidentLevel()
    {
        // In the own town the player's avatar level counts, elsewhere the visited resident's
        // level.
        return ManagerBase<DataManager>.Instance.IsInMyTown() == true ?
            ManagerBase<DataManager>.Instance.GetMyAvatar().Level :
            ManagerBase<DataManager>.Instance.GetResident().Level;
    }

    private void UpdateCurtain()
    {
        int level = BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.Bingo);
        // Example: permit level 10 with resident level 7 shows the curtain; at level 10 it hides.
        curtain.gameObject.SetActive(GetResidentLevel() < level);
    }

    private void CheckActionMark()
    {
        // Stays false outside the own town, so the marker is removed there.
        bool show = false;
        if (ManagerBase<DataManager>.Instance.IsInMyTown() == true)
        {
            if (avatarData == null)
            {
                // These early returns leave the marker as it was instead of hiding it.
                return;
            }

            Bingo bingoState = avatarData.Bingo;
            if (bingoState == null)
            {
                return;
            }

            // Becomes true when any box or any line is still Closed; a null list is simply
            // skipped.
            bool isClosedSlot = false;

            if (bingoState.BoxList != null)
            {
                foreach (BingoBox bbox in bingoState.BoxList)
                {
                    if (bbox.BoxState == BingoBoxState.Closed)
                    {
                        isClosedSlot = true;
                        break;
                    }
                }
            }

            if (bingoState.LineList != null)
            {
                foreach (BingoLine bline in bingoState.LineList)
                {
                    if (bline.LineState == BingoBoxState.Closed)
                    {
                        isClosedSlot = true;
                        break;
                    }
                }
            }

            show = isClosedSlot;
        }

        UpdateActionMark(show);
    }

    private void UpdateActionMark(bool show)
    {
        // 불필요한 연산을 피한다
        if (birdNest.HasBird() == show)
        {
            return;
        }

        var widgetHolder = GOHelper.GetComponent<WidgetHolder>(this.gameObject);
        if (show == true)
        {
            // The locator widget is pinned to this board and the bird lands on the NestSocket
            // child; hiding reverses both.
            var o = widgetHolder.Show("Object Locator Widget") as ObjectLocatorWidget;
            o.attachTo = this.transform;
            birdNest.AppearBird(GOHelper.FindChild(this.gameObject, "NestSocket", false).transform);
        }
        else
        {
            widgetHolder.Hide("Object Locator Widget");
            birdNest.DisappearBird();
        }
    }

    private void DestroyLevelLock()
    {
        if (levLock != null)
        {
            GameObject.Destroy(levLock);
            levLock = null;
        }
    }
    private void UpdateLevelLock()
    {
        // Outside an active town nothing changes, not even an existing lock.
        if (GameManager.IsTownActive() == false)
        {
            return;
        }

        if (ManagerBase<DataManager>.Instance.IsInMyTown() == false)
        {
            DestroyLevelLock();
            return;
        }

        int level = BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.Bingo);
        // Same threshold as the curtain, checked here against the resident's level.
        if (ManagerBase<DataManager>.Instance.GetResident().Level < level)
        {
            if (levLock == null)
            {
                levLock = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_LockA01_Big01",
                    GameManager.Scene.FXGroup.transform);
            }
            // Placed 4.5 units above the board and 0.6 units toward negative Z, and kept inactive
            // while the board itself is inactive.
            levLock.transform.position = this.transform.position + new Vector3(0, 4.5f, -0.6f);
            levLock.gameObject.SetActive(this.gameObject.activeSelf);
        }
        else
        {
            DestroyLevelLock();
        }
    }

    /// <summary>
    /// Reacts to three world events and always returns false.
    /// </summary>
    public bool OnMessage(EventBase msg)
    {
        if (msg is WorldEvent)
        {
            E_WORLD_EVENT type = (E_WORLD_EVENT)msg.MsgType;
            if (type == E_WORLD_EVENT.TOWN_CONFIGURED)
            {
                // 다른 캐릭터의 타운에서 이 빙고를 방문할 때는 DataManager.GetMyAvatar()는 null
                // 타운 정보는 타운 별 고정이므로 다른 캐릭터의 정보도 그냥 보여주면 된다

                if (ManagerBase<DataManager>.Instance.IsInMyTown())
                {
                    // The refresh is deferred to Update through the BingoChanged flag instead of
                    // running here.
                    avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
                    avatarData.BingoChanged = true;
                }
                else
                {
                    // Clearing avatarData stops Update from refreshing; the visited town shows all
                    // nine slots filled, with its timers stopped and no marker.
                    avatarData = null;
                    UpdateOrderTownSlots();
                    UpdateTimeCheck();
                    CheckActionMark();
                }

                UpdateLevelLock();
                UpdateCurtain();
            }
            else if (type == E_WORLD_EVENT.PLAYER_LEVEL_UP)
            {
                UpdateLevelLock();
                UpdateCurtain();
                CheckActionMark();
            }
            else if (type == E_WORLD_EVENT.SCENE_BEFORE_CHANGING)
            {
                // Stops pending expiry checks before the scene changes.
                TraitTimeTrigger tclock = this.GetComponent<TraitTimeTrigger>();
                tclock.StopAll();
            }
        }

        return false;
    }

    private void UpdateTimeCheck()
    {
        // In the own town with bingo data, any earlier trigger is stopped and one new trigger is
        // set for ExpireAt; in every other case all triggers are stopped.
        if (ManagerBase<DataManager>.Instance.IsInMyTown() == true)
        {
            Bingo bingoState = ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo;
            if (null != bingoState)
            {
                this.GetComponent<TraitTimeTrigger>().StopAll();
                this.GetComponent<TraitTimeTrigger>().Run(
                    ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo.ExpireAt,
                    GOAction.New(gameObject).
                    OnLive(
                        () =>
                        {
                            // When it fires, a bingo open request is sent if the bingo data is
                            // gone or its ExpireAt lies before the network clock's Now; otherwise
                            // nothing is sent.
                            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo == null)
                            {
                                NetworkHelper.SendBingoOpen();
                            }
                            else
                            {
                                if (ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo.ExpireAt <
                                    ManagerBase<NetworkManager>.Instance.Now)
                                {
                                    NetworkHelper.SendBingoOpen();
                                }
                            }
                        }
                    ));
                return;
            }
        }

        this.GetComponent<TraitTimeTrigger>().StopAll();
    }
}
