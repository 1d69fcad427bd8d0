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

#endregion


#region Cycle

    void Update()
    {
        var isChange = !CylarixHubMain.IsLoginBasicExternalAccount();
        // isLogin is never assigned, so once the account is unlinked the sprite and label are set
        // again every frame.
        if (isLogin == isChange) {
            return;
        }

        transform.GetComponent<UISprite>().spriteName = isChange ? "BtBgH69Red" : "BtBgH69Green";
        transform.Find("Label").GetComponent<UILabel>().text = StringUtil.GetUIString(isChange ? "Setting_GooglePlayDisconnected" : "Setting_GooglePlayConnected");
    }

#endregion
}
