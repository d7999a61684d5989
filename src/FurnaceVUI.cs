using UnityEngine;
using UnityEngine.UI;
using Voxel_World_Gen;

/// <summary>
/// A furnace window: the furnace shown, its smelting slot and its sliders.
/// </summary>
public class FurnaceVUI : MonoBehaviour {
    public FurnaceData furnaceData;
    public ItemSlot smelt;
    public Slider smeltingProgress;
    public Slider fuelLeft;
}
