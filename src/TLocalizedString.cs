using UnityEngine;

/// <summary>
/// Shows the UI string of stringID in the label of its object. The text is looked up again when
/// the object is enabled and whenever stringID changes.
/// </summary>
public class TLocalizedString : MonoBehaviour
{
	public string stringID;

	string shownID;

	void OnEnable()
	{
		UpdateString();
	}

	void LateUpdate()
	{
		if (stringID != shownID)
			UpdateString();
	}

	public void UpdateString()
	{
		shownID = stringID;
		UILabel label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(stringID))
			label.text = StringUtil.GetUIString(stringID);
	}
}
