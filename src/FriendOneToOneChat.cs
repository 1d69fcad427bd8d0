/*
 * Offers a chat button for any avatar other than the player's own and, on Run, sends a one-to-one
 * chat proposal to that avatar's ID over the network.
 */
using QuavaRix.Blueprint;
using Core;
using QuavaRix;

public class FriendOneToOneChat : TargetActionBase
{
    public FriendOneToOneChat()
        : base(ActionButtonID.AvatarChat)
    {
    }

    public override ITargetAction New()
    {
        return new FriendOneToOneChat();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.Avatar)
        {
            if (inputTarget.identity.instanceID.id != ManagerBase<DataManager>.Instance.GetMyAvatarID())
            {
                SetActionActive();
            }
        }

        if (state != ActionState.Unavailable)
        {
            context = new UIContextActionButton(inputTarget);
        }

        return state;
    }

    public override void Run()
    {
        // The proposal is sent only from the basic UI state; in any other state the tap is
        // ignored.
        if (ManagerBase<UIManager>.Instance.IsBasicState() == false)
        {
            return;
        }

        NetworkHelper.SendOneToOneChatPropose(context.identity.instanceID.id);
    }
}
