using UnityEngine;

public class ExitModeButton : WidgetBase
{
    public Core.Action onClick;        // 확인 버튼을 눌렀을 때 호출할 외부 함수

	public ExitModeButton()
	{
	}

    /// <summary>
    /// 버튼을 누르면 기본 상태로
    /// </summary>
    public void OnClickButton()
    {
        // The external callback runs first, even in tutorial mode, so it still fires when the
        // state change below is skipped.
        if (onClick != null)
            onClick();

        // In tutorial mode the button only runs the callback and leaves the UI state alone.
        if (ManagerBase<UIManager>.Instance.IsTutorialMode())
            return;

        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    /// <summary>
    /// Back navigation behaves exactly like pressing the button.
    /// </summary>
    private void OnNavigateBack()
    {
        OnClickButton();
    }
}
