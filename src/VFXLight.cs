/*
 * Scales one light and a list of lights by a ratio clamped to the range 0 to 1, each against its
 * own full intensity, and turns them off when the ratio is exactly 0. UpdateRatio skips a value
 * equal to the last one applied.
 */
using System.Collections.Generic;

using UnityEngine;

public class VFXLight : MonoBehaviour
{
	[System.Serializable]
	public class VFXLightSetting
	{
		public Light light;

		public float intensity;
	}

	private float currentRatio = -1f;

	public Light light;

	public float intensity;

	public List<VFXLight.VFXLightSetting> lights;

	public float ratio;

	private void Start()
	{
		this.UpdateLight();
	}

	public void UpdateRatio(float ratio)
	{
		if (this.currentRatio != ratio)
		{
			this.ratio = ratio;
			this.UpdateLight();
		}
	}

	[ContextMenu("Update")]
	private void UpdateLight()
	{
		// For example, ratio 0.5 with intensity 2 gives 1 and ratio 1.5 gives 2. A negative ratio
		// gives 0 intensity but leaves the light enabled, because it is not exactly 0.
		float clampedRatio = Mathf.Clamp01(this.ratio);
		if (this.light != null)
		{
			this.light.intensity = this.intensity * clampedRatio;
			if (this.ratio == 0f)
			{
				this.light.enabled = false;
			}
			else if (!this.light.enabled)
			{
				this.light.enabled = true;
			}
		}
		if (this.lights != null)
		{
			for (int i = 0; i < this.lights.Count; i++)
			{
				VFXLight.VFXLightSetting vFXLightSetting = this.lights[i];
				if (!(vFXLightSetting.light == null))
				{
					vFXLightSetting.light.intensity = vFXLightSetting.intensity * clampedRatio;
					if (this.ratio == 0f)
					{
						vFXLightSetting.light.enabled = false;
					}
					else if (!vFXLightSetting.light.enabled)
					{
						vFXLightSetting.light.enabled = true;
					}
				}
			}
		}
		this.currentRatio = this.ratio;
	}
}
