/*
 * Fills the properties window for one item. Show collects name and text pairs: weight and price
 * first, then the pairs of each item class the item is an instance of, then a special item's
 * features. It writes them in order into the child ItemPropertiesLine components, each labelled
 * from the localization table with a sprite picked by the property's position in Names. Close
 * hides the window and runs the callback Show was given.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Localization;

/// <summary>
/// The item properties window: one child ItemPropertiesLine per property of the item, the rest
/// closed.
/// </summary>
public class ItemProperties : BaseUIWindow
{
    /// <summary>
    /// What one line shows: a sprite, left null when there is none, and the localized label text.
    /// </summary>
    [Serializable]
    public class LineDescription
    {
        public Sprite sprite;
        public string text;
    }

    public static class Description
    {
        public static class Id
        {
            /// <summary>
            /// Property names, also the localization keys of their labels. A special item's feature
            /// uses these names: 6, 7 and 9 are the detectors' thresholds, "heal" and "radiation"
            /// the artefacts' effects.
            /// </summary>
            public static readonly string[] Names =
            {
                "weight", "price", "caliber", "damage", "heal", "calories", "chemicalThreshold",
                "heatThreshold", "antiradiation", "radiationThreshold", "radiation", "capacity",
                "energy", "ammo", "accuracy", "fireRate", "comfort"
            };
        }
    }

    [SerializeField]
    private Button closeButton;
    /// <summary>
    /// A sprite per property, in the order of Description.Id.Names; missing ones show none.
    /// </summary>
    [SerializeField]
    private Sprite[] sprites;

    private Action onClose;
    /// <summary>
    /// Cleared at each Show. Keys are property names and values are already text; the list order
    /// decides which line shows which pair.
    /// </summary>
    private List<KeyValuePair<string, string>> properties = new List<KeyValuePair<string, string>>();

    protected override void Awake()
    {
        base.Awake();
        if (closeButton != null)
        {
            closeButton.onClick.AddListener(Close);
        }
    }

    public void Show(BaseItem item, Action onClose)
    {
        this.onClose = onClose;
        properties.Clear();
        AddProperty(0, item.Weight);
        AddProperty(1, item.Price);

        // Each class check runs on its own, so an item matching several classes collects the pairs
        // of all of them.
        WeaponItem weapon = item as WeaponItem;
        if (weapon != null)
        {
            AddProperty(2, Config.GetAmmoName(weapon.Caliber));
            AddProperty(3, weapon.Damage);
            // Loaded count over AmmoCount, e.g. 12 and 30 give "12/30"; a null Ammo counts as 0
            // loaded.
            AddProperty(13, (weapon.Ammo != null ? weapon.Ammo.Count : 0) + "/" + weapon.AmmoCount);
            AddProperty(14, weapon.Accuracy);
            AddProperty(15, weapon.FireRate);
            AddProperty(16, weapon.Comfort);
        }
        AmmoItem ammo = item as AmmoItem;
        if (ammo != null)
        {
            AddProperty(2, Config.GetAmmoName(ammo.Caliber));
        }
        DrugItem drug = item as DrugItem;
        if (drug != null)
        {
            AddProperty(4, drug.HealPower);
        }
        EdibleItem edible = item as EdibleItem;
        if (edible != null)
        {
            AddProperty(5, edible.Calories);
        }
        AntiradinItem antiradin = item as AntiradinItem;
        if (antiradin != null)
        {
            AddProperty(8, antiradin.AntiRadiation);
        }
        BatteryItem battery = item as BatteryItem;
        if (battery != null)
        {
            AddProperty(11, battery.Capacity);
        }
        EnergyItem energy = item as EnergyItem;
        if (energy != null)
        {
            AddProperty(12, energy.Energy);
        }
        SpecialItem special = item as SpecialItem;
        if (special != null)
        {
            // Feature names are used as keys directly, not as indexes, so GetDescription finds a
            // sprite only when a name is one of Names.
            foreach (SpecialItemFeature feature in special.Infos.features)
            {
                properties.Add(new KeyValuePair<string, string>(feature.featureName, feature.featureValue.ToString()));
            }
        }

        // Pairs go to lines in the order GetComponentsInChildren returns them; lines left over are
        // closed, and pairs beyond the last line are only logged.
        ItemPropertiesLine[] lines = GetComponentsInChildren<ItemPropertiesLine>();
        for (int i = 0; i < lines.Length; i++)
        {
            if (i < properties.Count)
            {
                lines[i].Setup(GetDescription(properties[i].Key), properties[i].Value);
            }
            else
            {
                lines[i].Close();
            }
        }
        if (properties.Count > lines.Length)
        {
            Debug.LogWarning("Item properties: " + properties.Count + " properties for " + lines.Length + " lines");
        }
        SetActive(true);
    }

    private void AddProperty(int id, object value)
    {
        // Convert.ToString formats numbers with the current culture and turns a null value into an
        // empty string.
        properties.Add(new KeyValuePair<string, string>(Description.Id.Names[id], Convert.ToString(value)));
    }

    private LineDescription GetDescription(string name)
    {
        // A name not in Names gives -1 and so no sprite; the label still comes from localization,
        // which falls back to the name itself.
        int id = Array.IndexOf(Description.Id.Names, name);
        LineDescription description = new LineDescription();
        description.text = LocalizationManager.GetLocalized(name);
        if (id >= 0 && sprites != null && id < sprites.Length)
        {
            description.sprite = sprites[id];
        }
        return description;
    }

    /// <summary>
    /// Hides the window and runs the callback given to Show, once.
    /// </summary>
    public void Close()
    {
        SetActive(false);
        // The callback is cleared before it runs, so a second Close, even one made from inside the
        // callback, does not run it again.
        Action callback = onClose;
        onClose = null;
        if (callback != null)
        {
            callback();
        }
    }
}
