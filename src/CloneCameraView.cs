using UnityEngine;

public class CloneCameraView : MonoBehaviour 
{
	public Camera source;
	public Camera target;

	// Update is called once per frame
	void Update () 
	{
		// Copies only the field of view each frame; the target keeps its own position and
		// rotation.
		target.fieldOfView = source.fieldOfView;
	}
}
