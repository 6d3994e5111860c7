/// <summary>
/// Where an item is now. Inventory is the zero value.
/// </summary>
public enum WearState
{
    Inventory,
    Player,
    Bag,
    AllBuyItems,
    ItemsForBuy,
    AllSaleItems,
    ItemsForSale
}
