/*
 * Maps world positions to chunk corners and flattens a block's local position into its
 * Chunk.blocks index, with x varying fastest, then z, then y.
 */
using UnityEngine;

public static class ChunkInfo {
    public static int size = 16;
    /// <summary>
    /// The corner of the chunk that holds pos.
    /// </summary>
    public static Vector3 chunkPosByGlobalPos(Vector3 pos) {
        // Flooring keeps negative positions in the right chunk: x = -1 gives FloorToInt(-1/16) =
        // -1, so the corner is at -16.
        return new Vector3(Mathf.FloorToInt(pos.x / size), Mathf.FloorToInt(pos.y / size), Mathf.FloorToInt(pos.z / size)) * size;
    }
    public static int indexByLocalPos(Vector3 localPos) {
        // With size 16, local (1, 3, 2) gives 1 + 2*16 + 3*256 = 801.
        return Mathf.FloorToInt(localPos.x) + Mathf.FloorToInt(localPos.z) * size + Mathf.FloorToInt(localPos.y) * size * size;
    }
}
