/*
 * A weapon item with combat stats and an optional loaded ammo stack that must match its caliber.
 * Weight and price include the loaded ammo. Unload hands the ammo out and leaves the weapon
 * holding an empty stack. Copy clones the weapon and its ammo separately, and GetParameters turns
 * the stats into named SQLite parameters.
 */
using System;
using UnityEngine;
using Mono.Data.Sqlite;

public class WeaponItem : BaseItem
{
    /// <summary>
    /// A callback invoked by Unload with the removed ammo. A MemberwiseClone copy shares the same
    /// delegate.
    /// </summary>
    public Action<AmmoItem> OnUnload;

    /// <summary>
    /// -1 is the value when the slot constructor is not used.
    /// </summary>
    public int currentSlot = -1;

    public WeaponItem(string name, string description, float weight, float price, ItemSize iconSize, string iconPath, string pickUpPath, string modelPath, CALIBER caliber, int ammoCount, float accuracy, float comfort, float damage, float fireRate, WearTypes wearType, WearState wearState, AmmoItem ammo) :
        base(name, description, weight, price, iconSize, iconPath, pickUpPath, wearType, wearState)
    {
        m_count = 1;
        ModelPath = modelPath;
        Caliber = caliber;
        AmmoCount = ammoCount;
        Accuracy = accuracy;
        Comfort = comfort;
        Damage = damage;
        FireRate = fireRate;

        // Ammo whose caliber does not match is logged and refused, so Ammo stays null. Null ammo
        // is simply allowed.
        if(ammo != null)
        {
            if(ammo.Caliber != caliber)
            {
                Debug.Log(Name + " " + caliber + " try load " + ammo.Caliber);
            }
            else
            {
                Ammo = ammo;
            }
        }
    }

    public WeaponItem(string name, string description, float weight, float price, ItemSize iconSize, string iconPath, string pickUpPath, string modelPath, CALIBER caliber, int ammoCount, float accuracy, float comfort, float damage, float fireRate, WearTypes wearType, WearState wearState, int slot, AmmoItem ammo) :
        this(name, description, weight, price, iconSize, iconPath, pickUpPath, modelPath, caliber, ammoCount, accuracy, comfort, damage, fireRate, wearType, wearState, ammo)
    {
        currentSlot = slot;
    }

    public CALIBER Caliber
    {
        get;
        private set;
    }
    public AmmoItem Ammo
    {
        get;
        private set;
    }

    public int AmmoCount
    {
        get; private set;
    }

    public float Accuracy
    {
        get;
        private set;
    }

    public float Comfort
    {
        get;
        private set;
    }

    public float Damage
    {
        get;
        private set;
    }

    public float FireRate
    {
        get;
        private set;
    }

    public string ModelPath
    {
        get;
        private set;
    }

    /// <summary>
    /// The loaded ammo's total weight is added, for example a weapon of 3 with ammo weighing 0.5
    /// gives 3.5.
    /// </summary>
    public override float TotalWeight
    {
        get
        {
            if (Ammo != null)
            {
                return base.TotalWeight + Ammo.TotalWeight;
            }
            else
            {
                return base.TotalWeight;
            }
        }
    }

    public override float TotalPrice
    {
        get
        {
            if (Ammo != null)
            {
                return base.TotalPrice + Ammo.TotalPrice;
            }
            else
            {
                return base.TotalPrice;
            }
        }
    }

    public override string Values
    {
        get
        {
            return "(@Id, @Name, @Description, @Weight, @Price, @IconColumn, @IconRow, @IconPath, @PickUpPath, @ModelPath, @Count, @Caliber, @AmmoCount, @Accuracy, @Comfort," +
                "@Damage, @FireRate, @WearType, @WearState, @AmmoId, @CurrentSlot)";
        }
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
            new SqliteParameter("@ModelPath", ModelPath),
            new SqliteParameter("@Count",m_count),
            new SqliteParameter("@Caliber", (int)Caliber),
            new SqliteParameter("@AmmoCount", AmmoCount),
            new SqliteParameter("@Accuracy", Accuracy),
            new SqliteParameter("@Comfort", Comfort),
            new SqliteParameter("@Damage", Damage),
            new SqliteParameter("@FireRate", FireRate),
            new SqliteParameter("@WearType", (int)WearType),
            new SqliteParameter("@WearState", (int)wearState),
            new SqliteParameter("@CurrentSlot", currentSlot)
        };
    }

    public override string ToString()
    {
        return base.ToString() + string.Format("Caliber:{0}, Damage:{1}, Ammo:{2}/{3}, WearOn:{4}, CanWearOn:{5}", Caliber, Damage, (Ammo != null? Ammo.Count : 0), AmmoCount, wearState, WearType);
    }

    public AmmoItem Unload()
    {
        // Copy(count) clones the ammo with its full count. Here that is, for example, 20 rounds.
        AmmoItem ammo = (AmmoItem)Ammo.Copy(Ammo.Count);
        // Zeroing the weapon's own stack after the copy means the rounds exist only in the
        // returned item.
        Ammo.Count = 0;

        if(OnUnload != null)
        {
            OnUnload.Invoke(ammo);
        }

        return ammo;
    }

    public override BaseItem Copy()
    {
        WeaponItem temp = (WeaponItem)MemberwiseClone();
        // The ammo is cloned too, so the copy and the original never share an ammo stack whose
        // count Unload would change.
        temp.Ammo = Ammo != null ? (AmmoItem)Ammo.Copy() : null;
        return temp;
    }
}
