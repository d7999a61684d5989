using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the slots under content and counts how many of each item they hold.
/// </summary>
public class InventoryController : MonoBehaviour {
    public class ItemCount {
        public Item item;
        public int quantity;
    }
    public static InventoryController current;
    public Transform content;
    public List<Item> items = new List<Item>();
    public Dictionary<string, ItemCount> itemByName;
    void Awake() {
        current = this;
        itemByName = items.ToDictionary(item => item.name, item => new ItemCount { item = item });
    }
    /// <summary>
    /// Adds amount to the count of the slot's item: the whole new quantity when the slot was
    /// filled, else the change.
    /// </summary>
    public void LogItem(ItemSlot slot, int amount, bool filled) {
        itemByName[slot.item.name].quantity += amount;
    }
}
