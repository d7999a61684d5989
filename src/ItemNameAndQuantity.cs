/// <summary>
/// An item name with a count, used for crafting requirements and products.
/// </summary>
[System.Serializable]
public class ItemNameAndQuantity {
    public string name;
    public int quantity;
}
