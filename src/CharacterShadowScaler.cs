/*
 * Scales a shadow transform each frame from the height of the character's feet. The two toe bones
 * under the "human" child are looked up when either is missing.
 */
using UnityEngine;

public class CharacterShadowScaler : MonoBehaviour
{
    public Transform shadow;

    bool initialized;
    Transform toeL;
    Transform toeR;

    public void FindToes()
    {
        GameObject human = transform.Find("human").gameObject;
        toeL = GOHelper.FindChildEndsWith(human, "L Toe0").transform;
        toeR = GOHelper.FindChildEndsWith(human, "R Toe0").transform;
        initialized = true;
    }

    void Update()
    {
        if (shadow != null)
        {
            if (toeL == null || toeR == null){
                FindToes();
            }

            if(initialized){
                float minY = Mathf.Max(toeL.position.y, toeR.position.y);
                // The higher toe's y is divided by 0.5 and clamped to 0..1, which gives a scale
                // from 1.0 to 1.3. A toe at 0.25 gives 1.15, with z stretched to 1.38.
                float scale = Mathf.Lerp(1.0f, 1.3f, Mathf.InverseLerp(0.0f, 1.0f, minY/0.5f));
                shadow.localScale = new Vector3(scale, scale, scale * 1.2f);
            }
        }
    }
}
