using System.Linq;
using UnityEngine;

/// <summary>
/// The player; its settings are read from the file that MainMenuController writes.
/// </summary>
public class PlayerController : MonoBehaviour {
    public static PlayerController current;
    public COFPlayerData PD;
    void Awake() {
        current = this;
        FileEditor FE = new FileEditor();
        string savesPath = Application.persistentDataPath + "/Saves/";
        PD = new COFPlayerData();
        if (FE.GetFiles(savesPath).Any(file => file.Name == "PlayerData.txt")) {
            JsonUtility.FromJsonOverwrite(FE.Read(savesPath, "PlayerData.txt"), PD);
        }
    }
}
