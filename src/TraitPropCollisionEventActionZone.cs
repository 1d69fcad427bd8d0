/*
 * Forwards ZoneEnter and ZoneExit messages for a listed id to the TraitPropZone that GOHelper
 * returns for this GameObject, calling its Enter or Exit once per matching entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TraitPropCollisionEventActionZone : MonoBehaviour
{
    [Serializable]
    public class Zone
    {
        public string id;
    }

    public List<Zone> zones;

    void ZoneEnter(string id)
    {
        for (int i=0; i<zones.Count; i++)
        {
            var zone = zones[i];
            if (zone.id == id)
            {
                TraitPropZone propZone = GOHelper.GetComponent<TraitPropZone>(gameObject);
                propZone.Enter();
            }
        }
    }

    void ZoneExit(string id)
    {
        for (int i=0; i<zones.Count; i++)
        {
            var zone = zones[i];
            if (zone.id == id)
            {
                TraitPropZone propZone = GOHelper.GetComponent<TraitPropZone>(gameObject);
                propZone.Exit();
            }
        }
    }
}
