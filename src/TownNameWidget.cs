/*
 * Lets the player rename their town in a popup text field. OnUpdateView seeds the field with the
 * current name, or with a default built from the avatar's nickname, and sets the length limit and
 * counter. OnInputChange keeps the counter and the OK button in step with the text. OnClickOK
 * filters the name, inserts an automatic line break and sends it before returning to the basic UI
 * state. The input, OK and close handlers ignore calls while the popup is not expanded.
 */
using System.Collections.Generic;
using UnityEngine;

public class TownNameWidget : PopupBaseTooltip
{
    public UIInput uiInput;
    /// <summary>
    /// Index where ApplyLineBreak inserts a newline into names longer than this many characters.
    /// </summary>
    const int lineBreakLimit = 20;

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.FindChild("Child"));
    }

    protected override void OnUpdateView()
    {
        var townName = ManagerBase<DataManager>.Instance.GetTown().Name;
        // An unnamed town shows the localized "Town" string built with the avatar's nickname.
        var value = string.IsNullOrEmpty(townName) ? StringUtil.GetUIString("Town", ManagerBase<DataManager>.Instance.GetMyAvatar().Nickname) : townName;

        uiInput.value = value;
        uiInput.selectAllTextOnFocus = false;
        uiInput.characterLimit = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.TownNameLengthMax);

        uiInput.transform.Find("Count").GetComponent<UILabel>().text = uiInput.value.Length.ToString() + "/" + uiInput.characterLimit.ToString();

        // OK starts disabled, so submitting requires at least one edit to the text.
        viewTransform.FindChild("OK").GetComponent<TButtonEnabler>().enableButton = false;
    }

    public void OnInputChange()
    {
        if (!IsExpanded())
            return;

        int returnKeyCount = GUIUtil.CheckReturnKeyType(uiInput, uiInput.transform.Find("Label").GetComponent<UILabel>().maxLineCount);

		uiInput.transform.Find("Count").GetComponent<UILabel>().text = uiInput.value.Length.ToString() + "/" + uiInput.characterLimit.ToString();

        // OK is enabled only when the text is non-empty and its length differs from the count that
        // CheckReturnKeyType returns for it.
        if(uiInput.value.Length == returnKeyCount)
            viewTransform.FindChild("OK").GetComponent<TButtonEnabler>().enableButton = false;
        else
            viewTransform.FindChild("OK").GetComponent<TButtonEnabler>().enableButton = (uiInput.value.Length == 0) ? false : true;
    }

    public void OnClickOK()
    {
        if (!IsExpanded())
            return;

        if (uiInput.value.Length == 0)
            return;

        List<string> m_ProhibitionList = DataHelper.LoadNameFilter();
        bool canUseName = DataHelper.CanUseName(uiInput.value, m_ProhibitionList);
        if (!canUseName)
        {
            ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_Filter_Words");
            return;
        }
        string finalText = ApplyLineBreak();
        int lineBreakCount = 0;
        for (int i = 0; i < finalText.Length; i++)
        {
            if (finalText[i] == '\n')
                lineBreakCount++;
        }

        // Going over the label's line count only raises an info alert; the name is still sent
        // below.
        if (lineBreakCount > uiInput.label.maxLineCount)
        {
            ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Alert_OverflowTownName");
        }

        NetworkHelper.SendTownNameChange(finalText);

        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    /// <summary>
    /// Names of up to 20 characters, or any that already contain a newline, come back unchanged.
    /// Longer names get a newline at index 20, and a name at or over the character limit is first
    /// cut to the limit minus one, so that the total stays at the limit. With a limit of 30, a
    /// 30-character name becomes 20 characters, a newline and 9 more. The limit must be at least 21
    /// for the insert index to stay in range.
    /// </summary>
    string ApplyLineBreak()
    {
        // Apply auto line break
        if(uiInput.value.Length <= lineBreakLimit)
            return uiInput.value;

        var lineBreakText = string.Empty;
        if (!uiInput.value.Contains("\n") && uiInput.value.Length > lineBreakLimit)
        {
            if(uiInput.value.Length >= uiInput.characterLimit)
            {
                lineBreakText = uiInput.value.Remove(uiInput.characterLimit - 1);
                lineBreakText = lineBreakText.Insert(lineBreakLimit, "\n");
            }
            else
            {
                lineBreakText = uiInput.value.Insert(lineBreakLimit, "\n");
            }
            return lineBreakText;
        }

        return uiInput.value;
    }

    public void OnClickClose()
    {
        if (!IsExpanded())
            return;

        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    void OnNavigateBack()
    {
        OnClickClose();
    }
}
