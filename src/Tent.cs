/*
 * Outside town scenes it disables itself, which also holds back Start; otherwise Start tags its
 * Identity as a tent.
 */
using UnityEngine;

public class Tent : MonoBehaviour {

	void Awake()
	{
		if (GameManager.IsTownScene() == false)
		{
			this.enabled = false;
			return;
		}
	}

	void Start()
	{
		GOHelper.GetComponent<Identity>(this.gameObject).instanceID.idType = IdentifierType.Tent;
	}
}
