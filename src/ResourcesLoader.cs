/*
 * Thin wrappers over Unity's Resources loading, plus helpers that load one asset per enum member,
 * collect asset names containing a substring, and cut a forward-slash path down to the part
 * starting at a given directory.
 */
using System;
using UnityEngine;


public static class ResourcesLoader
{

    public static T Load<T>(string path) where T: UnityEngine.Object
    {
        return Resources.Load<T>(path);
    }

    public static T[] LoadAll<T>(string path) where T: UnityEngine.Object
    {
        return Resources.LoadAll<T>(path);
    }

    public static T[] LoadAll<T, T1>(string path) where T : UnityEngine.Object where T1 : struct, IConvertible
    {
        T[] retValue = null;
        if (!typeof(T1).IsEnum) //enumarated types only
        {
            throw new ArgumentException("T must be an enumerated type");
        }
        // The result is indexed like Enum.GetNames, so retValue[i] is the asset named after the
        // i-th enum name.
        string[] names = Enum.GetNames(typeof(T1));
        retValue = new T[names.Length];
        for (int i = 0; i < retValue.Length; i++)
        {
            // The name is appended with no separator, so path must already end with one, e.g.
            // "Icons/" + "Sword" gives "Icons/Sword".
            retValue[i] = Resources.Load<T>(path + names[i]);
            if (retValue[i] == null)
            {
                // One missing asset aborts the whole load.
                throw new ArgumentException("Resources.Load Error Wrong Path");
            }
        } 
        return retValue;
    }

    public static string[] GetNames(string path, string nameMask)
    {
        UnityEngine.Object[] loadedObjects = Resources.LoadAll(path);
        // The array is sized for every loaded object, so entries whose names lack nameMask stay
        // null rather than being removed.
        string[] retValue = new string[loadedObjects.Length];
        for (int i = 0; i < retValue.Length; i++)
        {
            if (loadedObjects[i].name.Contains(nameMask))
                retValue[i] = loadedObjects[i].name;
        }
        return retValue;
    }

    /// <summary>
    /// Crop part of the path 
    /// </summary>
    /// <param name="path">Target path</param>
    /// <param name="startAfterPart">Name of url directory in the path</param>
    public static string CropPath(string path, string startAfterPart)
    {
        string[] splitPath = path.Split(System.IO.Path.AltDirectorySeparatorChar);
        int startIndex = -1;

        for (int i = 0; i < splitPath.Length; i++)
        {
            if (splitPath[i].Equals(startAfterPart, StringComparison.OrdinalIgnoreCase))
            {
                startIndex = i;
                break;
            }
        }

        // Nothing was found
        if(startIndex == -1)
        {
            return null;
        }

        // Removal of extension
        if(splitPath.Length > 0)
        {
            int lastItemIndex = splitPath.Length - 1;
            // Everything from the first dot of the last segment is cut, so "a.b.png" becomes "a".
            int extensionCutIndex = splitPath[lastItemIndex].IndexOf(".", StringComparison.OrdinalIgnoreCase);
            if (extensionCutIndex >= 0)
            {
                splitPath[lastItemIndex] = splitPath[lastItemIndex].Substring(0, extensionCutIndex);
            }
        }

        char alternativeSeparator = System.IO.Path.AltDirectorySeparatorChar;
        // The matched directory is kept: "Assets/Resources/Items/Apple.png" with "resources" gives
        // "Resources/Items/Apple".
        return string.Join(alternativeSeparator.ToString(), splitPath, startIndex, splitPath.Length - startIndex);
    }
}
