/*
 * Shows an info button for any avatar other than the player's own, and Run opens that avatar's
 * info view. Checking the button also clears the NEW mark on the matching online friend, so the
 * badge goes away as soon as the avatar is targeted.
 */
using System.Collections.Generic;
using QuavaRix.Blueprint;
using Core;
using QuavaRix;

public class FriendActionInfo : TargetActionBase
{
    public FriendActionInfo()
        : base(ActionButtonID.AvatarInfo)
    {
    }

    public override ITargetAction New()
    {
        return new FriendActionInfo();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.Avatar)
        {
            if (inputTarget.identity.instanceID.id != ManagerBase<DataManager>.Instance.GetMyAvatarID())
            {
                SetActionActive();

                // NEW 뱃지를 뺀다
                List<AvatarData> onlineFriendList = ManagerBase<AvatarManager>.Instance.GetOnlineFriends();
                if (onlineFriendList != null)
                {
                    // Friends are matched by avatar ID; an avatar that is not an online friend
                    // leaves nothing to clear.
                    AvatarData avatarData = onlineFriendList.Find(delegate(AvatarData a) { return a.ID == inputTarget.identity.instanceID.id; });
                    if (avatarData != null)
                    {
                        if (avatarData.IsNew)
                            avatarData.IsNew = false;
                    }
                }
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
        ManagerBase<UIManager>.Instance.ShowAvatarInfo(context.identity.instanceID.id);
    }
}
