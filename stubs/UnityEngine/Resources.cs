// A stand-in for the Unity engine: Resources, backed by the assets the host registered and by text files on disk.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public static class Resources
{
    public static Object Load(string path) => Load<Object>(path);

    public static T Load<T>(string path) where T : Object
    {
        foreach (KeyValuePair<string, Object> entry in EngineHost.resources)
        {
            T found = entry.Key == path ? Match<T>(entry.Value) : null;
            if (found is not null)
            {
                return found;
            }
        }
        if (typeof(T).IsAssignableFrom(typeof(TextAsset)))
        {
            foreach (KeyValuePair<string, string> file in TextFiles(Path.GetDirectoryName(path) ?? "", false))
            {
                if (file.Key == path)
                {
                    return (T)(Object)new TextAsset(File.ReadAllBytes(file.Value)) { name = Path.GetFileName(path) };
                }
            }
        }
        return null;
    }

    public static Object[] LoadAll(string path) => LoadAll<Object>(path);

    /// <summary>Every asset of type T registered under the folder (any depth), in registration order.</summary>
    public static T[] LoadAll<T>(string path) where T : Object
    {
        string prefix = path.TrimEnd('/');
        prefix = prefix.Length == 0 ? "" : prefix + "/";
        List<T> results = new List<T>();
        HashSet<string> registered = new HashSet<string>();
        foreach (KeyValuePair<string, Object> entry in EngineHost.resources)
        {
            registered.Add(entry.Key);
            T found = entry.Key.StartsWith(prefix, StringComparison.Ordinal) ? Match<T>(entry.Value) : null;
            if (found is not null)
            {
                results.Add(found);
            }
        }
        if (typeof(T).IsAssignableFrom(typeof(TextAsset)))
        {
            foreach (KeyValuePair<string, string> file in TextFiles(prefix, true))
            {
                if (!registered.Contains(file.Key))
                {
                    results.Add((T)(Object)new TextAsset(File.ReadAllBytes(file.Value)) { name = Path.GetFileName(file.Key) });
                }
            }
        }
        return results.ToArray();
    }

    /// <summary>The asset itself if it is a T, or the T component of a registered GameObject.</summary>
    private static T Match<T>(Object asset) where T : Object
    {
        if (asset is T found)
        {
            return found;
        }
        if (asset is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)))
        {
            return go.GetComponent(typeof(T)) as T;
        }
        return null;
    }

    /// <summary>Files under AppContext.BaseDirectory/Resources/folder: Resources path (no extension) to file path.</summary>
    private static List<KeyValuePair<string, string>> TextFiles(string folder, bool recursive)
    {
        List<KeyValuePair<string, string>> files = new List<KeyValuePair<string, string>>();
        string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        string directory = Path.Combine(root, folder);
        if (!Directory.Exists(directory))
        {
            return files;
        }
        string[] found = Directory.GetFiles(directory, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
        Array.Sort(found, StringComparer.Ordinal);
        foreach (string file in found)
        {
            // Every file but .meta becomes a TextAsset in this stub, unlike Unity, where only
            // text-asset extensions such as .txt, .json or .bytes load as TextAsset and a .png,
            // for example, loads as a texture.
            if (!file.EndsWith(".meta", StringComparison.Ordinal))
            {
                string relative = Path.GetRelativePath(root, file).Replace(Path.DirectorySeparatorChar, '/');
                string directoryPart = Path.GetDirectoryName(relative)?.Replace(Path.DirectorySeparatorChar, '/') ?? "";
                string name = Path.GetFileNameWithoutExtension(relative);
                files.Add(new KeyValuePair<string, string>(directoryPart.Length == 0 ? name : directoryPart + "/" + name, file));
            }
        }
        return files;
    }
}
