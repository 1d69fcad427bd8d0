/*
 * Covers the screen with a colored layer that follows the environment's screenEffectColor each
 * frame, and turns the layer off while that color is fully transparent.
 */
using UnityEngine;

public class ScreenEffectWidget : WidgetBase 
{
	UIWidget layer;

	Color currentColor;

	protected override void Start()
	{
		layer = transform.Find("Layer").GetComponent<UIWidget>();
		layer.width = ManagerBase<WidgetManager>.Instance.GetWidth();
		// The height follows the screen's aspect using integer math, plus 1 to cover truncation: a
		// width of 1280 on a 1920x1080 screen gives 1280*1080/1920 = 720, then 721.
		layer.height = layer.width * Screen.height / Screen.width + 1;

		currentColor = layer.color;
	}

	protected override void Update()
	{
		Color c = GameManager.Scene.EnvironmentController.currentSetting.screenEffectColor;
		// Only a change of color touches the layer, so steady frames cost one comparison.
		if(c != currentColor)
		{
			layer.color = c;
			currentColor = c;

			if(c.a == 0)
			{
				if(layer.enabled)
					layer.enabled = false;
			}
			else
			{
				if(!layer.enabled)
					layer.enabled = true;
			}
		}
	}
}
