/*
 * Fills one row of a skill list. UpdateView shows the icon, localized type title, level,
 * experience bar and boost percentages for an AvatarSkill, using the Skill table entries that
 * match its type and level. The entry for the next level decides whether the level-up control
 * appears. Clicks are forwarded to the parent SkillView along with this slot, and PlayLevelUp
 * pulses the level star.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;


public class SkillSlot : MonoBehaviour {

	public UIProgressBar progressBar;
	public AvatarSkill avatarSkill;
	
	/// <summary>
	/// Last "exp / max" text written to the progress label.
	/// </summary>
	public string strCurStat;
	
	public void UpdateView(AvatarSkill avatarSkill, Texture iconTexture)
	{
		this.avatarSkill = avatarSkill;
		
		// A null texture keeps the icon already shown.
		if (iconTexture != null)
		{
			transform.Find("Image/Icon").GetComponent<UITexture>().mainTexture = iconTexture;
		}
		
		transform.Find("Title/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("Skill_Type_"+avatarSkill.SkillType.ToString());
		transform.Find("Title/Star/Level").GetComponent<UILabel>().text = avatarSkill.SkillLevel.ToString();

		Skill curSkill = null;
		Skill nextSkill = null;
		short nextLevel = avatarSkill.SkillLevel;

		// A single pass picks this type's entries at the current level and at level+1; curSkill is
		// dereferenced below, so the table must hold the current level.
		foreach (KeyValuePair<int, Skill> item in BlueprintStorage.Instance.Tables.Skill.Records){
			if (item.Value.SkillType != avatarSkill.SkillType) continue;
			
			if (item.Value.SkillLevel == nextLevel) curSkill = item.Value;
			else if (item.Value.SkillLevel == nextLevel+1) nextSkill = item.Value;
		}

		int curMax = curSkill.Exp;
		// The fill fraction is experience over the level's Exp: 250 of 1000 gives 0.25.
		progressBar.value = ((float)avatarSkill.SkillExp / curMax);
		strCurStat = avatarSkill.SkillExp.ToNumberString()+ " / " + curMax.ToNumberString();
		progressBar.transform.Find("Label").GetComponent<UILabel>().text = strCurStat;
		
		// Pml values are per mille shown as a percent: 125 becomes "12.5%".
		transform.Find("Value/Grid/Time/Count").GetComponent<UILabel>().text = (((float)curSkill.TimeBoostPml) / 10.0f).ToString() + "%";
		transform.Find("Value/Grid/Exp/Count").GetComponent<UILabel>().text = (((float)curSkill.ExpBoostPml) / 10.0f).ToString() + "%";

		// With no entry for level+1, LevelUp is hidden; otherwise its dot shows whether the avatar
		// can level up this skill type.
		if(nextSkill != null)	{
			transform.Find("Value/LevelUp").gameObject.SetActive(true);
			transform.Find("Value/LevelUp/Dot").gameObject.SetActive( ManagerBase<DataManager>.Instance.GetMyAvatar().CanSkillLevelUp(avatarSkill.SkillType) );	
		}	
		else
		{
			transform.Find("Value/LevelUp").gameObject.SetActive(false);
		}

		// For Tree skills, the lowest LevLimit across Tree records, starting from 9999, is the
		// unlock level; below it the Dim overlay covers the slot and shows that level.
		if (avatarSkill.SkillType == SkillType.Tree)
		{			
			short levelLimit = 9999;
			foreach (KeyValuePair<int, QuavaRix.Blueprint.Tree> item in BlueprintStorage.Instance.Tables.Tree.Records)
			{
				if (item.Value.LevLimit < levelLimit)
				{
					levelLimit = item.Value.LevLimit;
				}
			}
			transform.Find("Dim").gameObject.SetActive(ManagerBase<DataManager>.Instance.GetMyAvatar().Level < levelLimit);
			if (transform.Find("Dim").gameObject.activeSelf)
			{
				transform.Find("Dim/LimitLevel").GetComponent<UILabel>().text = StringUtil.GetLevel(levelLimit);
			}
		}
		
		// Restores the star to normal size in case a PlayLevelUp pulse was in progress.
		transform.Find("Title/Star").localScale = Vector3.one;
	}
	
	/// <summary>
	/// Chains four 0.3 s tweens through completion callbacks: up to 1.3×, back, up again and back,
	/// about 1.2 s in all.
	/// </summary>
	public void PlayLevelUp()
	{
        GameObject target = transform.Find("Title/Star").gameObject;
		LeanTween.scale(target, new Vector3(1.3f,1.3f,1.3f), 0.3f).setEase(LeanTweenType.easeOutQuad).setOnComplete(
			()=>{ LeanTween.scale(target, Vector3.one, 0.3f).setEase(LeanTweenType.easeInQuad).setOnComplete(
					()=>{ LeanTween.scale(target, new Vector3(1.3f,1.3f,1.3f), 0.3f).setEase(LeanTweenType.easeOutQuad).setOnComplete(
							()=>{ LeanTween.scale(target, Vector3.one, 0.3f).setEase(LeanTweenType.easeInQuad); }
						); }
				); }
		);
	}
	
	public void OnClickLevelUp()
	{
		transform.GetComponentInParent<SkillView>().TooltipActive(this);
	}
	
	public void OnClickIcon()
	{
		transform.GetComponentInParent<SkillView>().InfoTooltipActive(this);
	}
}
