/*
 * Caches prefabs by asset path and creates instances of them through a single shared instance.
 * PreLoad fills the cache from the weapon and icon folders. GetObject first looks in the cache and
 * otherwise loads the prefab through GetPrefab and caches it under the path it was asked for. Each
 * call to GetObject returns a new instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectManager
{
    private ObjectManager() { }
    private static readonly ObjectManager instance = new ObjectManager();

    public static ObjectManager Instance
    {
        get
        {
            return instance;
        }
    }

    private Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>();
    private char dot = '.';
    /// <summary>
    /// The length of the "Assets/Resources/" prefix that GetPrefab removes.
    /// </summary>
    private const int startIndex = 17;

    public void PreLoad()
    {
        string path = null;

        GameObject[] tempObjects = ResourcesLoader.LoadAll<GameObject>("Prefabs/Weapons");

        for (int i = 0; i < tempObjects.Length; i++)
        {
            // The cache keys are full asset paths, so GetObject lookups must use this same format
            // to hit the cache.
            path = string.Format("Assets/Resources/Prefabs/Weapons/{0}.prefab", tempObjects[i].name);
            if (!prefabCache.ContainsKey(path))
            {
                prefabCache.Add(path, tempObjects[i]);
            }
            else
            {
                Debug.LogWarning(path + " already loaded");
            }
        }

        tempObjects = ResourcesLoader.LoadAll<GameObject>("Prefabs/Icons");

        for (int i = 0; i < tempObjects.Length; i++)
        {
            path = string.Format("Assets/Resources/Prefabs/Icons/{0}.prefab", tempObjects[i].name);
            if (!prefabCache.ContainsKey(path))
            {
                prefabCache.Add(path, tempObjects[i]);
            }
            else
            {
                Debug.LogWarning(path + " already loaded");
            }
        }
    }

    public GameObject GetPrefab(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }

        // For example, "Assets/Resources/Prefabs/Icons/X.prefab" becomes "Prefabs/Icons/X" once
        // the prefix and everything from the first '.' are removed. A path shorter than 17
        // characters makes Substring throw.
        string modifyedPath = path.Substring(startIndex);

        int dotIndex = modifyedPath.IndexOf(dot);

        if (dotIndex > -1)
        {
            modifyedPath = modifyedPath.Substring(0, dotIndex);
        }

        return ResourcesLoader.Load<GameObject>(modifyedPath);
    }

    public GameObject GetObject(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }

        GameObject prefab = null;

        // A cache hit returns a new instance of the cached prefab, never the prefab itself.
        if (prefabCache.TryGetValue(path, out prefab))
        {
            return GameObject.Instantiate(prefab);
        }

        prefab = GetPrefab(path);

        if (prefab != null)
        {
            prefabCache.Add(path, prefab);
            return GameObject.Instantiate(prefab);
        }

        Debug.LogError("Can't load GameObject at path: " + path);

        return null;
    }
}
