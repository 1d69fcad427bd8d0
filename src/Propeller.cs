/*
 * Rocks the object around its local Z axis between -540 and 540 degrees.
 */
using UnityEngine;

public class Propeller : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        this.transform.localRotation = Quaternion.Euler(0, 0, Mathf.Sin(Time.time / 3) * 540);
    }
}
