/*
 * A tooltip for editing the text on a name plate controlled by ctrl. When shown, it sets up the
 * title, the character limit, the counter and the placeholder, and disables OK. Typing enables OK
 * only for non-empty text that differs from the current plate text. On OK the text is checked
 * against the name filter, and newlines are turned into spaces. The text is then sent to the
 * server, and the UI goes back to the basic state.
 */
using UnityEngine;

public class NamePlateWidget : PopupBaseTooltip 
{
    public UIInput uiInput;

    public NamePlateController ctrl = null;

    // Unity instance methods

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.FindChild("Child"));
    }

    // PopupBaseTooltip overrides

    protected override void OnUpdateView()
    {
        viewTransform.Find("Title/Label").GetComponent<UILabel>().text = ctrl.GetData().ArtifactRef.L10N().ExtName;

        uiInput.selectAllTextOnFocus = false;
        uiInput.characterLimit = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.NamePlateTextLengthMax);
        uiInput.transform.Find("Count").GetComponent<UILabel>().text = uiInput.value.Length.ToString() + "/" + uiInput.characterLimit.ToString();

        // OK starts disabled on every refresh and is enabled only by OnInputChange.
        viewTransform.FindChild("OK").GetComponent<TButtonEnabler>().enableButton = false;

        // The placeholder shows the existing plate text, or a tutorial prompt when the plate has
        // none.
        if (string.IsNullOrEmpty(ctrl.GetData().NamePlateDesc)) {
            uiInput.defaultText = StringUtil.GetUIString("Tutorial_ClickHere");
        }
        else {
            uiInput.defaultText = ctrl.GetData().NamePlateDesc;
        }
    }

    // NamePlateWidget methods

    // Event receivers

    public void OnInputChange()
    {
        if (!IsExpanded()) { return; }

        uiInput.transform.Find("Count").GetComponent<UILabel>().text = uiInput.value.Length.ToString() + "/" + uiInput.characterLimit.ToString();
        // For example, with the plate reading "Farm", typing "Farm" keeps OK disabled and "Farm2"
        // enables it.
        viewTransform.FindChild("OK").GetComponent<TButtonEnabler>().enableButton = (uiInput.value.Length != 0 && uiInput.value != ctrl.GetData().NamePlateDesc);
    }

    public void OnClickOK()
    {
        if (!IsExpanded()) { return; }

        // Empty text is ignored here as well, since the OK handler can be called with the button
        // disabled.
        if (uiInput.value.Length == 0) { return; }

        System.Collections.Generic.List<string> loadedFilter = DataHelper.LoadNameFilter();
        bool canUseName = DataHelper.CanUseName(uiInput.value, loadedFilter);
        if (!canUseName)
        {
            WidgetManager.Instance.Alert(AlertMessageType.Prohibition, "Alert_Filter_Words");
            return;
        }

        string text = uiInput.value.Replace("\n", " "); // newline -> space

        NetworkHelper.SendNamePlateTextChange((int)ctrl.GetData().ArtifactID, text);

        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    public void OnClickClose()
    {
        if (!IsExpanded()) { return; }
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    void OnNavigateBack()
    {
        OnClickClose();
    }
}
