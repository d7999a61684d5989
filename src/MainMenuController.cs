/*
 * Main menu settings. It loads saved player data from PlayerData.txt in the persistent Saves
 * folder and shows render distances, seed and music volume in its fields. Edits are checked and
 * written back into that data, which is saved when the menu object is destroyed. Changing the seed
 * or deleting data wipes the Saves folder and PlayerPrefs but keeps these settings.
 */
using TMPro;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using System.IO;

public class MainMenuController : MonoBehaviour
{
    public AudioSource musicSource;
    public TMP_InputField XZ;
    public TMP_InputField up;
    public TMP_InputField DN;
    public TMP_InputField seed;
    public Slider musicSlider;
    public GameObject resetSuggestion;
    FileEditor FE;
    string savesPath;
    COFPlayerData PD;
    // Start is called before the first frame update
    void Start()
    {
        FE = new FileEditor();
        savesPath = Application.persistentDataPath + "/Saves/";
        PD = new COFPlayerData();
        if (FE.GetFiles(savesPath).Select(names => names.Name).ToList().Contains("PlayerData.txt")) {
            JsonUtility.FromJsonOverwrite(FE.Read(savesPath, "PlayerData.txt"), PD);
            // Data saved under a different application version shows the reset suggestion.
            if (PD.version != Application.version) resetSuggestion.SetActive(true);
        }
        XZ.text = PD.renderDis.x.ToString();
        up.text = PD.renderDis.y.ToString();
        DN.text = PD.renderDis.z.ToString();
        seed.text = PD.seed.ToString();
        musicSlider.value = PD.musicVolume;
        musicSource.volume = PD.musicVolume;
    }
    public void UpdateRenderDistance() {
        // Text that doesn't parse falls back to the stored value, and each distance is clamped to
        // 1 to 6. For example, "9" becomes 6 and "abc" keeps the previous value.
        if (!int.TryParse(XZ.text, out int xz)) xz = PD.renderDis.x;
        if (!int.TryParse(up.text, out int upDis)) upDis = PD.renderDis.y;
        if (!int.TryParse(DN.text, out int dn)) dn = PD.renderDis.z;
        Vector3Int newRenderDis = new Vector3Int(Mathf.Clamp(xz,1,6), Mathf.Clamp(upDis,1,6), Mathf.Clamp(dn,1,6));
        PD.renderDis = newRenderDis;
        XZ.text = newRenderDis.x.ToString();
        up.text = newRenderDis.y.ToString();
        DN.text = newRenderDis.z.ToString();
    }
    public void UpdateSeed() {
        if (!int.TryParse(seed.text, out int newSeed)) {
            seed.text = PD.seed.ToString();
            return;
        }
        // Only a different seed triggers DeleteData. Re-entering the same seed leaves saves alone.
        if (newSeed != PD.seed) {
            PD.seed = newSeed;
            DeleteData();
        }
    }
    public void UpdateAudio() {
        PD.musicVolume = musicSlider.value;
        musicSource.volume = PD.musicVolume;
    }
    public void DeleteData() {
        // The settings are copied before the reset and put onto the fresh data afterwards.
        Vector3Int renderDis = PD.renderDis;
        Vector3Int renderDisUnder = PD.renderDisUnder;
        float musicVolume = PD.musicVolume;
        int seed = PD.seed;
        // The recursive delete also removes PlayerData.txt, which OnDestroy writes again.
        if (Directory.Exists(savesPath)) new DirectoryInfo(savesPath).Delete(true);
        PlayerPrefs.DeleteAll();
        PD = new COFPlayerData();
        PD.renderDis = renderDis;
        PD.renderDisUnder = renderDisUnder;
        PD.musicVolume = musicVolume;
        PD.seed = seed;
        resetSuggestion.SetActive(false);
    }
    public void Quit() {
        Application.Quit();
    }
    void OnDestroy() {
        // This is the only place in this class that saves the data, so edits persist only when
        // this object is destroyed.
        FE.Write(JsonUtility.ToJson(PD, true), savesPath, "PlayerData.txt");
    }
}
