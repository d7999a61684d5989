using UnityEngine;
using Voxel_World_Gen;

/// <summary>
/// The world-gen editor: shows the settings of each biome and structure that World loaded.
/// </summary>
public class EditorController : MonoBehaviour {
    public static EditorController current;
    public GameObject inputFieldPrefab;
    public GameObject sliderPrefab;
    public Transform UIParent;
    void Awake() {
        current = this;
    }
    void Start() {
        foreach (IBiome biome in World.current.biomes) biome.CreateUI();
        foreach (IStructure structure in World.current.structures) structure.CreateUI();
    }
}
