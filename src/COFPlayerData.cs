using UnityEngine;

/// <summary>
/// The player's settings, as MainMenuController saves them. renderDis is in chunks: x across, y up,
/// z down.
/// </summary>
[System.Serializable]
public class COFPlayerData {
    public string version = Application.version;
    public Vector3Int renderDis = new Vector3Int(2, 1, 1);
    public Vector3Int renderDisUnder = new Vector3Int(2, 1, 1);
    public float musicVolume = 0.5f;
    public int seed;
}
