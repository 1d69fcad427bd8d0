/*
 * Turns GameObjects on or off for the GameObjectOn and GameObjectOff messages sent by
 * TraitPropAnimEvents, switching every list entry whose id matches the message's target id, so one
 * id can drive several objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class TraitPropAnimEventActionGameObject : MonoBehaviour
{
    [System.Serializable]
    public class Target
    {
        public string id;
        public GameObject target;
    }

    public List<Target> gameObjects;

    void GameObjectOn(string id)
    {
        for (int i = 0; i < gameObjects.Count; i++)
        {
            var target = gameObjects[i];
            if (target.id == id)
                target.target.SetActive(true);
        }
    }

    void GameObjectOff(string id)
    {
        for (int i = 0; i < gameObjects.Count; i++)
        {
            var target = gameObjects[i];
            if (target.id == id)
                target.target.SetActive(false);
        }
    }
}
