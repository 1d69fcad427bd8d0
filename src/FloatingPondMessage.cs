/*
 * Runs the pond-fishing alert line and its auto-fishing button. Play and Hide change the message
 * only when the alert type differs from the one last recorded. The button shows the avatar's
 * auto-fishing ticket count. Clicking it opens the ticket shop, stops auto mode, or starts
 * AutoPondFishing, which picks a random spot in the pond and enters the pond fishing state either
 * at once or after walking there. The walk's callbacks look this widget up again by name to read
 * isAutoMode.
 */
using System;
using QuavaRix;
using UnityEngine;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

public class FloatingPondMessage : MonoBehaviour
{
    #region Properties

    private const int autoFishingTicketRef = 3003;
    private const string enableAuto = "Fishing_BtAuto2On";
    private const string disableAuto = "Fishing_BtAuto2Off";
    /// <summary>
    /// Last alert type applied; Play and Hide compare against it to skip repeats.
    /// </summary>
    private PondAlertMessageType msgType;

    private Transform translationT;
    private UILabel messageLabel;

    public bool isAutoMode;
    private int ticketCount;

    #endregion

    #region Mono
    private void Awake()
    {
        translationT = this.transform.Find("Child");
        messageLabel = translationT.Find("Message").GetComponent<UILabel>();

    }

    void Start()
    {
        UpdatePondFishingAuto();
    }

    void UpdatePondFishingAuto()
    {
        // Re-read on each refresh, so the label and sprite follow purchases and use.
        ticketCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefType(TicketType.PondFishingAuto, null);
        transform.Find("Child/R/ButtonAuto").GetComponent<UIButton>().isEnabled = true;
        transform.Find("Child/R/ButtonAuto/Label").GetComponent<UILabel>().text = ticketCount.ToNumberString();
        transform.Find("Child/R/ButtonAuto/Label").GetComponent<UILabel>().color = ticketCount > 0 ? new Color32(255, 255, 255, 255) : new Color32(255, 0, 0, 0);
        transform.Find("Child/R/ButtonAuto/Rotate").GetComponent<UISprite>().spriteName = ticketCount > 0 ? enableAuto : disableAuto;

        transform.Find("Child/R/ButtonAuto/Rotate").GetComponent<TweenRotation>().ResetToBeginning();
		// Restarts the rotation tween with forward set to false; AutoPondFishing plays it forward
		// while auto mode runs.
		transform.Find("Child/R/ButtonAuto/Rotate").GetComponent<TweenRotation>().Play(false);

        var mainHUD = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
        // Hidden only while the main HUD widget exists and its sub menu is active.
        ShowAutoButton(mainHUD == null || !mainHUD.GetSubMenu().IsActive());
    }

    public bool isShowAuto()
    {
        return transform.Find("Child/R/ButtonAuto").gameObject.activeSelf;
    }

    private void OnDisable()
    {
        // Disabling destroys the widget outright.
        UnityEngine.Object.Destroy(this.gameObject);
    }

    #endregion

    #region Methods

    public void Play(PondAlertMessageType type, string stringID)
    {
        //確認一樣再執行 避免關掉後不會被執行到
        if (msgType == type)
            return; 

        msgType = type;
        var message = StringUtil.GetUIString(stringID);
        messageLabel.text = message;

        if(msgType == PondAlertMessageType.CutCoil)//切割線特別放這
            messageLabel.color = Color.red;
        else
            messageLabel.color = Color.yellow;
    }

    public void Hide(PondAlertMessageType type)
    {
        // A Hide for the type already recorded is ignored. Any other type is recorded and clears
        // the text, so a later Play of that same type is skipped as well.
        if (msgType == type)//不確認會提前關掉
            return;

        msgType = type;
        messageLabel.text = string.Empty;
    }

    public PondAlertMessageType GetPondAlertMsgType()
    {
        return msgType;
    }

    public void ShowAutoButton(bool isShow)
    {
        transform.Find("Child/R/ButtonAuto").gameObject.SetActive(isShow);
    }

    #endregion

    public void OnClickAutoFishing()
    {
        ticketCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefType(TicketType.PondFishingAuto, null);

        // With no tickets the shop opens instead, and its nextFunc refreshes this button whenever
        // the shop invokes it.
        if (ticketCount == 0)
        {
            ManagerBase<UIManager>.Instance.ChangeToGUIView("Ticket Shop Widget", GUIViewOption.Default, (widget) =>
            {
                (widget as TicketShopWidget).ShopType = TicketShopType.PondFishingAuto;
                (widget as TicketShopWidget).nextFunc = () =>
                {
                    UpdatePondFishingAuto();
                };
            });
            return;
        }

        PlayerCharacter myAvatar = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();

        UIStatePondFishing uiState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePondFishing;
        // While the fishing state refuses cancellation, the click is ignored whether auto mode is
        // on or off.
        if (uiState != null && !uiState.CanCancelFishing())
        {
            return;
        }


        // Turning auto off refreshes the button first; then the fishing state cancels auto fishing
        // or, outside that state, any path move stops.
        if (isAutoMode)
        {
            isAutoMode = false;
            UpdatePondFishingAuto();
            if (uiState != null)
            {
                uiState.ForceCancelAutoFishing();
            }
            else
            {
                myAvatar.StopPathMove(false);
            }
        }


        else
        {
            AutoPondFishing();
        }
    }

    public void AutoPondFishing()
    {
        UpdatePondFishingAuto();

        // Out of tickets: the shop opens without a refresh callback and auto mode is cleared.
        if (ticketCount <= 0)
        {
            ManagerBase<UIManager>.Instance.ChangeToGUIView("Ticket Shop Widget", GUIViewOption.Default, (widget) => 
            {
                (widget as TicketShopWidget).ShopType = TicketShopType.PondFishingAuto;
            });
            isAutoMode = false;
            return;
        }

        isAutoMode = true;
        transform.Find("Child/R/ButtonAuto/Rotate").GetComponent<TweenRotation>().Play(true);

        Vector3 waterCenter = GameManager.Scene.Ground.GetComponent<Ground>().pond.transform.Find("WaterCollider").position;
        // The spot lies within 3 units in x and 2.5 in z of the water collider's position and is
        // then projected to ground height.
        Vector3 finalV = new Vector3(waterCenter.x + UnityEngine.Random.Range(-3f, 3f), waterCenter.y, waterCenter.z + UnityEngine.Random.Range(-2.5f, 2.5f));
        Vector3 finalPos = MathFunctions.GetRayCastPhysicPosByPhysicPos(true, finalV, LayerDef.maskForGroundHeight);

        //自動釣魚
        PlayerCharacter playerC = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        Pond pond = GameManager.Scene.Ground.GetComponent<Ground>().pond;
        // Distance is measured to the nearest point on the pond collider's bounding box; within
        // 1.5 units fishing starts with no walk.
        Vector3 myAvatarClosePoint = pond.GetComponentInChildren<Collider>().ClosestPointOnBounds(playerC.transform.position);

        // The fishing state takes its spawn point from the Pond found in the scene, separate from
        // the Ground's pond used for distance.
        Pond pondInstance = UnityEngine.Object.FindObjectOfType(typeof(Pond)) as Pond;

        // 判斷距離
        float dist = Vector3.Distance(playerC.transform.position, myAvatarClosePoint);
        if (dist < 1.5f)
        {
            var fxObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, 0, "FX_FishingSpot", null);
            fxObj.transform.position = finalPos;
            ManagerBase<UIManager>.Instance.ChangeState(new UIStatePondFishing(fxObj, pondInstance.pondFishSpawnPoint.position));
        }
        else
        {
            playerC.MoveTo(finalPos, 1.0f,
                new Core.Action(() =>
                {
                    FloatingPondMessage widget = ManagerBase<WidgetManager>.Instance.GetWidget<FloatingPondMessage>("Floating Pond Message");
                    // Rechecked on arrival because the walk takes time: pond fishing must have
                    // started in town, auto mode must still be on, and the UI must be back in the
                    // Normal state.
                    if (ManagerBase<DataManager>.Instance.GetTown().IsPondFishingStarted() && widget != null && widget.isAutoMode && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal)
                    {
                        var fxObj = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, 0, "FX_FishingSpot", null);
                        fxObj.transform.position = finalPos;
                        ManagerBase<UIManager>.Instance.ChangeState(new UIStatePondFishing(fxObj, pondInstance.pondFishSpawnPoint.position));
                    }
                }),
                new Core.Action(() =>
                {
                    FloatingPondMessage widget = ManagerBase<WidgetManager>.Instance.GetWidget<FloatingPondMessage>("Floating Pond Message");
                    // The second action passed to MoveTo clears auto mode and refreshes the button
                    // if the named widget is still in auto mode.
                    if (widget != null && widget.isAutoMode)
                    {
                        isAutoMode = false;
                        UpdatePondFishingAuto();
                    }
                })
                );
        }
    }
}
