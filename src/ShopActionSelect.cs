/*
 * Makes selecting a shop the default action for any shop target; running it clears the selection
 * and plays the one-shot select effect.
 */
using Core;
using UnityEngine;

/// <summary>
/// 상점 선택창 표시 Action
/// </summary>
public class ShopActionSelect : TargetActionBase
{
    public ShopActionSelect() : base(ActionButtonID.ShopSelect)
    {
    }

    public override ITargetAction New()
    {
        return new ShopActionSelect();
    }

    /// <summary>
    /// No town or shop-state check: any shop target gets this action.
    /// </summary>
    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.Shop)
        {
            SetActionRunAsDefault();
        }

        if (state != ActionState.Unavailable)
        {
            context = new UIContextActionButton(inputTarget);
        }

        return state;
    }

    private void PlayTouchVFX()
    {
        ManagerBase<UIManager>.Instance.DeselectObject();
        SceneHelper.SelectVFX.PlayOnce(context.target);
    }

    /// <summary>
    /// Every path ends in PlayTouchVFX, so the ShopData lookup in the player's own town does not
    /// change what happens.
    /// </summary>
    public override void Run()
    {
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            var shopData = ManagerBase<DataManager>.Instance.GetBuilding(context.identity.instanceID) as ShopData;
            if (shopData == null)
            {
                PlayTouchVFX();
                return;
            }
        }

        PlayTouchVFX();
    }
}
