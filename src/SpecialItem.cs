/*
 * A single, unstackable item that carries a text block of numeric features and a prefab path, and
 * turns itself into named SQLite parameters. Infos parses Info on first access and caches the
 * result. Copy builds a new item through the constructor, so the copy parses its own features
 * again when they are first read.
 */
using System.Globalization;
using UnityEngine;
using Mono.Data.Sqlite;

public class SpecialItem : BaseItem
{
    private SpecialItemInfo infos;
    public SpecialItem(string name, string description, float weight, float price, ItemSize iconSize, string iconPath, string pickUpPath, string info, string prefabPath, WearTypes wearType, WearState wearState) :
        base(name, description, weight, price, iconSize, iconPath, pickUpPath, wearType, wearState)
    {
        // The count is fixed at 1.
        m_count = 1;
        Info = info;
        PrefabPath = prefabPath;
    }

    public SpecialItemInfo Infos
    {
        get
        {
            // The parse happens once. Later reads return the same SpecialItemInfo even if Info
            // changes through its protected setter.
            if(infos == null)
            {
                string rawInfo = Info;

                if(string.IsNullOrEmpty(rawInfo))
                {
                    infos = new SpecialItemInfo();
                    return infos;
                }

                // Each line holds one feature. Empty lines, including a trailing newline, are
                // skipped.
                string[] texts = rawInfo.Split('\n');

                infos = new SpecialItemInfo();

                for(int i = 0; i < texts.Length; i++)
                {
                    if(string.IsNullOrEmpty(texts[i]))
                    {
                        continue;
                    }

                    // A line needs exactly one '='. For example, "damage=1.5" gives the name
                    // "damage" and the value 1.5, while "a=b=c" or "x" is logged and skipped.
                    string[] features = texts[i].Split('=');

                    if(features.Length != 2)
                    {
                        Debug.LogError("Error in info of the special item. Line index " + i + " " + texts[i]);
                        continue;
                    }

                    float value = 0;

                    // Values use a period decimal whatever the current culture. Unparsable values are
                    // logged and skipped.
                    if(!float.TryParse(features[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    {
                        Debug.LogError("Error in info of the special item. Line index " + i + " " + texts[i]);
                        continue;
                    }

                    // The name is kept as written, and duplicate names are added as separate
                    // features.
                    infos.features.Add(new SpecialItemFeature { featureName = features[0], featureValue = value });
                }
            }

            return infos;
        }
    }

    public string Info
    {
        get;
        protected set;
    }
    public string PrefabPath
    {
        get;
        protected set;
    }

    public override string Values
    {
        get
        {
            return "(@Id, @Name, @Description, @Weight, @Price, @IconColumn, @IconRow, @IconPath, @PickUpPath, @Count, @Info, @PrefabPath, @WearType, @WearState)";
        }
    }

    public override BaseItem Copy()
    {
        // The parsed feature cache is not copied, only the Info text.
        return new SpecialItem(Name, Description, Weight, Price, IconSize, IconPath, PickUpPath, Info, PrefabPath, WearType, wearState);
    }

    public override SqliteParameter[] GetParameters()
    {
        return new SqliteParameter[]
        {
            new SqliteParameter("@Id", null),
            new SqliteParameter("@Name", Name),
            new SqliteParameter("@Description", Description),
            new SqliteParameter("@Weight", Weight),
            new SqliteParameter("@Price", Price),
            new SqliteParameter("@IconColumn", IconSize.column),
            new SqliteParameter("@IconRow", IconSize.row),
            new SqliteParameter("@IconPath", IconPath),
            new SqliteParameter("@PickUpPath", PickUpPath),
            new SqliteParameter("@Count", m_count),
            new SqliteParameter("@Info", Info),
            new SqliteParameter("@PrefabPath", PrefabPath),
            new SqliteParameter("@WearType", (int)WearType),
            new SqliteParameter("@WearState", (int)wearState)
        };
    }
}
