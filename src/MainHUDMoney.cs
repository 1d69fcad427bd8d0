/*
 * Shows the heart, coin and crystal balances in the top-right HUD and counts each label up toward
 * the avatar's money values instead of jumping. Awake caches the three labels, Show or ForceUpdate
 * snaps them to the current values, and Update advances any label whose shown value differs from
 * its target. The PlayFX methods switch on a sprite animation beside an icon, and ResetFX switches
 * them all off.
 */
using UnityEngine;

public class MainHUDMoney : MonoBehaviour
{
	UILabel uiHeart;
	UILabel uiCoin;
	UILabel uiCrystal;
	/// <summary>
	/// Values currently shown, kept as doubles so fractional per-frame steps add up.
	/// </summary>
	double currentCoin;
	double currentCrystal;
	double currentHeart;
	MyAvatarData avatarData;
	
	void Awake()
	{
		// Each label is the "Number" sibling of an icon, found through the icon's parent.
		uiHeart = GetHeartTarget().parent.Find("Number").GetComponent<UILabel>();
		uiCoin = GetCoinTarget().parent.Find("Number").GetComponent<UILabel>();
		uiCrystal = GetCrystalTarget().parent.Find("Number").GetComponent<UILabel>();
	}
	
	void OnEnable()
	{
		this.avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
	}
	
	public void Show()
	{
		GetHeartTarget().parent.gameObject.SetActive(true);
		GetCoinTarget().parent.gameObject.SetActive(true);
		// The Add buttons for coin and crystal appear only in the player's own town.
		GetCoinTarget().parent.Find("Add").gameObject.SetActive(ManagerBase<DataManager>.Instance.IsInMyTown());
		GetCrystalTarget().parent.gameObject.SetActive(true);
		GetCrystalTarget().parent.Find("Add").gameObject.SetActive(ManagerBase<DataManager>.Instance.IsInMyTown());
		ResetFX();
		ForceUpdate();
	}
	
	public void Hide()
	{
		GetHeartTarget().parent.gameObject.SetActive(false);
		GetCoinTarget().parent.gameObject.SetActive(false);
		GetCrystalTarget().parent.gameObject.SetActive(false);
	}
	
	public void ForceUpdate()
	{
		// progress false makes each update set the shown value straight to the target.
		UpdateHeart(this.avatarData.Money.FxHeart, false);
		UpdateCoin(this.avatarData.Money.FxCoin, false);
		UpdateCrystal(this.avatarData.Money.FxCrystal, false);
	}
	
	void Update()
	{
		// Float comparison keeps this running every frame until UpdateHeart clamps the value
		// exactly onto the target.
		if (this.avatarData.Money.FxHeart != currentHeart)
		{
			// fx update
			UpdateHeart(this.avatarData.Money.FxHeart, true);
		}
		
		if (this.avatarData.Money.FxCoin != currentCoin)
		{
			// fx update
			UpdateCoin(this.avatarData.Money.FxCoin, true);
		}
		
		if (this.avatarData.Money.FxCrystal != currentCrystal)
		{
			// fx update
			UpdateCrystal(this.avatarData.Money.FxCrystal, true);
		}
	}
	
	void UpdateHeart(int targetValue, bool progress)
	{
		if (progress)
		{
			// Speed grows with the remaining gap: under 10 it is 50 per second, under 100 it is 50
			// × gap/10, and otherwise 500 × gap/100. A gap of 40 gives 200 per second, and a gap
			// of 1000 gives 5000.
			var diff = targetValue - currentHeart;
			if (diff < 10)
			{
				currentHeart += Time.deltaTime * 50;
			}
			else if (diff < 100)
			{
				currentHeart += Time.deltaTime * 50 * DoubleMax(diff / 10, 1);
			}
			else
			{
				currentHeart += Time.deltaTime * 500 * DoubleMax(diff / 100, 1);
			}
			// If the target falls below the shown value, the gap is negative, the step overshoots
			// the target, and this clamp makes the label drop to the target at once.
			if (currentHeart > targetValue)
			{
				currentHeart = targetValue;
			}
		}
		else
		{
			currentHeart = targetValue;
		}
		uiHeart.text = currentHeart.ToNumberString();
	}
	
	void UpdateCoin(int targetValue, bool progress)
	{
		if (progress)
		{
			// Same rate steps as UpdateHeart.
			var diff = targetValue - currentCoin;
			if (diff < 10)
			{
				currentCoin += Time.deltaTime * 50;
			}
			else if (diff < 100)
			{
				currentCoin += Time.deltaTime * 50 * DoubleMax(diff / 10, 1);
			}
			else
			{
				currentCoin += Time.deltaTime * 500 * DoubleMax(diff / 100, 1);
			}
			if (currentCoin > targetValue)
			{
				currentCoin = targetValue;
			}
		}
		else
		{
			currentCoin = targetValue;
		}
		uiCoin.text = currentCoin.ToNumberString();
	}
	
	double DoubleMax(double v1, double v2)
	{
		return v1 > v2 ? v1 : v2;
	}
	
	void UpdateCrystal(int targetValue, bool progress)
	{
		if (progress)
		{
			// Same rate steps as UpdateHeart.
			var diff = targetValue - currentCrystal;
			if (diff < 10)
			{
				currentCrystal += Time.deltaTime * 50;
			}
			else if (diff < 100)
			{
				currentCrystal += Time.deltaTime * 50 * DoubleMax(diff / 10, 1);
			}
			else
			{
				currentCrystal += Time.deltaTime * 500 * DoubleMax(diff / 100, 1);
			}
			if (currentCrystal > targetValue)
			{
				currentCrystal = targetValue;
			}
		}
		else
		{
			currentCrystal = targetValue;
		}
		uiCrystal.text = currentCrystal.ToNumberString();
	}
	
	public Transform GetCoinTarget()
	{
		return transform.Find("RT/V/Coin/Icon");
	}

	public Transform GetHeartTarget()
	{
		return transform.Find("RT/V/Heart/Icon");
	}

	public Transform GetCrystalTarget()
	{
		return transform.Find("RT/V/Crystal/Icon");
	}
	
	void ResetFX()
	{
		GetHeartTarget().parent.Find("FX").gameObject.SetActive(false);
		GetCoinTarget().parent.Find("FX").gameObject.SetActive(false);
		GetCrystalTarget().parent.Find("FX").gameObject.SetActive(false);
	}
	
	public void PlayCoinFX()
	{
		var fx = GetCoinTarget().parent.Find("FX");
		fx.gameObject.SetActive(true);
		// The FX object is activated before the coroutine starts, because Unity runs coroutines
		// only on active objects.
		StartCoroutine(GUIUtil.PlaySpriteAnimation(fx.GetComponent<UISpriteAnimation>()));
	}
	
	public void PlayCrystalFX()
	{
		var fx = GetCrystalTarget().parent.Find("FX");
		fx.gameObject.SetActive(true);
		StartCoroutine(GUIUtil.PlaySpriteAnimation(fx.GetComponent<UISpriteAnimation>()));
	}
	
	public void PlayHeartFX()
	{
		var fx = GetHeartTarget().parent.Find("FX");
		fx.gameObject.SetActive(true);
		StartCoroutine(GUIUtil.PlaySpriteAnimation(fx.GetComponent<UISpriteAnimation>()));
	}
}
