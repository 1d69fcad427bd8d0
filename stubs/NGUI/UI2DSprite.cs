// Stands in for NGUI's UI2DSprite: a widget that shows an engine Sprite.
using UnityEngine;

public class UI2DSprite : UIBasicSprite
{
	Sprite mSprite;
	bool mFixedAspect = false;

	public Sprite sprite2D { get { return mSprite; } set { mSprite = value; } }

	public override void MakePixelPerfect()
	{
		if (mSprite != null) SetDimensions(Mathf.RoundToInt(mSprite.rect.width), Mathf.RoundToInt(mSprite.rect.height));
	}
}
