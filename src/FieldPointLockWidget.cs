/*
 * Popup that tells the player a field point is locked. SetLimit puts the limit, formatted by
 * ToNumberString, into the first localized line, and also sets a fixed second line and the given
 * name.
 */
using UnityEngine;

public class FieldPointLockWidget : PopupBaseType0
{
    protected override void Awake()
	{
        base.Awake();

        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnUpdateView()
    {
    }

    public void SetLimit(int fieldPointLimit, string name)
    {
        transform.Find("Child/Top/Text1").GetComponent<UILabel>().text = StringUtil.GetUIString("FieldPointLock1", fieldPointLimit.ToNumberString());
        transform.Find("Child/Top/Text2").GetComponent<UILabel>().text = StringUtil.GetUIString("FieldPointLock2");
        transform.Find("Child/Bottom/Name").GetComponent<UILabel>().text = name;
    }

    /// <summary>
    /// Back navigation deselects the current object through UIManager instead of hiding this popup.
    /// </summary>
    private void OnNavigateBack()
    {
        UIManager.Instance.DeselectObject();
    }
}
