// Stands in for NGUI's UIInput: an edited text, shown in its label, with its limit, focus and return key.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum OnReturnKey { Default, Submit, NewLine }

	public static UIInput current;
	public static UIInput selection;

	public UILabel label;
	public int characterLimit = 0;
	public OnReturnKey onReturnKey = OnReturnKey.Default;
	public bool selectAllTextOnFocus = true;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mValue = "";
	string mDefaultText = "";

	public string defaultText
	{
		get { return mDefaultText; }
		set { mDefaultText = value ?? ""; UpdateLabel(); }
	}

	public string value
	{
		get { return mValue; }
		set { Set(value, true); }
	}

	public bool isSelected
	{
		get { return selection == this; }
		set
		{
			if (value) selection = this;
			else if (selection == this) selection = null;
		}
	}

	/// <summary>
	/// Sets the text, cut to characterLimit; with notify, a change runs the onChange list.
	/// </summary>
	public void Set(string value, bool notify = true)
	{
		value = value ?? "";
		if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
		if (mValue == value) { UpdateLabel(); return; }
		mValue = value;
		UpdateLabel();
		if (notify && onChange.Count > 0)
		{
			UIInput prev = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = prev; }
		}
	}

	/// <summary>
	/// Submit runs the onSubmit list even on an inactive object and inside another input's handler,
	/// unlike NGUI, which submits only while the input is active and no input is current.
	/// </summary>
	public void Submit()
	{
		UIInput prev = current;
		current = this;
		try { EventDelegate.Execute(onSubmit); }
		finally { current = prev; }
	}

	public void RemoveFocus() { isSelected = false; }

	void UpdateLabel()
	{
		if (label != null) label.text = string.IsNullOrEmpty(mValue) && !isSelected ? mDefaultText : mValue;
	}

	protected virtual void OnDisable() { if (selection == this) selection = null; }
}
