/*
 * Lays out one chat bubble, showing either the Me or the You branch of the prefab depending on who
 * sent the message. The background grows with the message label by 30 units of padding, with a
 * minimum of 250 by 56. The row's widget height and drag collider follow that background height.
 * Incoming messages also load the sender's profile thumbnail, and a blank profile is shown until
 * it arrives.
 */
using UnityEngine;
using Core;

public class OneToOneChatSlot : MonoBehaviour
{
    /// <summary>
    /// OneToOneChatWidget reads this on the previous slot to decide whether the next row hides its
    /// sender icon.
    /// </summary>
    public bool isMine;

    /// <summary>
    /// The collider spans this fixed width, however wide the bubble is.
    /// </summary>
    const int boxColliderW = 720;
    const int spriteMaxWidth = 600;

    // 배경 default 값
    const int bgDefaultH = 56;
    const int bgDefaultW = 250;

    public void UpdateView(UIScrollView scrollView, string message, bool isMine, bool isContinual, long senderId)
    {
        transform.FindChild("Me").gameObject.SetActive(isMine);
        transform.FindChild("You").gameObject.SetActive(!isMine);

        this.isMine = isMine;

        if (isMine == false)
        {
            // When the message continues a run from the other side, the sender icon is hidden.
            transform.FindChild("You/Icon").gameObject.SetActive(!isContinual);
            UILabel text = transform.Find("You/Text").GetComponent<UILabel>();
            text.text = message;
           
            Transform bg = transform.Find("You/BG");
            // For example, a label of 400 by 20 gives a background of 430 by 56, because 50 is
            // below the 56 minimum.
            bg.GetComponent<UISprite>().width = Mathf.Max(text.width + 30, bgDefaultW);
            bg.GetComponent<UISprite>().height = Mathf.Max(text.height + 30, bgDefaultH);

            transform.FindChild("You").GetComponent<UIWidget>().height = bg.GetComponent<UISprite>().height;

            transform.FindChild("You").GetComponent<UIDragScrollView>().scrollView = scrollView;
            transform.FindChild("You").GetComponent<BoxCollider2D>().size = new Vector2(boxColliderW, bg.GetComponent<UISprite>().height);
            // Offsetting the centre by half the height puts the collider's top edge at the row's
            // origin; for example, a height of 80 gives an offset of -40.
            transform.FindChild("You").GetComponent<BoxCollider2D>().offset = new Vector2(0, -(bg.GetComponent<UISprite>().height / 2));

            transform.Find("You/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
            // The callback replaces the icon only when a texture arrives; a null result keeps the
            // blank profile.
            GameManager.Tools.DownloadProfileThumbnail(senderId, GOAction<Texture2D>.New(gameObject).OnLive(
                (Texture2D a) =>
            {
                if (a != null)
                    transform.Find("You/Icon").GetComponent<UITexture>().mainTexture = a;
            }));
        }
        else
        {
            UILabel text = transform.Find("Me/Text").GetComponent<UILabel>();
            // The label uses right alignment while the text is written and measured, and is set
            // back to Left once the background is sized.
            text.alignment = NGUIText.Alignment.Right;
            text.text = message;
            
            Transform bg = transform.Find("Me/BG");
            bg.GetComponent<UISprite>().width = Mathf.Max(text.width + 30, bgDefaultW);
            bg.GetComponent<UISprite>().height = Mathf.Max(text.height + 30, bgDefaultH);

            transform.FindChild("Me").GetComponent<UIWidget>().height = bg.GetComponent<UISprite>().height;

            transform.FindChild("Me").GetComponent<UIDragScrollView>().scrollView = scrollView;
            transform.FindChild("Me").GetComponent<BoxCollider2D>().size = new Vector2(boxColliderW, bg.GetComponent<UISprite>().height);
            transform.FindChild("Me").GetComponent<BoxCollider2D>().offset = new Vector2(0, -(bg.GetComponent<UISprite>().height / 2));

            text.alignment = NGUIText.Alignment.Left;
        }
    }
}
