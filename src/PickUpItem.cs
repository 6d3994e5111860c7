/*
 * A world object holding an item that the player can pick up, plus a plain record with the
 * position, rotation and item used to place one. Initialize must supply the item before Start,
 * otherwise Start destroys the object. OnUse raises the pick-up event, plays a sound and destroys
 * the object, and OnDisable then reports the removal through EventManager.
 */
using UnityEngine;
using UnityEngine.UI;
using Localization;

public class PickUpItem : MonoBehaviour, InteractionObject
{
    private Sprite m_icon;
    private BaseItem m_item;

    public int Id
    {
        get;
        private set;
    }

    private Rigidbody body;

    public BaseItem Item
    {
        get
        {
            return m_item;
        }
    }

    public Rigidbody Body
    {
        get
        {
            if(body != null)
            {
                return body;
            }
            else
            {
                body = GetComponent<Rigidbody>();
                return body;
            }
        }
    }

    public Sprite GetSprite
    {
        get
        {
            if(m_icon == null)
            {
                // This creates an instance of the icon prefab, parents it under this object and
                // reads its Image sprite. The instance stays in the scene.
                GameObject icon = ObjectManager.Instance.GetObject(m_item.IconPath);
                if(icon != null)
                {
                    icon.transform.SetParent(transform);
                    Image i = icon.GetComponent<Image>();
                    if(i != null)
                    {
                        m_icon = i.sprite;
                    }
                }
            }

            return m_icon;
        }
    }

    public string GetName
    {
        get
        {
            return LocalizationManager.GetLocalized(m_item.Name);
        }
    }

    void Awake()
    {
        body = GetComponent<Rigidbody>();
    }

    void Start()
    {
        // Start runs after Initialize only if Initialize was called in the same frame as the
        // object was created. An item set later is too late.
        if(m_item == null)
        {
            Destroy(gameObject);
        }
    }

    void OnDisable()
    {
        // This also fires whenever the object is disabled, not only when it is destroyed.
        if(EventManager.Instance.OnDestroyPickUpItem != null)
        {
            EventManager.Instance.OnDestroyPickUpItem(this);
        }
    }

    public void Initialize(int id, BaseItem item)
    {
        m_item = item;
        Id = id;
    }

    public void Initialize(BaseItem item)
    {
        m_item = item;
        // Id -1 marks an item placed without a stored id.
        Id = -1;
    }

    public void OnUse(Player actor)
    {
        // The item is handed on before the object is destroyed, so the item itself outlives this
        // object.
        EventManager.Instance.PickUp(m_item);
        AudioManager.Instance.PlaySound("pickUpItem");
        Destroy(gameObject);
    }

    public bool CanInteract(Player actor)
    {
        return true;
    }
}


public class PickUpItemData
{
    /// <summary>
    /// The rotation is built from the components in x, y, z, w order.
    /// </summary>
    public PickUpItemData(int id, float x, float y, float z, float rX, float rY, float rZ, float rW, BaseItem item)
    {
        Id = id;
        Position = new Vector3(x, y, z);
        Rotation = new Quaternion(rX, rY, rZ, rW);
        Item = item;
    }

    public int Id
    {
        get;
        private set;
    }

    public Vector3 Position
    {
        get;
        private set;
    }

    public Quaternion Rotation
    {
        get;
        private set;
    }

    public BaseItem Item
    {
        get;
        private set;
    }
}
