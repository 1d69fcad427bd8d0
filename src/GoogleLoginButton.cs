using UnityEngine;
using QuavaRix;

/// <summary>
/// Shows linked or unlinked styling for the external-account button, following login state each
/// frame.
/// </summary>
public class GoogleLoginButton : MonoBehaviour
{
#region Properties & Data

    private bool isLogin = false;
    private bool isApplied = false;

#endregion


#region Cycle

    void Update()
    {
        var isChange = !CylarixHubMain.IsLoginBasicExternalAccount();
        // isLogin holds the last applied state, so the sprite and label are set only when it
        // changes.
        if (isApplied && isLogin == !isChange) {
            return;
        }
        isApplied = true;
        isLogin = !isChange;

        transform.GetComponent<UISprite>().spriteName = isChange ? "BtBgH69Red" : "BtBgH69Green";
        transform.Find("Label").GetComponent<UILabel>().text = StringUtil.GetUIString(isChange ? "Setting_GooglePlayDisconnected" : "Setting_GooglePlayConnected");
    }

#endregion
}
