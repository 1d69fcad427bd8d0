/*
 * Moves this object each frame to a point offset from a target, and can destroy it after a set
 * lifetime.
 */
using UnityEngine;

public class AttachAsChild : MonoBehaviour
{
	public Vector3 targetOffset;
	public float time;
	private float startTime;
	private Transform target;
	private CharacterBase character;

	public Transform Target 
	{
		get 
		{ 
			return target; 
		}

		set 
		{ 
			target = value; 
			// The CharacterBase is cached so Update can follow the character's model position
			// instead of the transform; it is null when the target has none.
			character = target.GetComponent<CharacterBase>();
		}
	}

	void Start()
	{
		startTime = Time.time;
	}

	void Update()
	{
		// A time of 0 turns off the lifetime limit.
		if (time != 0 && Time.time - startTime >= time)
		{
			Destroy(this.gameObject);
			return;
		}

		if (target == null)
		{
			return;
		}

		if (character != null)
		{
			// The x and z offsets run along the parent's right and forward axes, and y runs along
			// the target's own up axis.
			transform.position = character.GetModelPosition() + target.parent.right * targetOffset.x + target.up * targetOffset.y + target.parent.forward * targetOffset.z;
			return;
		}

		transform.position = target.position + target.parent.right * targetOffset.x + target.up * targetOffset.y + target.parent.forward * targetOffset.z;
	}
}
