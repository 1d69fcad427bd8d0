/*
 * Turns every GameObject in the parts list on or off together; a null list does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class TraitFactoryParts : MonoBehaviour
{
    public List<GameObject> parts;

    public void SetActive(bool active) {
        if (parts != null) {
            for (int i = 0; i < parts.Count; i++)
                parts[i].gameObject.SetActive(active);
        }
    }
}
