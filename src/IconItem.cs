using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The UI icon of one item (or one stack). It is made from the item's icon prefab, sits in one
/// IconsHolder at a time and passes a used item on to EventManager.OnUseItem.
/// </summary>
public class IconItem : MonoBehaviour
{
    private static readonly Color backlightColor = Color.yellow;

    private BaseItem item;
    private Image image;
    private bool backlight;

    public BaseItem Item
    {
        get
        {
            return item;
        }
    }

    /// <summary>
    /// The holder whose Icons list has this icon; null while it is in none (worn, or being moved).
    /// </summary>
    public IconsHolder Holder
    {
        get;
        internal set;
    }

    /// <summary>
    /// The highlight shows as the tint of the icon's Image.
    /// </summary>
    public bool Backlight
    {
        get
        {
            return backlight;
        }
        set
        {
            backlight = value;
            if (image == null)
            {
                image = GetComponent<Image>();
            }
            if (image != null)
            {
                image.color = value ? backlightColor : Color.white;
            }
        }
    }

    /// <summary>
    /// A new icon for the item from its icon prefab. A missing prefab (ObjectManager logs it) gives
    /// a bare object, so the item is not lost.
    /// </summary>
    public static IconItem Create(BaseItem item)
    {
        GameObject obj = ObjectManager.Instance.GetObject(item.IconPath);
        if (obj == null)
        {
            obj = new GameObject(item.Name);
        }
        IconItem icon = obj.GetComponent<IconItem>();
        if (icon == null)
        {
            icon = obj.AddComponent<IconItem>();
        }
        icon.Initialize(item);
        return icon;
    }

    public void Initialize(BaseItem item)
    {
        Unsubscribe();
        this.item = item;
        UsedItem used = item as UsedItem;
        if (used != null)
        {
            used.OnUseItem += OnItemUsed;
        }
    }

    private void Awake()
    {
        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(OnClick);
        }
    }

    /// <summary>
    /// A tap on the icon highlights it (a weapon's ammo too) and opens the action popup for it.
    /// </summary>
    private void OnClick()
    {
        Backlight = true;
        WeaponItem weapon = item as WeaponItem;
        if (weapon != null)
        {
            EventManager.Instance.ItemBacklight(weapon.Ammo, true);
        }
        Singleton<ActionPopUp>.Instance.ShowActions(this);
    }

    private void OnDestroy()
    {
        Unsubscribe();
    }

    private void Unsubscribe()
    {
        UsedItem used = item as UsedItem;
        if (used != null)
        {
            used.OnUseItem -= OnItemUsed;
        }
    }

    /// <summary>
    /// A used-up stack leaves its holder and its icon goes; listeners of OnUseItem still see it.
    /// </summary>
    private void OnItemUsed()
    {
        if (EventManager.Instance.OnUseItem != null)
        {
            EventManager.Instance.OnUseItem(this);
        }
        if (item.Count <= 0)
        {
            if (Holder != null)
            {
                Holder.Remove(this);
            }
            Destroy(gameObject);
        }
    }
}
