/*
 * Shows the player's level and experience gauge, plus field points and interior points, in the
 * top-left HUD. Awake caches the labels and the slider, OnEnable caches the avatar and town data,
 * and Update redraws whichever value changed. Experience animates only in the player's own town;
 * point labels follow either the own house or the visited house. UpdateExp fills the bar up to
 * each level's maximum before rolling over to the next level.
 */
using UnityEngine;

public class MainHUDStats : MonoBehaviour
{
	UILabel uiLevel;
	UISlider uiExpSlider;
	UILabel uiExpRate;
	UILabel uiFPRate;
	UILabel uiIPRate;
	int currentLevel;
	float currentExp;
	int currentMaxExp;
    /// <summary>
    /// -1 never matches a real point total, so the first Update always writes these labels.
    /// </summary>
    int currentFieldPoint = -1;
    int currentInteriorPoint = -1;
	MyAvatarData avatarData;
	TownData townData;
	
	void Awake()
	{
		Transform expTarget = GetExpTarget();
		uiLevel = expTarget.Find("Value").GetComponent<UILabel>();
		uiExpSlider = expTarget.parent.GetComponent<UISlider>();
		uiExpRate = expTarget.parent.Find("Rate").GetComponent<UILabel>();
		uiFPRate = GetFieldPointTarget().Find("Rate").GetComponent<UILabel>();
		uiIPRate = GetInteriorPointTarget().Find("Rate").GetComponent<UILabel>();
	}
	
	void OnEnable()
	{
		avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
		townData = ManagerBase<DataManager>.Instance.GetTown();
	}
	
	public void Show(bool exp = false, bool fp = false, bool ip = false)
	{
		GetExpTarget().gameObject.SetActive(exp);
		GetFieldPointTarget().gameObject.SetActive(fp);
		GetInteriorPointTarget().gameObject.SetActive(ip);
		ResetFX();
		ForceUpdate();
	}
	
	public void Hide()
	{
		GetExpTarget().gameObject.SetActive(false);
		GetFieldPointTarget().gameObject.SetActive(false);
		GetInteriorPointTarget().gameObject.SetActive(false);
	}
	
	public void ForceUpdate()
	{
		this.UpdateExp(avatarData.FXLevel, avatarData.Stat.FxExp, avatarData.Stat.FxMaxExp, false);
	}
	
	void Update()
	{
		if (ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			// Experience is shown only in the own town; elsewhere only field and interior points
			// update.
			if (avatarData.FXLevel != currentLevel || avatarData.Stat.FxExp != currentExp)
			{
				UpdateExp(avatarData.FXLevel, avatarData.Stat.FxExp, avatarData.Stat.FxMaxExp, true);
			}
			
			if (townData.FieldPoint != currentFieldPoint)
			{
				UpdateFieldPoint();
			}
            
			HouseData myHouseData = ManagerBase<DataManager>.Instance.GetMyHouse();
			if (myHouseData != null && myHouseData.InteriorPoint != currentInteriorPoint)
			{
				UpdateInteriorPoint(myHouseData);
			}
		}
		else if (ManagerBase<DataManager>.Instance.GetTown().ID != -1)
		{
			if (townData.FieldPoint != currentFieldPoint)
			{
				UpdateFieldPoint();
			}
			
			// Outside the own town the interior points come from the visited house; a null house
			// is skipped.
			HouseData houseData = ManagerBase<DataManager>.Instance.GetHouse();
			if (houseData != null && houseData.InteriorPoint != currentInteriorPoint)
			{
				UpdateInteriorPoint(houseData);
			}
		}
	}
	
	void UpdateExp(int targetLevel, int targetExp, int maxExp, bool progress)
	{
		if (progress)
		{
			// diff is the gap to the current level's maximum, not to the target, and it sets the
			// fill speed: 200 × gap/10 per second, at least 200. With a max of 500 and a shown
			// value of 100, the gap is 400 and the speed is 8000 per second.
			var diff = currentMaxExp - currentExp;
			if (currentLevel < targetLevel)
			{
				// Once the bar is full, the level jumps straight to targetLevel even if several
				// levels were gained, and the bar restarts from 0 against the new maximum. Later
				// frames then fill toward targetExp.
				if (currentExp == currentMaxExp)
				{
					currentLevel = targetLevel;
					currentMaxExp = maxExp;
					currentExp = 0;
				}
				else
				{
					currentExp += Time.deltaTime * 200 * FloatMax(diff / (10), 1);
					if (currentExp > currentMaxExp)
					{
						currentExp = currentMaxExp;
					}
				}
			}
			else
			{
				currentExp += Time.deltaTime * 200 * FloatMax(diff / (10), 1);
				if (currentExp > targetExp)
				{
					currentExp = targetExp;
				}
			}
		}
		else
		{
			currentLevel = targetLevel;
			currentExp = targetExp;
			currentMaxExp = maxExp;
		}
		
		uiLevel.text = currentLevel.ToString();
		// A zero maximum gives an empty bar instead of dividing by zero, and the ratio is capped
		// at 1.
		float ratio = currentMaxExp == 0 ? 0f : Mathf.Min(currentExp / currentMaxExp, 1f);
		uiExpSlider.value = ratio;
		uiExpRate.text = currentExp.ToNumberString() + "/" + currentMaxExp.ToNumberString();
	}
	
	float FloatMax(float v1, float v2)
	{
		return v1 > v2 ? v1 : v2;
	}
	
	void UpdateFieldPoint()
	{
		// While hidden, currentFieldPoint stays unchanged, so Update retries each frame until the
		// label is shown.
		if (!GetFieldPointTarget().gameObject.activeSelf)
		{
			return;
		}
		
		int fieldPoint = ManagerBase<DataManager>.Instance.GetTown().FieldPoint;
		uiFPRate.text = fieldPoint.ToNumberString();
		currentFieldPoint = fieldPoint;
	}
	
	void UpdateInteriorPoint(HouseData houseData)
	{
		// Same rule as field points: a hidden label keeps the old cached value and is retried
		// later.
		if (!GetInteriorPointTarget().gameObject.activeSelf)
		{
			return;
		}
		
		int interiorPoint = houseData.InteriorPoint;
		uiIPRate.text = interiorPoint.ToNumberString();
		currentInteriorPoint = interiorPoint;
	}
	
	public Transform GetExpTarget()
	{
		return transform.Find("LT/H/Profile/Gauge/Lv");
	}
	
	public Transform GetFieldPointTarget()
	{
		return transform.Find("LT/H/FieldPoint");
	}
	
	public Transform GetInteriorPointTarget()
	{
		return transform.Find("LT/H/InteriorPoint");
	}
	
	void ResetFX()
	{
		Transform expTarget = GetExpTarget();
		// FX is touched only when the exp gauge is active.
		if (expTarget.gameObject.activeSelf)
		{
			expTarget.Find("FX").gameObject.SetActive(false);
		}
	}
	
	public void PlayExpFX()
	{
		Transform expTarget = GetExpTarget();
		if (expTarget.gameObject.activeSelf)
		{
			StartCoroutine(GUIUtil.PlaySpriteAnimation(expTarget.Find("FX").GetComponent<UISpriteAnimation>()));
		}
	}
}
