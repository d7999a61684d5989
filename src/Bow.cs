/*
 * Tool item whose right click fires one arrow, taken from the tenth inventory slot, along the
 * camera's forward direction. Left and middle clicks do nothing.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Bow", menuName = "CoF/ToolItems/Bow")]
public class Bow : ScriptableObject, ICoFToolItem {
    public GameObject arrow;
    public float arrowsSpeed;
    public void LeftClick() {
    }
    public void MiddleClick() {
    }

    public void RightClick() {
        // GetChild(9) is the tenth child of the inventory content, the slot arrows are drawn from.
        ItemSlot arrows = InventoryController.current.content.GetChild(9).gameObject.GetComponent<ItemSlot>();
        if (arrows.item == null || arrows.item.name != "Arrow") return;
        arrows.Split(1);
        GameObject newArrow = Instantiate(arrow, Camera.main.transform.position + Camera.main.transform.forward, Quaternion.LookRotation(Camera.main.transform.forward));
        newArrow.GetComponent<Rigidbody>().velocity = Camera.main.transform.forward * arrowsSpeed;
        // Hands the arrow its rigidbody so BowsArrow can turn it to face its velocity.
        newArrow.GetComponent<BowsArrow>().RB = newArrow.GetComponent<Rigidbody>();
    }
}
