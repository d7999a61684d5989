/*
 * One slot holding an item and a count, keeping its icon and count text in step. A slot flagged
 * isInventory reports each gain or loss to the inventory's LogItem. Fill passes true as the last
 * argument there; the other calls pass false.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[System.Serializable]
public class ItemSlot : MonoBehaviour {
    public int quantity;
    public TMP_Text quantityText;
    public Item item;
    public Image image;
    public InventoryController inventory;
    public bool isInventory;
    public bool isCrafting;

    /// <summary>
    /// Replaces whatever the slot held. Only the new amount is logged.
    /// </summary>
    public virtual void Fill(Item I, int quan) {
        image.gameObject.SetActive(true);
        quantityText.gameObject.SetActive(true);
        quantity = quan;
        quantityText.text = quantity.ToString();
        item = I;
        image.sprite = item.image;
        if(isInventory) inventory.LogItem(this, quan, true);
    }
    //returns overflow
    public virtual int Add(int quan) {
        int returnAmount;
        // For example, with maxStack 64 and quantity 60, adding 10 returns 6, logs 4 and leaves
        // 64.
        if (quan + quantity > item.maxStack) {
            returnAmount = (quan + quantity) - item.maxStack;
            if (isInventory) inventory.LogItem(this, quan - returnAmount, false);
            quantity = Mathf.Clamp(quan + quantity, 0, item.maxStack);
        }
        else {
            returnAmount = 0;
            if (isInventory) inventory.LogItem(this, quan, false);
            quantity += quan;
        }
        quantityText.text = quantity.ToString();
        return returnAmount;
    }
    //returns amount actually given
    public virtual int Split(int request) {
        // The amount given is capped at what the slot has. For example, with quantity 3, a request
        // of 5 returns 3 and the slot then clears.
        int receivedAmount = Mathf.Clamp(request, 0, quantity);
        if (isInventory) inventory.LogItem(this, -receivedAmount, false);
        quantity = Mathf.Clamp(quantity - request, 0, item.maxStack);
        quantityText.text = quantity.ToString();
        if (quantity == 0) Clear();
        return receivedAmount;
    }
    public virtual void Swap(ItemSlot toSwap) {//"this" gets items from argument
        // Reads item.name on both slots, and gives toSwap its item again by looking this slot's
        // old item up by name.
        string ogSlotName = item.name;
        int ogSlotAmount = quantity;
        quantity = toSwap.quantity;
        quantityText.text = quantity.ToString();
        item = toSwap.item;
        image.sprite = item.image;
        toSwap.quantity = ogSlotAmount;
        toSwap.quantityText.text = toSwap.quantity.ToString();
        toSwap.item = inventory.itemByName[ogSlotName].item;
        toSwap.image.sprite = toSwap.item.image;
        //We need to do this so if items get swapped between inventory and another inventory, both get updated. IE crafting
        if (isInventory && !toSwap.isInventory) {
            // Two entries: the item that came in is added, the one that left (now in the other slot)
            // is taken away.
            inventory.LogItem(this, quantity, false);
            inventory.LogItem(toSwap, -toSwap.quantity, false);
        }
        else if (!isInventory && toSwap.isInventory) {
            // Mirror case: this slot lost what it now holds to the inventory slot, and the
            // inventory slot gained it.
            inventory.LogItem(this, -quantity, false);
            inventory.LogItem(toSwap, toSwap.quantity, false);
        }
    }
    public virtual void Clear() {
		// The remaining count is logged as removed before it is zeroed.
		if (isInventory) inventory.LogItem(this, -quantity, false);
        quantity = 0;
        quantityText.text = quantity.ToString();
        item = null;
        image.sprite = null;
        image.gameObject.SetActive(false);
        quantityText.gameObject.SetActive(false);
    }
}
