/*
 * Tests world generation, structures, regions, biomes, chunk block data and the settings editor
 * against a small game scene. Generate saves settings with a seed, builds the scene, runs one
 * engine step and flattens every chunk's blocks in a fixed order, so two worlds can be compared.
 * The other tests call structure, region and biome methods directly with noise values chosen
 * through Noise and the fixed noiseGen. This makes each threshold's effect show in a single call.
 */
using System.Collections.Generic;
using System.Linq;
using FastNoise;
using UnityEngine;
using Voxel_World_Gen;
using Xunit;

public class WorldTests : SavesTest {
    /// <summary>
    /// A fixed seed keeps the generator handed to direct structure and biome calls the same in
    /// every test.
    /// </summary>
    static readonly FastNoiseLite noiseGen = new FastNoiseLite(1);

    /// <summary>
    /// One structures value fills all four structure keys, so a single number opens or shuts every
    /// structure. Unset values default to zero.
    /// </summary>
    static Dictionary<string, float> Noise(float height = 0, float caves = 0, float structures = 0) {
        return new Dictionary<string, float> {
            { "Height", height }, { "Caves", caves }, { "Trees", structures }, { "Bush", structures }, { "Cacti", structures }, { "ElMags", structures }
        };
    }

    static int[] Generate(int seed) {
        // The asserts below show the result of these settings: a horizontal radius of 1 (3 by 3
        // chunks) and two layers, so 3 * 3 * 2 = 18 chunks.
        SaveSettings("{\"renderDis\":{\"x\":1,\"y\":1,\"z\":0},\"seed\":" + seed + "}");
        World world = Scenes.GameScene().world;
        EngineLoop.Run(1);
        Assert.Equal(1, world.renderDistanceXZ);
        Assert.Equal(3 * 3 * 2, world.chunkByPos.Count);
        Assert.All(world.chunkByPos.Values, chunk => Assert.True(chunk.rendered));
        // Sorting by chunk position makes the flattened array independent of dictionary order, so
        // equal seeds compare equal element by element.
        return world.chunkByPos.OrderBy(pair => pair.Key.x).ThenBy(pair => pair.Key.y).ThenBy(pair => pair.Key.z).SelectMany(pair => pair.Value.blocks).ToArray();
    }

    static int ID(string name) => World.current.blockIDByName[name];

    [Fact]
    public void TheWorldIsGeneratedAroundThePlayerFromTheSavedSeedAndRenderDistance() {
        int[] blocks = Generate(5);
        Assert.Contains(ID("Blue Igneous Stone"), blocks);
        Assert.Contains(0, blocks);
        // Each call builds a fresh scene, so equality here shows the blocks follow from the saved
        // seed and settings alone.
        Assert.Equal(blocks, Generate(5));
        Assert.NotEqual(blocks, Generate(6));
    }

    [Fact]
    public void StructuresAreWrittenWhereTheirNoiseAllows() {
        World world = SmallGame().world;
        Tree tree = world.structures.OfType<Tree>().Single();
        // A threshold of -1 lets the tree noise pass almost everywhere, so one step must put at
        // least one log somewhere in the small world.
        tree.minTreeNoise = -1;
        EngineLoop.Run(1);
        int[] logs = { ID("Oak Log"), ID("Birch Log"), ID("Blood Log") };
        Assert.Contains(world.chunkByPos.Values.SelectMany(chunk => chunk.blocks), logs.Contains);

        // The threshold is still -1 here, so this refusal comes from the position or the last
        // argument and not from the noise. The checks below use y = 6.
        Assert.False(tree.UseHere(new Vector3(0, 5, 0), Noise(), 5));
        tree.minTreeNoise = 0.96f;
        Assert.False(tree.UseHere(new Vector3(0, 6, 0), Noise(structures: 0.9f), 5));
        Assert.True(tree.UseHere(new Vector3(0, 6, 0), Noise(structures: 0.97f), 5));
        // The shape begins with the log at the base position given, and element 3 is a leaf three
        // blocks up at y = 9.
        IDPosition[] shape = tree.GetBlockIDs(new Vector3(0, 6, 0), noiseGen, Noise(structures: 0.97f), 5);
        Assert.Equal(new IDPosition(new Vector3(0, 6, 0), ID("Oak Log")), shape[0]);
        Assert.Equal(new IDPosition(new Vector3(0, 9, 0), ID("Oak Leaf")), shape[3]);

        IStructure cactus = world.structures.OfType<Cactus>().Single();
        Assert.Equal(4, cactus.GetBlockIDs(new Vector3(0, 6, 0), noiseGen, Noise(structures: 0.945f), 5).Length);
        IStructure elMag = world.structures.OfType<ElMag>().Single();
        // The first ElMag block lies 20 above the base position given: 26 - 6.
        Assert.Equal(new Vector3(0, 26, 0), elMag.GetBlockIDs(new Vector3(0, 6, 0), noiseGen, Noise(structures: 1), 5)[0].position);
    }

    [Fact]
    public void TheRegionsPickBiomesByDepthAndTheBiomesPickBlocksByNoise() {
        World world = SmallGame().world;
        IRegion above = world.regions.OfType<AboveGround>().Single(), under = world.regions.OfType<UnderGround>().Single();
        // These asserts pin the bands. AboveGround answers at y = -20 but not at -21 or 9.
        // UnderGround gives nothing at -10, Floor at -50 and -120, and Void at -121.
        Assert.IsType<BlueIgneous>(above.GetBiome(new Vector3(0, -20, 0), noiseGen, Noise(), 0));
        Assert.Null(above.GetBiome(new Vector3(0, 9, 0), noiseGen, Noise(), 0));
        Assert.Null(above.GetBiome(new Vector3(0, -21, 0), noiseGen, Noise(), 0));
        Assert.Null(under.GetBiome(new Vector3(0, -10, 0), noiseGen, Noise(), 0));
        Assert.IsType<Floor>(under.GetBiome(new Vector3(0, -50, 0), noiseGen, Noise(), 0));
        Assert.IsType<Floor>(under.GetBiome(new Vector3(0, -120, 0), noiseGen, Noise(), 0));
        Assert.IsType<Void>(under.GetBiome(new Vector3(0, -121, 0), noiseGen, Noise(), 0));

        List<IDPosition> structures = new List<IDPosition>();
        IBiome blueIgneous = world.biomes.OfType<BlueIgneous>().Single(), floor = world.biomes.OfType<Floor>().Single(), deep = world.biomes.OfType<Void>().Single();
        Dictionary<string, float> noise = Noise(caves: 0);
        // Noise adds no key for this biome, so one is set by hand. With Caves at 0 the spot is
        // stone, and raising Caves to 0.5 turns the same spot to 0.
        noise["BlueIgneous"] = 0.5f;
        Assert.Equal(ID("Blue Igneous Stone"), blueIgneous.GetBlockID(Vector3.zero, noiseGen, noise, 0, ref structures));
        noise["Caves"] = 0.5f;
        Assert.Equal(0, blueIgneous.GetBlockID(Vector3.zero, noiseGen, noise, 0, ref structures));
        // Floor chooses by Height: 0 gives Lava Rock and -0.6 gives Onyx.
        Assert.Equal(ID("Lava Rock"), floor.GetBlockID(Vector3.zero, noiseGen, Noise(height: 0), 0, ref structures));
        Assert.Equal(ID("Onyx"), floor.GetBlockID(Vector3.zero, noiseGen, Noise(height: -0.6f), 0, ref structures));
        Assert.Equal(0, deep.GetBlockID(Vector3.zero, noiseGen, Noise(caves: 0.5f), 0, ref structures));
        // Without caves, Void may return either of two blocks, so both are accepted.
        Assert.Contains(deep.GetBlockID(Vector3.zero, noiseGen, Noise(caves: 0), 0, ref structures), new[] { ID("Onyx"), ID("Diamond Ore") });
    }

    [Fact]
    public void RegionFilesAreReadBackWithTheirSettings() {
        RegionFileEditor files = new RegionFileEditor();
        // Read with no arguments returns the built-in region settings, with AboveGround first and
        // UnderGround second.
        Assert.Equal(new[] { "BlueIgneous" }, ((AboveGround)files.Read()[0]).requiredBiomes);
        Assert.Equal(new[] { "Floor", "Void" }, ((UnderGround)files.Read()[1]).requiredBiomes);
        files.Write(new UnderGround { requiredBiomes = new[] { "Void" } }, SavesPath, "UnderGround.json");
        // The fresh temporary saves folder holds exactly the one file just written.
        Assert.Single(files.GetFiles(SavesPath));
        Assert.Equal(new[] { "Void" }, ((UnderGround)files.Read(SavesPath, "UnderGround.json")).requiredBiomes);
    }

    [Fact]
    public void BlocksKeepTheirDataInTheirChunk() {
        Scenes.Game game = SmallGame();
        EngineLoop.Run(1);
        Vector3 pos = new Vector3(-3, 2, 17);
        // The point (-3, 2, 17) lies in the chunk at (-16, 0, 16), at local position (13, 2, 1).
        Chunk chunk = game.world.chunkByPos[new Vector3(-16, 0, 16)];
        ChestData chest = new ChestData();
        chest.Create(pos);
        Assert.Equal(10, JsonUtility.FromJson<ChestData>(chunk.TIDs[0].data).items.Length);
        // The record's index flattens the local position as x + 16 * z + 256 * y: 13 + 16 * 1 +
        // 256 * 2 = 541.
        Assert.Equal(("ChestData", 13 + 16 + 2 * 256), (chunk.TIDs[0].type, chunk.TIDs[0].index));

        FurnaceData furnace = new FurnaceData { fuelTimeLeft = 9 };
        furnace.Create(pos + Vector3.right);
        Assert.Same(furnace, game.furnaces.furnaceDataByPos[pos + Vector3.right]);
        furnace.fuelTimeLeft = 4;
        TypeIndexData record = chunk.TIDs[1];
        // The chunk's record ends up with the furnace's state at destruction, 4 rather than the 9
        // it was created with, and the furnace leaves the lookup.
        furnace.Destroyed(pos + Vector3.right, ref record);
        Assert.Equal(4, JsonUtility.FromJson<FurnaceData>(chunk.TIDs[1].data).fuelTimeLeft);
        Assert.Empty(game.furnaces.furnaceDataByPos);

        // A point a hair below a chunk's lower edge reads the block on its own side of the edge.
        SetBlock(new Vector3(-1, 2, 17), 1);
        // If the point's local x rounded up to 16, the index 16 + 16 * 1 + 256 * 2 would equal
        // that of local (0, 2, 2), the block at (-16, 2, 18). Emptying that block makes such a
        // slip show in the result.
        SetBlock(new Vector3(-16, 2, 18), 0);
        VoxelPhysics.RaycastInfo RI = new VoxelPhysics.RaycastInfo();
        Assert.True(VoxelPhysics.CheckPos(new Vector3(-1e-7f, 2.5f, 17.5f), ref RI));
        Assert.Equal(new Vector3(-1, 2, 17), RI.blockPos);
    }

    [Fact]
    public void TheEditorShowsEachSettingAndAnEditChangesIt() {
        EditorController editor = Scenes.Editor();
        EngineLoop.Run(1);
        Assert.Equal(9 + 3 + 4, editor.UIParent.childCount);
        // Each control's first child is its label. A field's second child is its input, and a
        // slider's second and third are its value text and the slider.
        Transform field = editor.UIParent.GetChild(0), slider = editor.UIParent.GetChild(12);
        Assert.Equal("Base Under Place Block Min Noise", field.GetChild(0).GetComponent<TMPro.TMP_Text>().text);
        Assert.Equal(("Max Tree Noise", "0.93", 0.93f), (slider.GetChild(0).GetComponent<TMPro.TMP_Text>().text, slider.GetChild(1).GetComponent<TMPro.TMP_Text>().text, slider.GetChild(2).GetComponent<UnityEngine.UI.Slider>().value));
        field.GetChild(1).GetComponent<TMPro.TMP_InputField>().text = "0.6";
        // Edit is called by hand after the text is set, and it writes the value into the biome
        // held by World.current.
        field.GetChild(1).GetComponent<UIEvent>().Edit();
        Assert.Equal(0.6f, World.current.biomes.OfType<BlueIgneous>().Single().blockMinBaseUnder);
        slider.GetChild(2).GetComponent<UnityEngine.UI.Slider>().value = 0.5f;
        // For a slider, Edit sits on the control itself rather than on the slider child. It also
        // updates the value text shown.
        slider.GetComponent<UIEvent>().Edit();
        Assert.Equal(0.5f, World.current.structures.OfType<Bush>().Single().minBushNoise);
        Assert.Equal("0.5", slider.GetChild(1).GetComponent<TMPro.TMP_Text>().text);
    }
}
