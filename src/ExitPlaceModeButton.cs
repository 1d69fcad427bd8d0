/*
 * Forwards a button press or back navigation to the current UI state's ExitMode, but only when
 * that state is a UIStatePlaceBase; otherwise nothing happens.
 */
using UnityEngine;

public class ExitPlaceModeButton : WidgetBase
{
	public ExitPlaceModeButton()
	{
	}

    /// <summary>
    /// 버튼을 누르면 기본 상태로
    /// </summary>
    public void OnClickButton()
    {
        UIStatePlaceBase state = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceBase;

        if (state != null)
            state.ExitMode();
    }

    private void OnNavigateBack()
    {
        OnClickButton();
    }
}
