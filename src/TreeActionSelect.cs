/*
 * Makes selecting any tree the default action; running it clears the current selection and plays
 * the one-shot select effect on the tree.
 */
using Core;
using UnityEngine;

public class TreeActionSelect : TargetActionBase
{
    public TreeActionSelect() : base(ActionButtonID.TreeSelect)
    {
    }

    public override ITargetAction New()
    {
        return new TreeActionSelect();
    }

    public override ActionState UpdateTarget(InputTarget inputTarget)
    {
        SetActionUnavailable();

        if (inputTarget.idType == IdentifierType.Tree)
        {
            SetActionRunAsDefault();
        }

        // The context is built only when a tree was matched, since Run reads its target.
        if (state != ActionState.Unavailable)
        {
            context = new UIContextActionButton(inputTarget);
        }

        return state;
    }

    public override void Run()
    {
        ManagerBase<UIManager>.Instance.DeselectObject();
        SceneHelper.SelectVFX.PlayOnce(context.target);
    }
}
