/*
 * Generic MonoBehaviour singleton: Instance returns a T already in the scene, or creates a
 * GameObject named after the type and adds a T to it, then marks it to survive scene loads.
 */
using System;
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T _Instance;
    private static readonly object _lock = new object();

    public static T Instance
    {
        get
        {
            // Checked before and after taking the lock so that later calls skip locking; Unity's
            // == also treats a destroyed object as null, so a destroyed instance is searched for
            // or created again.
            if (_Instance == null)
            {
                lock (_lock)
                {
                    if (_Instance == null)
                    {
                        _Instance = FindObjectOfType(typeof(T)) as T;
                        if (_Instance == null)
                        {
                            string goName = typeof(T).ToString();
                            // Keeps the text after the last dot, so "A.B.Foo" gives "Foo"; with no
                            // dot the index is -1, the start becomes 0 and the whole name is kept.
                            _Instance = new GameObject(goName.Substring(goName.LastIndexOf('.') + 1)).AddComponent<T>();

                        }
                        DontDestroyOnLoad(_Instance.gameObject);
                    }
                }
            }
            return _Instance;
        }
    }
}
