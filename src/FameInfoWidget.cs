/// <summary>
/// Popup whose view-update and shrink hooks do nothing. Closing works only while it is expanded: it
/// hides, and it also returns the UI to the basic state unless the Ranking or SocialInfo widget is
/// active. Back navigation takes the same path.
/// </summary>
public class FameInfoWidget : PopupBaseType1
{
    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnUpdateView()
    {

    }

    protected override void OnBeginShrink()
    {
       
    }

    public void OnClickClose()
    {
        if (IsExpanded() == false)
        {
            return;
        }

        if (WidgetManager.Instance.IsWidgetActive("Ranking Widget") || WidgetManager.Instance.IsWidgetActive("SocialInfo Widget"))
        {

            Hide();
        }
        else
        {
            Hide();
            UIManager.Instance.ChangeToBasicState();
        }
    }

    private void OnNavigateBack()
    {
        OnClickClose();
    }
}
