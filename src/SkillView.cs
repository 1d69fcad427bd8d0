/*
 * Builds and refreshes the skill board: one slot per avatar skill, a tooltip that shows either
 * skill info or a level-up panel, and the level-up request. The public tooltip methods take a
 * slot, look up the skill table record by type and level, and fill the tooltip from it.
 * OnClickLevelUp plays an effect and sends the upgrade request, and the reply handler rebuilds the
 * board through ResetSkillView. isRequestLock blocks repeated requests until the reply arrives,
 * and isLevelUp with levelUpSkillType carries a successful upgrade over to that rebuild so the
 * slot plays its level-up animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuavaRix.Blueprint;
using QuavaRix;
using Core;
using Color = UnityEngine.Color;

/// <summary>
/// 스킬보드 팝업 - 메뉴
/// </summary>
public class SkillView : MonoBehaviour {

    /// <summary>
    /// Instantiated under Grid for any avatar skill that has no slot yet, and it must carry a
    /// SkillSlot component.
    /// </summary>
    public GameObject slotPrefab;
    /// <summary>
    /// Set when a level-up request starts and cleared only in the reply handler, so clicks in
    /// between are ignored.
    /// </summary>
    bool isRequestLock;

    /// <summary>
    /// Slot whose tooltip was opened last; PlayLevelUp reads its skill type when it sends the
    /// request.
    /// </summary>
    SkillSlot selectedSkillSlot;
    int selectedItemRef;
    short exchangeCount;

    // 레벨업 연출을 위한 변수(레벨업 한 후 reset을 호출해야하므로)
    bool isLevelUp;
    /// <summary>
    /// Names the slot that plays the animation, and it is read only while isLevelUp is true.
    /// </summary>
    SkillType levelUpSkillType;

    /// <summary>
    /// Builds the board once on start; later rebuilds come from SkillWidget.SetView or the level-up
    /// reply.
    /// </summary>
    void Start() {
        ResetSkillView();
    }
    /// <summary>
    /// Closes the tooltip, then matches the grid to the avatar's skill list. Slots are found by
    /// skill type name, so a repeat call reuses the existing slots instead of adding copies, and
    /// each slot is updated with the current skill data.
    /// </summary>
    public void ResetSkillView() {
        OnHideTooltip();

        // Grid
        Transform grid = transform.Find("Grid");

        List<AvatarSkill> skills = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarSkills;
        foreach (AvatarSkill skill in skills) {
            Transform slot = grid.Find(skill.SkillType.ToString());

            // 슬롯이 없는 경우만 생성
            if (slot == null) {
                slot = NGUITools.AddChild(grid.gameObject, slotPrefab).transform;
                slot.name = skill.SkillType.ToString();
            }

            SkillSlot slotScript = slot.GetComponent<SkillSlot>();
            // The texture key is the type name after a fixed prefix, e.g. Farm gives "SKill_Farm".
            slotScript.UpdateView(skill, ResourceHelper.GetSkillTexture("SKill_" + skill.SkillType.ToString()));
        }

        // Lays out the slots first, then hides the Bar of the last child, so the final slot in the
        // grid shows no Bar.
        grid.GetComponent<UIGrid>().Reposition();
        grid.GetChild(grid.childCount - 1).Find("Bar").gameObject.SetActive(false);

        // 습득한 스킬레벨업 연출
        if (isLevelUp) {
            // The slot is looked up after the rebuild so the animation plays on the refreshed
            // slot. The flag is cleared so later rebuilds do not replay it.
            Transform slot = grid.Find(levelUpSkillType.ToString());
            slot.GetComponent<SkillSlot>().PlayLevelUp();

            isLevelUp = false;
        }
    }
    /// <summary>
    /// 툴팁을 켬(정보표시)
    /// </summary>
    public void InfoTooltipActive(SkillSlot slot) {
        transform.Find("Tooltip").gameObject.SetActive(true);
        selectedSkillSlot = slot;

        // 테이블 데이터 찾기
        Skill skill = null;
        SkillType skillType = slot.avatarSkill.SkillType;
        short skillLevel = slot.avatarSkill.SkillLevel;
        // Linear scan of all skill records; the first record that matches both type and level is
        // used.
        foreach (KeyValuePair<int, Skill> pair in BlueprintStorage.Instance.Tables.Skill.Records) {
            if (pair.Value.SkillType == skillType && pair.Value.SkillLevel == skillLevel) {
                skill = pair.Value;
                break;
            }
        }

        Transform transInfo = transform.Find("Tooltip/Info");
        transInfo.gameObject.SetActive(true);

        transInfo.Find("Title").GetComponent<UILabel>().text = StringUtil.GetUIString("Skill_Info_Title_" + slot.avatarSkill.SkillType.ToString(), skillLevel.ToString());
        transInfo.Find("Desc").GetComponent<UILabel>().text = StringUtil.GetUIString("Skill_Info_Desc_" + slot.avatarSkill.SkillType.ToString());

        transInfo.Find("Value/Grid/Time/Icon").GetComponent<UISprite>().spriteName = GUIUtil.GetSkillBoostSpriteName(slot.avatarSkill.SkillType, "Time");
        // Boost values are stored scaled by ten, so dividing by 10f turns a stored 125 into the
        // text "12.5", which is passed as the format argument.
        transInfo.Find("Value/Grid/Time/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("Skill_Info_Time_" + slot.avatarSkill.SkillType.ToString(), (skill.TimeBoostPml / 10f).ToString());

        transInfo.Find("Value/Grid/Exp/Icon").GetComponent<UISprite>().spriteName = GUIUtil.GetSkillBoostSpriteName(slot.avatarSkill.SkillType, "Exp");
        transInfo.Find("Value/Grid/Exp/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("Skill_Info_Exp_" + slot.avatarSkill.SkillType.ToString(), (skill.ExpBoostPml / 10f).ToString());

        transInfo.position = slot.transform.position;
    }
    /// <summary>
    /// 툴팁을 켬(Lv up)
    /// </summary>
    public void TooltipActive(SkillSlot slot) {
        transform.Find("Tooltip").gameObject.SetActive(true);
        selectedSkillSlot = slot;

        Transform transLevelUp = transform.Find("Tooltip/LevelUp");
        Transform transShortCut = transform.Find("Tooltip/ShortCut");

        transLevelUp.gameObject.SetActive(true);
        // The ShortCut panel is hidden whenever the level-up panel opens.
        transShortCut.gameObject.SetActive(false);

        // set
        string texName = "Skill_" + slot.avatarSkill.SkillType.ToString();
        Texture curTex = ResourceHelper.GetSkillTexture(texName);
        transLevelUp.Find("Before/Icon").GetComponent<UITexture>().mainTexture = curTex;
        transLevelUp.Find("Before/Level").GetComponent<UILabel>().text = StringUtil.GetLevel(slot.avatarSkill.SkillLevel);
        transLevelUp.Find("After/Icon").GetComponent<UITexture>().mainTexture = curTex;
        transLevelUp.Find("After/Level").GetComponent<UILabel>().text = StringUtil.GetLevel(slot.avatarSkill.SkillLevel + 1);

        // 테이블 데이터 찾기
        Skill beforeSkill = null;
        Skill afterSkill = null;
        SkillType skillType = slot.avatarSkill.SkillType;
        short skillLevel = slot.avatarSkill.SkillLevel;
        // This scan does not stop early: one pass picks the record for the current level and the
        // one for level + 1. If a level has duplicates, the last match is kept.
        foreach (KeyValuePair<int, Skill> pair in BlueprintStorage.Instance.Tables.Skill.Records) {
            if (pair.Value.SkillType != skillType) continue;

            if (pair.Value.SkillLevel == skillLevel) {
                beforeSkill = pair.Value;
            }
            else if (pair.Value.SkillLevel == skillLevel + 1) {
                afterSkill = pair.Value;
            }
        }

        transLevelUp.Find("Value/Grid/Time/Before").GetComponent<UILabel>().text = (beforeSkill.TimeBoostPml / 10f).ToString() + "%";
        transLevelUp.Find("Value/Grid/Exp/Before").GetComponent<UILabel>().text = (beforeSkill.ExpBoostPml / 10f).ToString() + "%";

        transLevelUp.Find("Value/Grid/Time/After").GetComponent<UILabel>().text = (afterSkill.TimeBoostPml / 10f).ToString() + "%";
        transLevelUp.Find("Value/Grid/Exp/After").GetComponent<UILabel>().text = (afterSkill.ExpBoostPml / 10f).ToString() + "%";


        // 비용 계산
        int haveCoin = ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Coin;
        // The upgrade cost comes from the current level's record, not the next one. With 900 coins
        // and a cost of 1000, the value turns red, the check hides, and the plus icon and its
        // collider turn on.
        bool enoughCoin = beforeSkill.CostCoin <= haveCoin;

        transLevelUp.Find("Coin/Value").GetComponent<UILabel>().text = beforeSkill.CostCoin.ToNumberString();
        transLevelUp.Find("Coin/Value").GetComponent<UILabel>().color = !enoughCoin ? Color.red : Color.white;
        transLevelUp.Find("Coin/Check").gameObject.SetActive(enoughCoin);
        transLevelUp.Find("Coin/BG").GetComponent<Collider2D>().enabled = !enoughCoin;
        transLevelUp.Find("Coin/Plus").gameObject.SetActive(!enoughCoin);

        // Hides any effect left from an earlier level-up before the panel is reused.
        transLevelUp.Find("LevelUp/FX").gameObject.SetActive(false);  // reset

        // 구슬비용
        bool enoughTicket = true;
        if (beforeSkill.CostTicket != null) {
            int haveTicket = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(beforeSkill.CostTicket.ItemRef);

            enoughTicket = beforeSkill.CostTicket.Count <= haveTicket;

            transLevelUp.Find("Point").gameObject.SetActive(true);
            transLevelUp.Find("Point/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetTicketIconTextureById(beforeSkill.CostTicket.ItemRef);
            transLevelUp.Find("Point/Value").GetComponent<UILabel>().text = beforeSkill.CostTicket.Count.ToNumberString();
            transLevelUp.Find("Point/Value").GetComponent<UILabel>().color = !enoughTicket ? Color.red : Color.white;
            transLevelUp.Find("Point/BG").GetComponent<Collider2D>().enabled = !enoughTicket;
            transLevelUp.Find("Point/Plus").gameObject.SetActive(!enoughTicket);
            transLevelUp.Find("Point/Check").gameObject.SetActive(enoughTicket);
        }
        else {
            transLevelUp.Find("Point").gameObject.SetActive(false);
        }


        // 레벨업 조건 체크
        if (skillLevel >= ManagerBase<DataManager>.Instance.GetMyAvatar().Level) {
            transLevelUp.Find("Alert").GetComponent<UILabel>().text = StringUtil.GetUIString("Skill_Levelup_LowLevel");
            transLevelUp.Find("Alert/LowExp").gameObject.SetActive(false);

            transLevelUp.Find("LevelUp").GetComponent<TButtonEnabler>().enableButton = false;
            transLevelUp.Find("LevelUp/Dot").gameObject.SetActive(false);
        }
        else if (!enoughCoin || !enoughTicket) {
            transLevelUp.Find("Alert").GetComponent<UILabel>().text = StringUtil.GetUIString("Skill_Levelup_LowCoin");
            transLevelUp.Find("Alert/LowExp").gameObject.SetActive(false);

            transLevelUp.Find("LevelUp").GetComponent<TButtonEnabler>().enableButton = false;
            transLevelUp.Find("LevelUp/Dot").gameObject.SetActive(false);
        }
        else if (slot.progressBar.value < 1) {
            // Any type other than these four leaves the alert text as it was before.
            switch (skillType) {
                case SkillType.Factory: transLevelUp.Find("Alert").GetComponent<UILabel>().text = StringUtil.GetUIString("Skill_Levelup_LowFactoryExp"); break;
                case SkillType.Farm: transLevelUp.Find("Alert").GetComponent<UILabel>().text = StringUtil.GetUIString("Skill_Levelup_LowFarmExp"); break;
                case SkillType.Ranch: transLevelUp.Find("Alert").GetComponent<UILabel>().text = StringUtil.GetUIString("Skill_Levelup_LowRanchExp"); break;
                case SkillType.Tree: transLevelUp.Find("Alert").GetComponent<UILabel>().text = StringUtil.GetUIString("Skill_Levelup_LowTreeExp"); break;
            }
            transLevelUp.Find("Alert/LowExp/Progress").GetComponent<UIProgressBar>().value = slot.progressBar.value;
            transLevelUp.Find("Alert/LowExp/Progress/Label").GetComponent<UILabel>().text = slot.strCurStat;
            transLevelUp.Find("Alert/LowExp/Star/Level").GetComponent<UILabel>().text = skillLevel.ToString();
            transLevelUp.Find("Alert/LowExp").gameObject.SetActive(true);

            transLevelUp.Find("LevelUp").GetComponent<TButtonEnabler>().enableButton = false;
            transLevelUp.Find("LevelUp/Dot").gameObject.SetActive(false);
        }
        else {
            transLevelUp.Find("Alert").GetComponent<UILabel>().text = StringUtil.GetUIString("Skill_LevelUp_Possible");
            transLevelUp.Find("Alert/LowExp").gameObject.SetActive(false);

            transLevelUp.Find("LevelUp").GetComponent<TButtonEnabler>().enableButton = true;
            transLevelUp.Find("LevelUp/Dot").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 툴팁을 서브들을 모두 끔
    /// </summary>
    public void OnHideTooltip() {
        transform.Find("Tooltip").gameObject.SetActive(false);

        foreach (Transform tip in transform.Find("Tooltip")) {
            tip.gameObject.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// True while the tooltip is open. The widget uses this to decide whether back closes the
    /// tooltip or the whole popup.
    /// </summary>
    public bool CanNavigateBack() {
        return transform.Find("Tooltip").gameObject.activeSelf;
    }
    public void NavigateBack() {
        OnHideTooltip();
    }


    // 레벨업 버튼 클릭
    public void OnClickLevelUp() {
        // Ignores clicks while a request is still pending.
        if (isRequestLock)
            return;
        isRequestLock = true;

        StartCoroutine(PlayLevelUp());
    }
    /// <summary>
    /// Restarts the button effect from its first frame and waits half a second so it can be seen.
    /// It then sends the upgrade for the selected slot's skill type, and the reply rebuilds the
    /// board, which closes the tooltip.
    /// </summary>
    IEnumerator PlayLevelUp() {
        Transform fx = transform.Find("Tooltip/LevelUp/LevelUp/FX");
        fx.gameObject.SetActive(true);
        UISpriteAnimation fxAnim = fx.GetComponent<UISpriteAnimation>();
        fxAnim.ResetToBeginning();
        fxAnim.Play();

        yield return new WaitForSeconds(0.5f);

        NetworkHelper.SendSkillLevelUpgrade(selectedSkillSlot.avatarSkill.SkillType, GOAction<SkillResult>.New(gameObject).OnLive(
            result => {
                if (result == SkillResult.Success) {
                    // 레벨업시 연출을 하기위해 지역변수에 기록
                    isLevelUp = true;
                    levelUpSkillType = selectedSkillSlot.avatarSkill.SkillType;
                }

                // Released for every result, so a failed request can be sent again.
                isRequestLock = false;

                ResetSkillView();
            }
        ));
    }


    // 버튼 링크
    public void OnClickGoCoinShop() {
        // Closes the tooltip before the coin shop opens.
        OnHideTooltip();
        ManagerBase<UIManager>.Instance.ShowCoinShopWidget();
    }
    public void OnClickGoExchange() {
        // Switches the parent widget to its exchange tab; the tab index is also the child name of
        // the view to show.
        GetComponentInParent<SkillWidget>().ChangeTab((int)SkillWidget.SkillTab.Exchange);
    }
    public void OnClickGoCloth() {
    }
    public void OnClickGoBuff() {

    }
}
