/*
 * Sets the texture row shown by a group of eye renderers, and hides those renderers when the
 * camera faces the same way as the animal or is farther away than lodDistance. OnEnable applies
 * the texture and then starts a visibility check that repeats every 0.1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimalEye : MonoBehaviour
{
	public List<Transform> eyes;

	public int eyeIndex;

	public float lodDistance;

	private Transform cameraTransform;

	private void OnEnable()
	{
		cameraTransform = GameManager.Scene.MainCamera.transform;
		UpdateEyes();
		StartCoroutine(CheckEyeLOD());
	}

	private void UpdateEyes()
	{
		for (int i = 0; i < eyes.Count; i++)
		{
			// Each eyeIndex step moves the texture V offset by a quarter, so index 2 gives 0.5.
			// Reading material gives every renderer its own material copy.
			eyes[i].GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0f, (float)eyeIndex * 0.25f);
		}
	}

	public void SetEye(int eyeIndex)
	{
		this.eyeIndex = eyeIndex;
		UpdateEyes();
	}

	private IEnumerator CheckEyeLOD()
	{
		while (true)
		{
			float dot = Vector3.Dot(cameraTransform.forward, base.transform.forward);
			bool visible = dot < 0.3f;
			if (visible)
			{
				// Squared distances are compared, which avoids a square root.
				visible = Vector3.SqrMagnitude(cameraTransform.position - base.transform.position) < lodDistance * lodDistance;
			}
			for (int i = 0; i < eyes.Count; i++)
			{
				eyes[i].gameObject.SetActive(visible);
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
}
