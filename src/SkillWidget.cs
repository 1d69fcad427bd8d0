/*
 * Popup that holds the skill board and the exchange view as two tabs and keeps one of them visible
 * and refreshed. Tab buttons and view children are named by tab index ("0", "1"), so ChangeTab
 * matches them by name: it flips the On/Off art, activates the matching view, stores the index and
 * rebuilds that view. A refresh from the base popup or from RefreshView rebuilds only the current
 * tab.
 */
using UnityEngine;

public class SkillWidget : PopupBaseType1 {
    public enum SkillTab { Skill = 0, Exchange }

    public UIGrid tabs;
    public Transform views;

    public int currentTab = (int)SkillTab.Skill;

    SkillSlot selectedSkillSlot;
    int selectedItemRef;
    short exchangeCount;

    protected override void Start() {
        base.Start();
        SetupViewTransform(transform.Find("Child"));

        ChangeTab((int)SkillTab.Skill);
    }

    protected override void OnUpdateView() {
        SetView(true);
    }

    /// <summary>
    /// Rebuilds only the current tab's view, found at Child/Views/&lt;index&gt;.
    /// </summary>
    void SetView(bool forceUpdate) {
        // 스킬 views
        if (currentTab == (int)SkillTab.Skill) {
            SkillView skillView = transform.Find("Child/Views/0").GetComponent<SkillView>();
            skillView.ResetSkillView();
        }
        else if (currentTab == (int)SkillTab.Exchange) {
            SkillExchangeView exchangeView = transform.Find("Child/Views/1").GetComponent<SkillExchangeView>();
            exchangeView.ResetView();
        }
    }

    public void RefreshView() {
        SetView(true);
    }

    public void OnClickClose() {
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    /// <summary>
    /// On the skill tab, back closes an open tooltip first; otherwise, or on any other tab, the
    /// popup closes.
    /// </summary>
    void OnNavigateBack() {
        if (currentTab == (int)SkillTab.Skill) {
            SkillView scr = transform.Find("Child/Views/0").GetComponent<SkillView>();
            if (scr.CanNavigateBack()) {
                scr.NavigateBack();
                return;
            }
        }

        OnClickClose();
    }

    public void OnClickTab(GameObject tab) {
        // Tab object names must parse as integers, and int.Parse throws FormatException on a name
        // that does not.
        ChangeTab(int.Parse(tab.name));
    }

    public void ChangeTab(int index) {
        foreach (Transform t in tabs.transform) {
            bool isOn = index.ToString() == t.name;

            t.FindChild("On").gameObject.SetActive(isOn);
            t.FindChild("Off").gameObject.SetActive(!isOn);
        }

        foreach (Transform v in views) {
            bool isActive = index.ToString() == v.name;

            v.gameObject.SetActive(isActive);
        }

        currentTab = index;
        SetView(false);
    }
}
