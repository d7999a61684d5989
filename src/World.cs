/*
 * Awake reads the block names, regions, biomes and structures, then hands the biomes to every
 * region. Start seeds the noise from the player's saved seed and fills a box of chunks around the
 * player's chunk. Each point's noise values go to the structures and the regions, and queued
 * structure blocks inside the chunk are written last. GetChunk finds the chunk holding any world
 * point.
 */
using System.Collections.Generic;
using System.Linq;
using FastNoise;
using UnityEngine;
using Voxel_World_Gen;

/// <summary>
/// Loads the blocks, regions, biomes and structures from Resources/Data and generates the chunks
/// around the player.
/// </summary>
public class World : MonoBehaviour {
    public static World current;
    // UnderGround leaves this many blocks under the surface to the above-ground biomes.
    public static int minDepthForAboveBiomes = 10;
    public int renderDistanceXZ;
    public Dictionary<string, int> blockIDByName = new Dictionary<string, int>();
    /// <summary>
    /// Keyed by each chunk's origin from ChunkInfo.chunkPosByGlobalPos; generating the same origin
    /// again replaces the chunk.
    /// </summary>
    public Dictionary<Vector3, Chunk> chunkByPos = new Dictionary<Vector3, Chunk>();
    public IRegion[] regions;
    public IBiome[] biomes;
    public IStructure[] structures;
    FastNoiseLite noiseGen;

    void Awake() {
        current = this;
        // Names are trimmed and blank lines dropped, so "Stone\r\nDirt\n\n" gives Stone = 1 and
        // Dirt = 2; a repeated name makes Add throw.
        string[] blockNames = Resources.Load<TextAsset>("Data/Blocks").text.Split('\n').Select(name => name.Trim()).Where(name => name != "").ToArray();
        // IDs count from 1; 0 is air.
        for (int i = 0; i < blockNames.Length; i++) blockIDByName.Add(blockNames[i], i + 1);
        regions = new RegionFileEditor().Read();
        // One file per class, named after it: a biome's holds its settings, a structure's its shape.
        biomes = Resources.LoadAll<TextAsset>("Data/Biomes").Select(asset => {
            IBiome biome = Create<IBiome>(asset.name);
            JsonUtility.FromJsonOverwrite(asset.text, biome);
            return biome;
        }).ToArray();
        structures = Resources.LoadAll<TextAsset>("Data/Structures").Select(asset => {
            IStructure structure = Create<IStructure>(asset.name);
            structure.SetStructure(JsonUtility.FromJson<NamePositionCollection>(asset.text));
            return structure;
        }).ToArray();
        foreach (IRegion region in regions) region.Start(biomes);
    }
    static T Create<T>(string className) {
        // An asset name with no matching class in Voxel_World_Gen gives a null type, and
        // CreateInstance then throws.
        return (T)System.Activator.CreateInstance(System.Type.GetType("Voxel_World_Gen." + className));
    }
    void Start() {
        COFPlayerData PD = PlayerController.current.PD;
        renderDistanceXZ = PD.renderDis.x;
        noiseGen = new FastNoiseLite(PD.seed);
        Vector3 center = ChunkInfo.chunkPosByGlobalPos(PlayerController.current.transform.position);
        for (int x = -renderDistanceXZ; x <= renderDistanceXZ; x++) {
            for (int z = -renderDistanceXZ; z <= renderDistanceXZ; z++) {
                // x and z each span 2r + 1 chunks, and y runs from renderDis.z below to
                // renderDis.y above; the defaults (2, 1, 1) give 5 × 5 × 3 = 75 chunks.
                for (int y = -PD.renderDis.z; y <= PD.renderDis.y; y++) GenerateChunk(center + new Vector3(x, y, z) * ChunkInfo.size);
            }
        }
    }
    public bool GetChunk(Vector3 pos, out Chunk chunk) {
        return chunkByPos.TryGetValue(ChunkInfo.chunkPosByGlobalPos(pos), out chunk);
    }
    /// <summary>
    /// Each block comes from the biome of the first region that gives one (none: air); the
    /// structures' blocks that lie in the chunk are then written over it.
    /// </summary>
    void GenerateChunk(Vector3 chunkPos) {
        Chunk chunk = new Chunk();
        List<IDPosition> structureBlocks = new List<IDPosition>();
        for (int x = 0; x < ChunkInfo.size; x++) {
            for (int z = 0; z < ChunkInfo.size; z++) {
                float globalX = chunkPos.x + x, globalZ = chunkPos.z + z;
                float heightNoise = noiseGen.GetNoise(globalX, globalZ);
                // Truncation toward zero maps noise in -1..1 to heights -16..16: 0.37 gives 5, and
                // -0.37 gives -5.
                int height = (int)(heightNoise * 16);
                // Feature maps sample at 20 times the height frequency, shifted 1000 apart in x so
                // that each reads a different part of the same noise.
                float trees = noiseGen.GetNoise(globalX * 20 + 1000, globalZ * 20), bush = noiseGen.GetNoise(globalX * 20 + 2000, globalZ * 20);
                float cacti = noiseGen.GetNoise(globalX * 20 + 3000, globalZ * 20), elMags = noiseGen.GetNoise(globalX * 20 + 4000, globalZ * 20);
                for (int y = 0; y < ChunkInfo.size; y++) {
                    Vector3 P = new Vector3(globalX, chunkPos.y + y, globalZ);
                    // Caves is the only value that changes with y, sampled in 3D at 5 times the
                    // frequency.
                    Dictionary<string, float> noiseByName = new Dictionary<string, float> {
                        { "Height", heightNoise }, { "Caves", noiseGen.GetNoise(P.x * 5, P.y * 5, P.z * 5) },
                        { "Trees", trees }, { "Bush", bush }, { "Cacti", cacti }, { "ElMags", elMags }
                    };
                    // Structures run before the biome at the same point, so GetBlockID sees every
                    // structure block queued so far through the ref list.
                    foreach (IStructure structure in structures) {
                        if (structure.UseHere(P, noiseByName, height)) structureBlocks.AddRange(structure.GetBlockIDs(P, noiseGen, noiseByName, height));
                    }
                    // Select is lazy, so regions after the first one that returns a biome are not
                    // asked; with none, the block stays 0, which is air.
                    IBiome biome = regions.Select(region => region.GetBiome(P, noiseGen, noiseByName, height)).FirstOrDefault(found => found != null);
                    if (biome != null) chunk.blocks[ChunkInfo.indexByLocalPos(new Vector3(x, y, z))] = biome.GetBlockID(P, noiseGen, noiseByName, height, ref structureBlocks);
                }
            }
        }
        // Blocks outside this chunk are skipped, and when two share a position, the later one in
        // the list wins.
        foreach (IDPosition block in structureBlocks) {
            if (ChunkInfo.chunkPosByGlobalPos(block.position) == chunkPos) chunk.blocks[ChunkInfo.indexByLocalPos(block.position - chunkPos)] = block.ID;
        }
        chunk.rendered = true;
        chunkByPos[chunkPos] = chunk;
    }
}
