using UnityEngine;

namespace Voxel_World_Gen
{
    /// <summary>
    /// Data that a block keeps in its chunk.
    /// </summary>
    public interface ITypeIndexData
    {
        void Create(Vector3 pos);

        void Destroyed(Vector3 pos, ref TypeIndexData TID);
    }
}
