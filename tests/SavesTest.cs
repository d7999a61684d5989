using System.IO;
using UnityEngine;
using Xunit;

// The game's singletons and the stand-in's scene are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Points persistentDataPath at a temporary folder of the test's own.
/// </summary>
public abstract class SavesTest : System.IDisposable {
    protected SavesTest() {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    public void Dispose() {
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected static string SavesPath => Application.persistentDataPath + "/Saves/";

    /// <summary>
    /// Writes the settings file as the main menu would.
    /// </summary>
    protected static void SaveSettings(string json) {
        new FileEditor().Write(json, SavesPath, "PlayerData.txt");
    }

    /// <summary>
    /// The game scene with a world of one layer of nine chunks.
    /// </summary>
    protected static Scenes.Game SmallGame() {
        SaveSettings("{\"renderDis\":{\"x\":1,\"y\":0,\"z\":0}}");
        return Scenes.GameScene();
    }
}
