/*
 * Furnace view that, each frame, copies smelting progress and fuel left into its sliders and tints
 * an image by the item being smelted.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickFunaceVUI : FurnaceVUI
{
    public Image colorToChange;
    public Color ironColor;
    public Color goldColor;
    // Update is called once per frame
    void Update()
    {
        if (furnaceData != null && smelt != null && smelt.item != null && smelt.item.name != null) {
            smeltingProgress.value = furnaceData.prodTimeSmelting;
            fuelLeft.value = furnaceData.fuelTimeLeft;
            // Only "Iron Ore" and "Gold Block" change the tint. Other items keep the last colour
            // set.
            if (smelt.item.name == "Iron Ore") colorToChange.color = ironColor;
            if (smelt.item.name == "Gold Block") colorToChange.color = goldColor;
        }
    }
}
