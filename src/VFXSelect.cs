/*
 * Highlights an object by swapping its material for a rim-lit selection variant chosen by the
 * original shader's name, and restores the stored shared material on deselect or disable. Play
 * keeps the highlight until DeselectTargetFX is called, while PlayOnce removes it after one
 * second. The playing flag blocks a second swap while one is active.
 */
using System.Collections;

using UnityEngine;

public class VFXSelect : MonoBehaviour
{
	private Material originalMaterial;

	private bool playing;

	private void Awake()
	{
		this.originalMaterial = base.GetComponent<Renderer>().sharedMaterial;
	}

	public bool IsPlaying()
	{
		return this.playing;
	}

	public void Play()
	{
		this.SelectTargetFX(false);
	}

	public void PlayOnce()
	{
		this.SelectTargetFX(true);
	}

	private void SelectTargetFX(bool once)
	{
		if (this.originalMaterial == null)
		{
			return;
		}
		// Returning here keeps the first swapped material instead of replacing it with a new one.
		if (this.playing)
		{
			return;
		}
		// Names are tested in order: Tree, then Window Frame, then Prop - (2Tex) Illum. Anything
		// else falls through to the generic selected shader unless it is excluded below.
		if (this.originalMaterial.shader.name.Contains("Tree"))
		{
			// Tree materials keep their own shader and only turn on the rim and select keywords.
			Material material = new Material(this.originalMaterial);
			material.EnableKeyword("RIMLIGHT_ON");
			material.EnableKeyword("SELECTVFX_ON");
			material.SetColor("_RimColor", new Color(0.5137255f, 0.5137255f, 0.5137255f));
			base.GetComponent<Renderer>().material = material;
		}
		else if (this.originalMaterial.shader.name.Contains("Window Frame"))
		{
			Material material2 = new Material(Shader.Find("Custom/Window Frame - Selected"));
			material2.CopyPropertiesFromMaterial(this.originalMaterial);
			material2.SetFloat("_Alpha", 1f);
			material2.SetColor("_RimColor", new Color(0.5137255f, 0.5137255f, 0.5137255f));
			base.GetComponent<Renderer>().material = material2;
		}
		else if (this.originalMaterial.shader.name.Contains("Prop - (2Tex) Illum"))
		{
			Material material3 = new Material(Shader.Find("Custom/Prop - (2Tex) Illum Selected"));
			material3.CopyPropertiesFromMaterial(this.originalMaterial);
			material3.SetColor("_RimColor", new Color(0.5137255f, 0.5137255f, 0.5137255f));
			base.GetComponent<Renderer>().material = material3;
		}
		else
		{
			// These two shader families get no highlight and leave playing false, so IsPlaying
			// keeps returning false.
			if (this.originalMaterial.shader.name.Contains("Prop - (2Tex, 3CH) Illum"))
			{
				return;
			}
			if (this.originalMaterial.shader.name.Contains("Prop - Normal Rim"))
			{
				return;
			}
			Material material4 = new Material(Shader.Find("Custom/Prop - Selected"));
			material4.CopyPropertiesFromMaterial(this.originalMaterial);
			material4.SetFloat("_Alpha", 1f);
			material4.SetColor("_RimColor", new Color(0.5137255f, 0.5137255f, 0.5137255f));
			base.GetComponent<Renderer>().material = material4;
		}
		this.playing = true;
		if (once)
		{
			base.StartCoroutine(this.WaitAndStopFX(1f));
		}
	}

	private IEnumerator WaitAndStopFX(float time)
	{
		yield return new WaitForSeconds(time);
		this.DeselectTargetFX();
		yield break;
	}

	public void DeselectTargetFX()
	{
		if (this.originalMaterial == null)
		{
			return;
		}
		// Clearing the flag lets the next Play or PlayOnce swap the material again.
		this.playing = false;
		base.GetComponent<Renderer>().material = this.originalMaterial;
	}

	private void OnDisable()
	{
		this.DeselectTargetFX();
	}
}
