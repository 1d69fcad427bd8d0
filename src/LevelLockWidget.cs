/*
 * Popup telling the player that an object needs a certain level to use or expand; it shows that
 * level in a localized message above the object's name, and going back deselects the object.
 */
using Core;

public class LevelLockWidget : PopupBaseType0
{
	#region Behaviours
	protected override void Awake()
	{
		base.Awake();

		SetupViewTransform(transform.Find("Child"));
	}

	protected override void OnUpdateView()
	{
	}
	#endregion

	#region Public API
	public void SetUseLevelLimit(int levelLimit, string name)
	{
		transform.Find("Child/Top/Text").GetComponent<UILabel>().text = StringUtil.GetUIString("LevLockAvailable", levelLimit.ToString());
		transform.Find("Child/Bottom/Name").GetComponent<UILabel>().text = name;
	}

	/// <summary>
	/// Same as SetUseLevelLimit, but with the expand message key.
	/// </summary>
	public void SetExpandLevelLimit(int levelLimit, string name)
	{
		transform.Find("Child/Top/Text").GetComponent<UILabel>().text = StringUtil.GetUIString("LevLockExpand", levelLimit.ToString());
		transform.Find("Child/Bottom/Name").GetComponent<UILabel>().text = name;
	}

	void OnNavigateBack()
	{
		ManagerBase<UIManager>.Instance.DeselectObject();
	}
	#endregion
}
