using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Recipe button: takes the requirements from the slots under IC.content and puts the product into
/// them.
/// </summary>
public class CoFCraftingButton : MonoBehaviour {
    public List<ItemNameAndQuantity> requirements = new List<ItemNameAndQuantity>();
    public List<ItemNameAndQuantity> product = new List<ItemNameAndQuantity>();
    InventoryController IC;
    public void Start() {
        IC = InventoryController.current;
        // Without its own sprite, child 0 shows the first product, so product must be non-empty
        // and its names must be keys of itemByName.
        if (transform.GetChild(0).GetComponent<Image>().sprite == null) {
            transform.GetChild(0).GetComponent<Image>().sprite = IC.itemByName[product[0].name].item.image;
        }
    }
    public void Clicked() {
        List<ItemSlot> toChange = new List<ItemSlot>();
        //Checks if we have the requirements for this craft
        foreach (var itemNeeded in requirements) {
            int needed = itemNeeded.quantity;
            foreach (Transform child in IC.content) {
                ItemSlot slot = child.GetComponent<ItemSlot>();
                if (slot.item != null && slot.item.name == itemNeeded.name) {
                    toChange.Add(slot);
                    needed -= slot.quantity;
                }
            }
            if (needed > 0) return;
        }
        //Checks if inventory could even hold the product
        List<ItemSlot> slotsChecked = new List<ItemSlot>();
        foreach (Transform child in IC.content) {
            ItemSlot slot = child.GetComponent<ItemSlot>();
            // Takes one slot per product entry in content order: an empty slot, or one holding
            // a product with room for the whole amount that no slot taken before holds.
            if (slotsChecked.Count < product.Count) {
                if (slot.item == null) slotsChecked.Add(slot);
                else {
                    foreach (var productEnum in product) {
                        if (slot.item.name == IC.itemByName[productEnum.name].item.name &&
                            slot.quantity + productEnum.quantity <= IC.itemByName[productEnum.name].item.maxStack &&
                            !slotsChecked.Exists(s => s.item != null && s.item.name == productEnum.name)) {
                            slotsChecked.Add(slot);
                        }
                    }
                }
            }
        }
        if (slotsChecked.Count != product.Count) return;
        //start removing the requirements
        foreach (var itemNeeded in requirements) {
            int needed = itemNeeded.quantity;
            foreach (var slot in toChange) {
                // Split gives at most what is still needed, so needed falls to 0 and later slots
                // give nothing.
                if (slot.item.name == itemNeeded.name) needed -= slot.Split(needed);
            }
        }
        //Fill slots with produces
        for (int i = slotsChecked.Count - 1; i >= 0; i--) {
            // The taken slot already holding product[i] is topped up; else an empty one is filled.
            ItemSlot slot = slotsChecked.Find(s => s.item != null && s.item.name == product[i].name) ?? slotsChecked.Find(s => s.item == null);
            if (slot.item == null) slot.Fill(IC.itemByName[product[i].name].item, product[i].quantity);
            else slot.Add(product[i].quantity);
        }
    }
}
