/*
 * Plays a spray flipbook on the child named FX_spray after OnSpray is called. It steps the
 * material's texture offset through an 8-column, 4-row sprite sheet, then stops.
 */
using UnityEngine;

public class Pot : MonoBehaviour
{
    private const int framePerSecond = 8;
    private const int uCount = 8;
    private const int vCount = 4;
    private const int maxFrameCount = 20;

    private bool enable;
    private float elapsedTime;

    public Material material;

	// Use this for initialization
	void Start()
    {
        // Requires a child named FX_spray with a Renderer, because FindChild returns null when no
        // name matches.
        var obj = this.FindChild("FX_spray");
        material = obj.GetComponent<Renderer>().material;

        enable = false;
        material.mainTextureOffset = new Vector2(0f, 0.125f);
	}
	
	// Update is called once per frame
	void Update()
    {
        if (!enable)
        {
            return;
        }

        this.UpdateSprayAnim();
	}

    public void OnSpray()
    {
        enable = true;
        elapsedTime = 0f;
    }

    private void UpdateSprayAnim()
    {
        elapsedTime += Time.deltaTime;

        // At 8 frames per second, count passes 20 after about 2.56 s, which ends the effect. For
        // example, count 10 gives x = (10 % 8) / 8 = 0.25 and y = 1 - (10 / 8) / 4 = 0.75.
        var count = Mathf.RoundToInt(elapsedTime * framePerSecond);
        if (count > maxFrameCount)
        {
            enable = false;
            return;
        }

        var Offset_X = (count % uCount) / (float)uCount;
        var Offset_Y = (count / uCount) / (float)vCount;
        material.mainTextureOffset = new Vector2(Offset_X, 1f - Offset_Y);
    }

    private GameObject FindChild(string name)
    {
        var trs = this.transform.GetComponentsInChildren<Transform>();
        foreach (var item in trs)
        {
            if (item.name.Equals(name))
            {
                return item.gameObject;
            }
        }
        return null;
    }
}
