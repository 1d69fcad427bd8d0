/*
 * Fills one FAQ entry slot from a FAQ record. It sets the subtitle, then shows either a text-only
 * body or an image body with a caption, and finally resizes its 2D collider to fit the widgets.
 */
using QuavaRix.Blueprint;
using UnityEngine;

// 도움말 컨텐츠 슬롯
public class FAQContentSlot : MonoBehaviour
{
    public void UpdateView(FAQ faqRef)
    {
        Texture sprite = null;

        transform.Find ("T/Label").GetComponent<UILabel>().text = faqRef.L10N ().SubTitle;

        if (faqRef.Image == null)
        {
            transform.Find ("C/Label").GetComponent<UILabel>().text = faqRef.L10N ().Info;
            transform.Find ("C").gameObject.SetActive (true);
            transform.Find ("C_Image").gameObject.SetActive (false);
        }
        else
        {
            // The first argument is -1 when the record's Level is 5 or below and 0 otherwise. A
            // null texture leaves the image widget unchanged, but the caption is still shown.
            sprite = ResourceHelper.GetFAQTexture (faqRef.Level <= 5 ? -1 : 0, faqRef.Image);

            if (sprite != null)
            {
                UITexture tex = transform.Find ("C_Image/Image").GetComponent<UITexture>();

                tex.mainTexture = sprite;
                tex.width = faqRef.Width;
                tex.height = faqRef.Height;
            }

            transform.Find ("C_Image/Label").GetComponent<UILabel>().text = faqRef.L10N ().Info;
            transform.Find ("C").gameObject.SetActive (false);
            transform.Find ("C_Image").gameObject.SetActive (true);
        }

        // Bounds are measured after the body is switched, so the collider follows whichever body
        // is now active.
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds (transform, transform, true, true);
        BoxCollider2D col = GetComponent<BoxCollider2D>();

        col.offset = b.center;
        col.size = b.size;
    }
}
