/*
 * Collects the target's VFXLight and VFXGlow components and the renderers under it, skipping
 * renderers marked TraitIgnoreSelectVFX. It then lowers each kept renderer's material render queue
 * once, at Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class HouseYard : MonoBehaviour
{
	public Transform target;
	[HideInInspector] public VFXLight[] lights;
	[HideInInspector] public VFXGlow[] glows;
	[HideInInspector] public List<Renderer> renderers;

	// Use this for initialization
	void Start()
	{
        lights = target.GetComponents<VFXLight>();
        glows = target.GetComponents<VFXGlow>();
		Renderer[] allRenderers = target.GetComponentsInChildren<Renderer>();
		renderers = new List<Renderer>(allRenderers.Length);
		for(int i = 0; i < allRenderers.Length; i++)
		{
			Renderer targetRenderer = allRenderers[i];
			if(targetRenderer.GetComponent<TraitIgnoreSelectVFX>() != null)
				continue;
			
			renderers.Add(targetRenderer);
		}
		ElevateRenderQueue();
	}

	void ElevateRenderQueue()
	{
		for(int i = 0; i < renderers.Count; i++)
		{
			var renderer = renderers[i];
			// Setting -1 makes Unity report the shader's own queue on the next read, so the offset
			// applies to the shader value: 3000 becomes 1900, and 2000 becomes 1300.
			renderers[i].material.renderQueue = -1;
			if(renderers[i].material.renderQueue >= 2450)
				renderers[i].material.renderQueue -= 1100;
			else
				renderers[i].material.renderQueue -= 700;
		}
	}
}
