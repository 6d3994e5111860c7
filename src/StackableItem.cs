using System;

/// <summary>
/// Base for items held in stacks: the count is multiplied into total weight, every count change is
/// reported through OnUpdateCount, and two stacks count as equal when they share an icon path.
/// </summary>
public abstract class StackableItem : BaseItem, IEquatable<StackableItem>
{
    public Action<int> OnUpdateCount;
    

    public StackableItem(string name, string description, float weight,
        float price, ItemSize iconSize, string iconPath, string pickUpPath,
        int count, WearTypes wearType, WearState wearState) :
        base(name, description, weight, price, iconSize, iconPath, pickUpPath, wearType, wearState)
    {
        m_count = count;
    }

    public override int Count
    {
        get
        {
            return m_count;
        }
        set
        {
            // The value is stored before the callback runs, so handlers reading Count see the new
            // number.
            m_count = value;
            if (OnUpdateCount != null)
            {
                OnUpdateCount(m_count);
            }
        }
    }

    public override float TotalWeight
    {
        get
        {
            // A stack of 4 items weighing 0.5 each reports 2.
            return Weight * m_count;
        }
    }

    public abstract StackableItem Copy(int count);
	
	public bool Equals(StackableItem other)
    {
        // If parameter is null, return false.
        if (ReferenceEquals(null, other))
        {
            return false;
        }
        // Optimization for a common success case.
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        // Items with the same icon path are equal
        if (IconPath.Equals(other.IconPath))
        {
            return true;
        }
        return false;
    }
    public override bool Equals(object obj)
    {
        if (!(obj is StackableItem))
        {
            return false;
        }

        return Equals((StackableItem)obj);
    }
    public override int GetHashCode()
    {
        // Hashing only IconPath keeps hash codes consistent with Equals.
        return IconPath.GetHashCode();
    }

}
