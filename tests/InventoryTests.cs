/*
 * Test item slots and the inventory's per-name totals in itemByName, swaps with the furnace
 * window's smelt slot, the crafting button and the furnace window's readouts, each on a fresh
 * small game. The totals follow only what lies in the inventory's slots: filling, splitting and
 * clearing a slot update them, and a swap moves a count in or out as the item crosses to or from
 * the smelt slot.
 */
using System.Linq;
using UnityEngine;
using Voxel_World_Gen;
using Xunit;

public class InventoryTests : SavesTest {
    readonly Scenes.Game game;

    public InventoryTests() {
        game = SmallGame();
    }

    ItemSlot Slot(int index) => game.inventory.content.GetChild(index).GetComponent<ItemSlot>();

    Item ItemNamed(string name) => game.inventory.itemByName[name].item;

    int Count(string name) => game.inventory.itemByName[name].quantity;

    [Fact]
    public void SlotsFillAddSplitAndClearWhileTheInventoryCounts() {
        ItemSlot slot = Slot(0);
        slot.Fill(ItemNamed("Arrow"), 10);
        // Arrows stack to 64 here: 10 + 60 = 70, so 6 come back and 64 stay.
        Assert.Equal(6, slot.Add(60));
        Assert.Equal(64, slot.quantity);
        Assert.Equal("64", slot.quantityText.text);
        Assert.Equal(64, Count("Arrow"));
        // Split returns what it takes: taking 5 from 64 leaves 59, and asking for 100 takes only
        // the 59 left, empties the slot and hides its image.
        Assert.Equal(5, slot.Split(5));
        Assert.Equal(59, Count("Arrow"));
        Assert.Equal(59, slot.Split(100));
        Assert.Null(slot.item);
        Assert.False(slot.image.gameObject.activeInHierarchy);
        Assert.Equal(0, Count("Arrow"));

        slot.Fill(ItemNamed("Iron Ore"), 3);
        slot.Clear();
        Assert.Equal(0, Count("Iron Ore"));
    }

    [Fact]
    public void SwapWithASlotOutsideTheInventoryMovesTheCounts() {
        ItemSlot slot = Slot(0), smelt = game.furnaceWindow.smelt;
        slot.Fill(ItemNamed("Arrow"), 10);
        smelt.Fill(ItemNamed("Iron Ore"), 3);
        slot.Swap(smelt);
        Assert.Equal(("Iron Ore", 3), (slot.item.name, slot.quantity));
        Assert.Equal(("Arrow", 10), (smelt.item.name, smelt.quantity));
        Assert.Equal(3, Count("Iron Ore"));
        Assert.Equal(0, Count("Arrow"));
        smelt.Swap(slot);
        Assert.Equal((0, 10), (Count("Iron Ore"), Count("Arrow")));
    }

    [Fact]
    public void CraftingTakesTheRequirementsAndGivesTheProduct() {
        // One step lets the button set its icon to the Oak Plank sprite.
        EngineLoop.Run(1);
        CoFCraftingButton button = game.craftingButton;
        Assert.Same(ItemNamed("Oak Plank").image, button.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite);
        // With no logs in the inventory, a click makes nothing.
        button.Clicked();
        Assert.Equal(0, Count("Oak Plank"));

        Slot(3).Fill(ItemNamed("Oak Log"), 2);
        // Each click takes one of the two logs and puts 4 planks in slot 0, the first empty slot;
        // the second click empties slot 3 and brings slot 0 to 8.
        button.Clicked();
        Assert.Equal(1, Slot(3).quantity);
        Assert.Equal(("Oak Plank", 4), (Slot(0).item.name, Slot(0).quantity));
        button.Clicked();
        Assert.Null(Slot(3).item);
        Assert.Equal(8, Slot(0).quantity);
        Assert.Equal(8, Count("Oak Plank"));

        // A product held by an earlier slot than an empty one is still paired with its own slot.
        button.product.Insert(0, new ItemNameAndQuantity { name = "Arrow", quantity = 2 });
        Slot(3).Fill(ItemNamed("Oak Log"), 1);
        // The planks join slot 0, where planks already are, and the arrows take slot 1, the first
        // slot left empty.
        button.Clicked();
        Assert.Equal(("Oak Plank", 12), (Slot(0).item.name, Slot(0).quantity));
        Assert.Equal(("Arrow", 2), (Slot(1).item.name, Slot(1).quantity));
    }

    [Fact]
    public void CraftingWithNoRoomForTheProductChangesNothing() {
        EngineLoop.Run(1);
        ItemSlot[] slots = game.inventory.content.GetComponentsInChildren<ItemSlot>();
        // Every slot holds a log, so the product has nowhere to go and the log is not taken
        // either.
        foreach (ItemSlot slot in slots) slot.Fill(ItemNamed("Oak Log"), 1);
        game.craftingButton.Clicked();
        Assert.All(slots, slot => Assert.Equal(("Oak Log", 1), (slot.item.name, slot.quantity)));
        Assert.Equal(0, Count("Oak Plank"));
    }

    [Fact]
    public void TheFurnaceWindowShowsTheSmeltingFurnace() {
        PickFunaceVUI window = game.furnaceWindow;
        window.furnaceData = new FurnaceData { prodTimeSmelting = 3, fuelTimeLeft = 7 };
        EngineLoop.Run(1);
        Assert.Equal(0, window.smeltingProgress.value);
        window.smelt.Fill(ItemNamed("Iron Ore"), 1);
        EngineLoop.Run(1);
        // Once ore sits in the smelt slot, progress shows prodTimeSmelting (3) and fuel shows
        // fuelTimeLeft (7); while the slot was empty, progress stayed at 0.
        Assert.Equal((3, 7), (window.smeltingProgress.value, window.fuelLeft.value));
        Assert.Equal(window.ironColor, window.colorToChange.color);
        window.smelt.Fill(ItemNamed("Gold Block"), 1);
        window.furnaceData.fuelTimeLeft = 20;
        EngineLoop.Run(1);
        Assert.Equal(window.goldColor, window.colorToChange.color);
        // Fuel of 20 shows as 10, so the fuel readout tops out there.
        Assert.Equal(10, window.fuelLeft.value);
        window.smelt.Fill(ItemNamed("Arrow"), 1);
        EngineLoop.Run(1);
        // An arrow does not change the colour, which stays gold.
        Assert.Equal(window.goldColor, window.colorToChange.color);
    }
}
