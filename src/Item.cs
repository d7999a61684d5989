using UnityEngine;

/// <summary>
/// An item kind; its name is the asset's.
/// </summary>
public class Item : ScriptableObject {
    public Sprite image;
    public int maxStack;
}
