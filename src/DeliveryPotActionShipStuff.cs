/*
 * Makes a tap on a delivery pot open the dragon boat view, unless the avatar's level is below the
 * permit level for boat orders. The action is the default for every delivery pot target and needs
 * no building data.
 */
using QuavaRix.Blueprint;
using Core;
using QuavaRix;

public class DeliveryPotActionShipStuff : TargetActionBase
{
    public DeliveryPotActionShipStuff()
        : base(ActionButtonID.ShipStuff)
    {
    }

    public override ITargetAction New()
    {
        return new DeliveryPotActionShipStuff();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.DeliveryPot)
        {
            SetActionRunAsDefault();
        }

        if (state != ActionState.Unavailable)
        {
            context = new UIContextActionButton(inputTarget);
        }

        return state;
    }

    public override void Run()
    {
        int lockLevel = BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.BoatOrder);
        // Below the permit level, a lock popup on the pot shows its localized name and the
        // required level, and nothing opens.
        if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < lockLevel)
        {
            SceneHelper.SelectVFX.Play(context.target);
            string name = StringUtil.GetUIString("FieldProp_DeliveryPot");
            LevelLockWidget lockWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("LevelLock Widget", context.target.transform) as LevelLockWidget;
            lockWidget.SetUseLevelLimit(lockLevel, name);
            return;
        }

        // The selection is cleared before switching to the GUI view state.
        ManagerBase<UIManager>.Instance.DeselectObject();
        SceneHelper.SelectVFX.PlayOnce(context.target);

        ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("DragonBoat Widget", GUIViewOption.Default));
    }
}
