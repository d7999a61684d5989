using UnityEngine;

/// <summary>
/// Block collision in the generated world, for a body the size of its CharacterController.
/// </summary>
public class VoxelPhysics : MonoBehaviour {
    public struct RaycastInfo {
        public Vector3 blockPos;
        public int blockID;
    }
    // Faces as EnemyTest numbers them: 0/1 -z/+z, 2/3 +y/-y, 4/5 -x/+x.
    static readonly Vector3[] faces = { Vector3.back, Vector3.forward, Vector3.up, Vector3.down, Vector3.left, Vector3.right };
    static readonly Vector3[] axes = { Vector3.right, Vector3.up, Vector3.forward };
    Vector3 extents;
    /// <summary>
    /// True where pos lies in a generated chunk.
    /// </summary>
    public static bool ActiveChunk(Vector3 pos) {
        return World.current.GetChunk(pos, out _);
    }
    /// <summary>
    /// Records the block at pos in RI; true where it is solid.
    /// </summary>
    public static bool CheckPos(Vector3 pos, ref RaycastInfo RI) {
        if (!World.current.GetChunk(pos, out Chunk chunk)) return false;
        RI.blockPos = new Vector3(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.y), Mathf.FloorToInt(pos.z));
        RI.blockID = chunk.blocks[ChunkInfo.indexByLocalPos(RI.blockPos - ChunkInfo.chunkPosByGlobalPos(pos))];
        return RI.blockID != 0;
    }
    public void CalculateBounds() {
        CharacterController CC = GetComponent<CharacterController>();
        extents = new Vector3(CC.radius, CC.height / 2, CC.radius);
    }
    /// <summary>
    /// True when a solid block lies within distance (signed along the face) beyond the face; allowed
    /// is then the signed distance from the face up to that block. The face's centre and corners
    /// are probed.
    /// </summary>
    public bool CheckDirection(int face, float distance, out float allowed) {
        int axis = face < 2 ? 2 : face < 4 ? 1 : 0;
        int side1 = (axis + 1) % 3, side2 = (axis + 2) % 3;
        float sign = faces[face][axis];
        float edge = transform.position[axis] + sign * extents[axis];
        Vector3 reach = transform.position + faces[face] * (extents[axis] + distance * sign);
        RaycastInfo RI = new RaycastInfo();
        for (int i = 0; i < 5; i++) {
            Vector3 probe = reach;
            if (i > 0) probe += axes[side1] * (i % 2 == 0 ? 1 : -1) * (extents[side1] - .01f) + axes[side2] * (i < 3 ? 1 : -1) * (extents[side2] - .01f);
            if (CheckPos(probe, ref RI)) {
                allowed = (sign > 0 ? RI.blockPos[axis] : RI.blockPos[axis] + 1) - edge;
                return true;
            }
        }
        allowed = distance;
        return false;
    }
}
