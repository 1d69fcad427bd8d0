using UnityEngine;
using QuavaRix.Blueprint;

/// <summary>
/// Tooltip of a prop (factory, farm, ranch, field decoration or specialty maker) shown over the
/// slot that was pressed: its name and description. It closes by itself after autoCloseInSec
/// (never when 0).
/// </summary>
public class TooltipPropAction : PopupBaseTooltip
{
    private Transform target;
    private IdentifierType idType;
    private int refID;
    private bool isShowShortCut;
    private float autoCloseInSec;
    private float timer;

    public void UpdateView(int refId, Transform target, IdentifierType type, bool isShowShortCut = true, float autoCloseInSec = 2.0f)
    {
        this.target = target;
        this.refID = refId;
        this.idType = type;
        this.isShowShortCut = isShowShortCut;
        this.autoCloseInSec = autoCloseInSec;
        this.timer = 0f;

        SetupViewTransform(transform.Find("Child"));
        Expand();
    }

    protected override void OnUpdateView()
    {
        if (target == null)
        {
            Hide();
            return;
        }

        string name = string.Empty;
        string desc = string.Empty;
        switch (idType)
        {
            case IdentifierType.Factory:
                Factory factory = BlueprintStorage.Instance.Tables.Factory[refID];
                if (factory != null)
                    name = factory.L10N().ExtName;
                break;
            case IdentifierType.Farm:
                Farm farm = BlueprintStorage.Instance.Tables.Farm[refID];
                if (farm != null)
                    name = farm.L10N().ExtName;
                break;
            case IdentifierType.Ranch:
                Ranch ranch = BlueprintStorage.Instance.Tables.Ranch[refID];
                if (ranch != null)
                {
                    name = ranch.L10N().ExtName;
                    desc = ranch.L10N().Desc;
                }
                break;
            case IdentifierType.FieldDeco:
                Artifact artifact = BlueprintStorage.Instance.Tables.Artifact[refID];
                if (artifact != null)
                {
                    name = artifact.L10N().ExtName;
                    desc = artifact.L10N().Desc;
                }
                break;
            case IdentifierType.SpecialtyMaker:
                Specialty specialty = BlueprintStorage.Instance.Tables.Specialty[refID];
                if (specialty != null)
                {
                    name = specialty.L10N().ExtName;
                    desc = specialty.L10N().Desc;
                }
                break;
        }

        transform.position = target.position;
        viewTransform.Find("Title").GetComponent<UILabel>().text = name;
        viewTransform.Find("Desc").GetComponent<UILabel>().text = desc;
        // The shortcut to the shop is offered only in the player's own town, outside the tutorial.
        viewTransform.Find("Shortcut").gameObject.SetActive(isShowShortCut && ManagerBase<DataManager>.Instance.IsInMyTown() && !ManagerBase<UIManager>.Instance.IsTutorialMode());
    }

    protected override void OnUpdateState()
    {
        if (target == null || autoCloseInSec <= 0f)
            return;

        timer += Time.deltaTime;
        if (timer >= autoCloseInSec)
        {
            timer = 0f;
            target = null;
            ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Prop Action");
        }
    }
}
