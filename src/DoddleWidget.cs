/*
 * Text-entry popup for a comment. When the Ranking Widget is active, the text's length limit comes
 * from a constant, and the text is filtered and submitted to that widget. A counter label shows
 * the current length against the limit, for example "12/40".
 */
using System.Collections.Generic;
using UnityEngine;

public class DoddleWidget : PopupBaseType1 {

    public bool isRankingFameHall;
    public UIInput inputDoddle;

    bool isOpened;
    List<string> chatFilter = new List<string>();

    protected override void Start() {
        chatFilter = ManagerBase<DataManager>.Instance.GetChatFilter();

        base.Start();

        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnUpdateView() {

        // Rechecked on every view update, so the limit follows whether the Ranking Widget is open
        // now.
        isRankingFameHall = ManagerBase<WidgetManager>.Instance.IsWidgetActive("Ranking Widget") ? true : false;

        if (isRankingFameHall) {
            inputDoddle.characterLimit = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.FameHallCommentTextLengthMax);
        }

        inputDoddle.transform.Find("Edit/Label").GetComponent<UILabel>().text
            = inputDoddle.label.text.Length.ToString() + "/" + inputDoddle.characterLimit.ToString();
    }

    protected override void OnBeginShrink() {
    }

    public void OnClickDoddleChange() {
        // Single use: isOpened is set once a non-empty comment is submitted and never reset, so
        // later clicks do nothing.
        if (isOpened) {
            return;
        }

        string input = inputDoddle.value;
        if (string.IsNullOrEmpty(input)) {
            return;
        }
        isOpened = true;

        // Chat filter words are applied before submitting.
        string output = DataHelper.ApplyFilter(input, chatFilter);

        // Checks the Ranking Widget again at submit time. If it has closed, the text is dropped
        // and the popup still closes.
        if (isRankingFameHall && ManagerBase<WidgetManager>.Instance.IsWidgetActive("Ranking Widget")) {
            RankingWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<RankingWidget>("Ranking Widget");
            widget.SubmitComment(output);
        }

        OnClickClose();
    }

    public void OnSubmitDoddle() {
        if (!IsExpanded()) {
            return;
        }

        // Enter-key text is replaced first, so the counter measures the cleaned value.
        inputDoddle.value = GUIUtil.ReplaceEnterKeyString(inputDoddle.value);

        inputDoddle.transform.Find("Edit/Label").GetComponent<UILabel>().text
            = inputDoddle.value.Length.ToString() + "/" + inputDoddle.characterLimit.ToString();
    }

    public void OnClickClose() {
        if (!IsExpanded()) {
            return;
        }
        Hide();
    }

    void OnNavigateBack() {
        OnClickClose();
    }
}
