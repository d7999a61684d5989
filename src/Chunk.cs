using System.Collections.Generic;
using Voxel_World_Gen;

/// <summary>
/// A cube of ChunkInfo.size blocks; blocks holds their IDs by ChunkInfo.indexByLocalPos, 0 is air.
/// </summary>
public class Chunk {
    public bool rendered;
    public List<TypeIndexData> TIDs = new List<TypeIndexData>();
    public int[] blocks = new int[ChunkInfo.size * ChunkInfo.size * ChunkInfo.size];
}
