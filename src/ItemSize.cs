/// <summary>
/// A serializable grid size with a column and a row. Equality compares both fields, and a hash is
/// built from both so that equal sizes hash alike. Zero is a shared size of zero by zero.
/// </summary>
[System.Serializable]
public struct ItemSize
{
    public static ItemSize Zero = new ItemSize(0, 0);

    public int column;
    public int row;

    /// <summary>
    /// The row argument comes first, but ToString prints the column first.
    /// </summary>
    public ItemSize(int row, int column)
    {
        this.column = column;
        this.row = row;
    }

    public override string ToString()
    {
        return string.Format("Column :{0} Row: {1}", column, row);
    }

    public override bool Equals(object obj)
    {
        if(!(obj is ItemSize))
        {
            return false;
        }

        ItemSize item = (ItemSize)obj;

        return column == item.column && row == item.row;
    }

    public override int GetHashCode()
    {
        // For column 2 and row 1: 17*23+2 = 393, then 393*23+1 = 9040.
        int hash = 17;
        hash = hash * 23 + column.GetHashCode();
        hash = hash * 23 + row.GetHashCode();
        return hash;
    }

    public static bool operator == (ItemSize x, ItemSize y)
    {
        return x.column == y.column && x.row == y.row;
    }

    public static bool operator != (ItemSize x, ItemSize y)
    {
        return x.column != y.column || x.row != y.row;
    }
}
