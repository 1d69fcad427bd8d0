/*
 * Offers the player a survey link and a feedback entry from the avatar's survey list, showing each
 * button only when a matching entry is currently running. Start picks the URLs once, and
 * OnUpdateView only toggles the buttons.
 */
using UnityEngine;
using System;
using QuavaRix;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class SurveyWidget : PopupBaseType1 {
	Transform childView;

	string surveyURL;
	string feedbackURL;

	protected override void Start () {
		base.Start ();

		this.childView = this.transform.Find ("Child");


		List<QuavaRix.Survey> surveyList = ManagerBase<DataManager>.Instance.GetMyAvatar().SurveyList;

		if (surveyList != null && surveyList.Count > 0) {
			foreach (var item in surveyList) {
				if (item.Type == SurveyType.Feedback) {
					// An entry counts as running when both the time since StartAt and the time
					// until EndAt exceed 0 whole seconds. The int cast drops fractions, so 0.7 s
					// after StartAt is not yet running. A later running entry of the same type
					// overwrites an earlier one.
					TimeSpan t1 = DateTime.Now - item.StartAt;
					TimeSpan t2 = item.EndAt - DateTime.Now;
					if ((int)t1.TotalSeconds > 0 && (int)t2.TotalSeconds > 0) {
						this.feedbackURL = item.LinkUrl;
					}
				} else if (item.Type == SurveyType.Survey) {
					TimeSpan t1 = DateTime.Now - item.StartAt;
					TimeSpan t2 = item.EndAt - DateTime.Now;
					if ((int)t1.TotalSeconds > 0 && (int)t2.TotalSeconds > 0) {
						this.surveyURL = item.LinkUrl;
					}
				}
			}
		}

		SetupViewTransform(this.childView);
	}

	protected override void OnUpdateView () {
		childView.Find ("Join").gameObject.SetActive (!string.IsNullOrEmpty(this.surveyURL));
		childView.Find ("OK").gameObject.SetActive (!string.IsNullOrEmpty(this.feedbackURL));
	}

    public void OnClickSurvey()
    {
		Application.OpenURL (this.surveyURL);
        UIManager.Instance.ChangeToBasicState();
    }

    public void OnClickFeedback()
    {
		// Feedback opens a conversation through the adapter; feedbackURL only decides whether its
		// button is shown.
		FunplusAdapter.OpenConversation ();
        UIManager.Instance.ChangeToBasicState();
    }

    public void OnClickClose()
    {
        // Close is ignored while IsExpanded is false.
        if (!IsExpanded())
            return;
        UIManager.Instance.ChangeToBasicState();
    }

    private void OnNavigateBack()
    {
        OnClickClose();
    }
}
