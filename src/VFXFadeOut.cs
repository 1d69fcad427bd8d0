/*
 * Fades an object out by swapping in a transparent copy of its material and lowering _Alpha from 1
 * to 0 over a given time. The stored shared material is restored when EndVFX runs or the component
 * is disabled.
 */
using System.Collections;

using UnityEngine;

public class VFXFadeOut : MonoBehaviour
{
	private Material originalMaterial;

	private void Awake()
	{
		this.originalMaterial = base.GetComponent<Renderer>().sharedMaterial;
	}

	public void StartVFX(float time)
	{
		if (this.originalMaterial == null)
		{
			return;
		}
		// Only shaders whose names contain Prop or Tree get a transparent copy. For any other
		// shader, the coroutine fades the renderer's own material instance.
		if (this.originalMaterial.shader.name.Contains("Prop"))
		{
			Material material = new Material(Shader.Find("Custom/Prop - Transparent"));
			material.CopyPropertiesFromMaterial(this.originalMaterial);
			material.SetFloat("_Alpha", 1f);
			base.GetComponent<Renderer>().material = material;
		}
		else if (this.originalMaterial.shader.name.Contains("Tree"))
		{
			Material material2 = new Material(Shader.Find("Custom/Tree - Transparent"));
			material2.CopyPropertiesFromMaterial(this.originalMaterial);
			material2.SetFloat("_Alpha", 1f);
			base.GetComponent<Renderer>().material = material2;
		}
		base.StartCoroutine(this.Play(base.GetComponent<Renderer>().material, time));
	}

	private IEnumerator Play(Material material, float time)
	{
		float startTime = Time.time;
		float t = 0f;
		do
		{
			// For example, with a time of 2 s, after 1 s t is 0.5 and alpha is 0.5. The do-while
			// writes alpha at least once and stops after writing 0.
			t = Mathf.Clamp01((Time.time - startTime) / time);
			material.SetFloat("_Alpha", 1f - t);
			yield return null;
		}
		while (t < 1f);
		yield break;
	}

	public void EndVFX()
	{
		if (this.originalMaterial == null)
		{
			return;
		}
		base.GetComponent<Renderer>().material = this.originalMaterial;
	}

	private void OnDisable()
	{
		this.EndVFX();
	}
}
