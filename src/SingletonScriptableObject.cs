/*
 * Gives each ScriptableObject subclass one shared instance, reusing any loaded asset of type T
 * before creating a new one in memory.
 */
using System.Linq;
using UnityEngine;

public abstract class SingletonScriptableObject<T> : ScriptableObject where T : ScriptableObject
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            // Unity's bool conversion treats a destroyed object as missing, so it is looked up
            // again.
            if (!_instance)
            {
                _instance = Resources.FindObjectsOfTypeAll<T>().FirstOrDefault();
            }
            if (_instance == null)
            {
                _instance = ScriptableObject.CreateInstance<T>();
            }
            return _instance;
        }
    }

    protected SingletonScriptableObject() { }
}
