/*
 * Destroys its own GameObject lifetime seconds after Start, through a delayed Invoke.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour {

	public float lifetime;
	
	void Start () 
	{
		Invoke("DestroyMe" , lifetime);
	}

	void DestroyMe()
	{
		Destroy(gameObject);
	}
}
