/*
 * Throws a fishing float at a chosen water target. TryFishing checks that the float item is in
 * storage and offers a crystal payment if it is not. DoFishing then walks the player to a standing
 * point from FindShortMoveToPosition, turns toward the target, sends the fishing request and
 * starts the casting state on the reply. Enter sets the total time from the avatar's fishing
 * grade, and Update fills a countdown gauge above the player once the rod can start timing.
 */
using System;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class UIStateFishingFloatThrow : UIStateBase
{
    int fishingFloatRefID;
    float fishingTime;
    UISlider gaugeSlider;
    UILabel gaugeTime;
    float totalProgressTime;

    short targetCount;
    short workedCount;

    public bool isSelectedTarget = false;

    public UIStateFishingFloatThrow( GameObject target, int fishingFloatRefID )
        : base(UIState.FishingFloatThrow)
    {
        this.fishingFloatRefID = fishingFloatRefID;
    }

    public override void Enter()
    {
        ManagerBase<WidgetManager>.Instance.HideWidget("Dialog Widget");
        ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkBottom(true);
        ManagerBase<UIManager>.Instance.HideSideWidgets(false, false);
        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Pop-UP", 0.5f, false);
        ManagerBase<DialogManager>.Instance.ResetRangeEvents();

        var fishingGradeTable = BlueprintStorage.Instance.Tables.FishingGrade;
        var customerData = ManagerBase<DataManager>.Instance.GetMyAvatar().GetFishingGrade();
        var fishingGradeData = fishingGradeTable[customerData];

        // The gauge span is the grade's nibble and pull times plus a fixed 3 seconds; e.g. 2 and 5
        // give 10, so the slider reads 0.5 after 5 seconds.
        totalProgressTime = fishingGradeData.FishNibbleTime + fishingGradeData.FishPullTime + 3f;
    }

    public override void Leave()
    {
        ManagerBase<UIManager>.Instance.DeselectObject();

        base.Leave();
    }

    public override void Update()
    {
        base.Update();

        // The gauge is looked up every frame until the rod reports it can start timing, and
        // fishingTime only starts counting after that.
        if( gaugeSlider == null ) {

            var player = PlayerHelper.GetPlayer();

            if( player.fishingrod != null && player.fishingrod.CanFishTimeStart() ) {
                AvatarLocatorWidget avatarLocatorWidget = player.GetComponent<CharacterWidgetHolder>().Show("Avatar Locator Widget") as AvatarLocatorWidget;

                gaugeSlider = avatarLocatorWidget.fishingSlider;
                gaugeSlider.gameObject.SetActive(true);
                gaugeSlider.Set(0, true);

                gaugeTime = gaugeSlider.GetComponentInChildren<UILabel>();
            }
        }

        if( gaugeSlider != null ) {

            fishingTime += Time.deltaTime;
            gaugeSlider.value = (fishingTime/totalProgressTime);

            // Clamping at zero lets the exact comparison below match once fishingTime passes
            // totalProgressTime, so the gauge is hidden instead of showing a negative countdown.
            float time = Mathf.Max(totalProgressTime - fishingTime, 0);  

            if( time == 0) { 
                gaugeSlider.gameObject.SetActive(false);
            } else {
                gaugeTime.text = time.ToNumberString("N2") + StringUtil.GetUIString("Time_Sec");
            }
        }
    }

    Vector3 FindShortMoveToPosition(Vector3 playerPos, Vector3 fishingSpot)
    {
        bool isOutdoor = ManagerBase<DataManager>.Instance.IsOutdoor();

        Vector3 resultPos = fishingSpot;

        // Steps back from the spot toward the player by 1.5, 3.0 and 4.5 units, keeping the last
        // step that is still river or sea and stopping at the first land cell; e.g. water at 1.5
        // and land at 3.0 returns the 1.5 point, and land at 1.5 returns the spot itself.
        for( int loopCount = 1; loopCount <= 3; loopCount++ ) {

            Vector3 movePos = fishingSpot + Vector3.Normalize(playerPos - fishingSpot) * 1.5f * loopCount;
            GridPos gridPos = MathFunctions.GetGridPosByPhysicPos(isOutdoor, movePos);
            Grid grid = ManagerBase<GridSystem>.Instance.GetGrid(isOutdoor, gridPos);

            bool isRiver = grid.TestGridAttribute(GridAttributes.MatRiver);
            bool isSea = grid.TestGridAttribute(GridAttributes.MatSea);

            // not river or not sea
            if( !isRiver && !isSea ) {
                break;
            }

            // river or sea
            resultPos = movePos;
            // Keeps the height at the spot's y, dropping any vertical part of the step.
            resultPos.y = fishingSpot.y;
        }

        return resultPos;
    }

    void DoFishing(GameObject ts)
    {
        if( ts == null ) {
            return;
        }

        // This effect object stays at the target and is handed to the casting state later.
        GameObject fishingSpot = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, 0, "FX_FishingSpot");
        fishingSpot.transform.position = ts.transform.position;

        Vector3 targetPosition = ts.transform.position;

        var playerCharacter = PlayerHelper.GetPlayer();
        // The same action is passed as both the arrival and the failure callback, so casting
        // starts even if the move does not complete.
        var action = new Core.Action(() => {

            JobHelper.Push(() => {
                Core.Action rotateAction = () => {
                    
                    // 낚시 시작하기 전에 타겟들에서 selected를 해제해준다.
                    ManagerBase<UIManager>.Instance.ClearFishingTarget();

                    // 낚시는 투척으로
                    Equipment tool = BlueprintStorage.Instance.Tables.Equipment[21015];
                    CharacterHelper.EquipTool(playerCharacter, tool, true);

                    // 타겟의 위치에 따라 강인지 바다인지 정한다
                    GridPos pos = MathFunctions.GetGridPosByPhysicPos(true, targetPosition);
                    // Habitat is read from the outdoor grid whatever IsOutdoor reports, and any
                    // cell that is not river counts as sea.
                    Grid grid = ManagerBase<GridSystem>.Instance.GetGrid(true, pos);
                    bool isRiver = grid.TestGridAttribute(GridAttributes.MatRiver);
                    FishHabitat habitat = isRiver ? FishHabitat.River : FishHabitat.Sea;

                    NetworkHelper.SendFishing(fishingFloatRefID, habitat, () => {

                        // The casting state starts only in the reply callback, with the first
                        // keepnet entry's fish reference and the effect object spawned above.
                        playerCharacter.ChangeState(new CharacterStateFishingCasting(targetPosition, ManagerBase<DataManager>.Instance.GetMyAvatar().Keepnet[0].FishRef, habitat, fishingSpot));
                    });
                };

                // Turning also uses rotateAction for both outcomes.
                playerCharacter.TurnTo(targetPosition, rotateAction, rotateAction);
            });
        });

        playerCharacter.MoveTo(FindShortMoveToPosition(playerCharacter.transform.position, targetPosition), 0.0f, action, action);
    }

    public void TryFishing(GameObject ts)
    {
        // 타겟 셀렉션을 완료했다는 마킹
        isSelectedTarget = true;

        // item check
        if( 1 > ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(fishingFloatRefID) ) {

            // With fewer than one float in storage, the payment dialog's confirm path fishes
            // anyway and its cancel path returns to the basic state; otherwise fishing starts
            // directly.
            ManagerBase<WidgetManager>.Instance.CrystalPayment( "CrystalPayment_LackGoods" 
                                                              , new MaterialItem {ItemRef = fishingFloatRefID, Count = 1}
                                                              , 0
                                                              , 0
                                                              , GOAction.New(GetUIStateHostage() ).OnLive(() => {
                
                    DoFishing(ts);
                })
                                                              , GOAction.New(GetUIStateHostage() ).OnLive( () => {

                    ManagerBase<UIManager>.Instance.ChangeToBasicState();
                })
            );
        } else {

            DoFishing(ts);
        }
    }
}
