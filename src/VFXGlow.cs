/*
 * Drives the _Alpha of one or more glow renderers from a ratio and switches them off when the
 * ratio is exactly 0. UpdateRatio skips a value equal to the last applied one, which starts at -1
 * so that any first non-negative ratio is applied.
 */
using System.Collections.Generic;

using UnityEngine;

public class VFXGlow : MonoBehaviour
{
	private float currentRatio = -1f;

	public Renderer glow;

	public List<Renderer> glows;

	public float ratio;

	private void Start()
	{
		this.UpdateGlowEffect();
	}

	public void UpdateRatio(float ratio)
	{
		if (this.currentRatio != ratio)
		{
			this.ratio = ratio;
			this.UpdateGlowEffect();
		}
	}

	[ContextMenu("Update")]
	private void UpdateGlowEffect()
	{
		if (this.glow != null)
		{
			if (this.ratio == 0f)
			{
				this.glow.enabled = false;
			}
			else if (!this.glow.enabled)
			{
				this.glow.enabled = true;
			}
			// Alpha is written even while the renderer is disabled, so it is already correct when
			// the renderer is enabled again.
			this.glow.material.SetFloat("_Alpha", this.ratio);
		}
		if (this.glows != null)
		{
			for (int i = 0; i < this.glows.Count; i++)
			{
				Renderer renderer = this.glows[i];
				if (renderer != null)
				{
					if (this.ratio == 0f)
					{
						renderer.enabled = false;
					}
					else if (!renderer.enabled)
					{
						renderer.enabled = true;
					}
					renderer.material.SetFloat("_Alpha", this.ratio);
				}
			}
		}
		this.currentRatio = this.ratio;
	}
}
