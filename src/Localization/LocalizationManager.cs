/*
 * Returns the text for a key from a table parsed on the first call from the "Localization"
 * resource; an unknown or null key, or a missing resource, gives back the key itself.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Localization
{
    /// <summary>
    /// Texts of the language table, the TextAsset "Localization" with one "key=value" a line.
    /// </summary>
    public static class LocalizationManager
    {
        private static Dictionary<string, string> table;

        public static string GetLocalized(string key)
        {
            if (table == null)
            {
                table = new Dictionary<string, string>();
                TextAsset asset = Resources.Load<TextAsset>("Localization");
                if (asset != null)
                {
                    foreach (string line in asset.text.Split('\n'))
                    {
                        int index = line.IndexOf('=');
                        if (index > 0)
                        {
                            // Only the first '=' splits a line, so "a=b=c" maps a to "b=c"; a
                            // repeated key keeps the value of its last line.
                            table[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
                        }
                    }
                }
            }

            string text;
            return key != null && table.TryGetValue(key, out text) ? text : key;
        }
    }
}
