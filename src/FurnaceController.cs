/*
 * Keeps furnace data keyed by position. Adding at a taken position replaces the entry, removing a
 * missing one does nothing, and Awake sets current.
 */
using System.Collections.Generic;
using UnityEngine;
using Voxel_World_Gen;

public class FurnaceController : MonoBehaviour {
    public static FurnaceController current;
    public Dictionary<Vector3, FurnaceData> furnaceDataByPos = new Dictionary<Vector3, FurnaceData>();
    void Awake() {
        current = this;
    }
    public void AddFurnaceData(Vector3 pos, FurnaceData data) {
        furnaceDataByPos[pos] = data;
    }
    public void RemoveFurnaceData(Vector3 pos) {
        furnaceDataByPos.Remove(pos);
    }
}
