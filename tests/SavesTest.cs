using System.IO;
using System.Linq;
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

    /// <summary>
    /// The components of type T on the scene's active objects.
    /// </summary>
    protected static T[] Active<T>() {
        return EngineLoop.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
    }

    /// <summary>
    /// Sets the block at pos, as the player's building and digging would.
    /// </summary>
    protected static void SetBlock(Vector3 pos, int ID) {
        World.current.GetChunk(pos, out Chunk chunk);
        chunk.blocks[ChunkInfo.indexByLocalPos(pos - ChunkInfo.chunkPosByGlobalPos(pos))] = ID;
    }
}
