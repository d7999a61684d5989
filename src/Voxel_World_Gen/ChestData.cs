/*
 * Holds a chest's ten item slots and attaches them to the chunk that contains a world position.
 */
using System;
using UnityEngine;

namespace Voxel_World_Gen
{
    [Serializable]
    public class ChestData : ITypeIndexData
    {
        public ItemNameAndQuantity[] items;

        public void Create(Vector3 pos)
        {
            // A missing or wrongly sized slot array is replaced by ten empty slots.
            if (items == null || items.Length != 10)
            {
                items = new ItemNameAndQuantity[10];
            }

            // The record is keyed by type name and by the block's index inside its chunk. It holds
            // a JSON snapshot and this live object.
            World.current.chunkByPos[ChunkInfo.chunkPosByGlobalPos(pos)].TIDs.Add(

                new TypeIndexData(GetType().Name, ChunkInfo.indexByLocalPos(pos - ChunkInfo.chunkPosByGlobalPos(pos)),
                    JsonUtility.ToJson(this), this));
        }

        public void Destroyed(Vector3 pos, ref TypeIndexData TID)
        {
            TID.data = JsonUtility.ToJson(this);
        }
    }
}
