/*
 * Holds a furnace's fuel, input and output slots and its timers, and keeps both the owning chunk
 * and the furnace controller informed. Create registers the furnace with both. Destroyed writes
 * the final state into the chunk record as JSON and removes the furnace from the controller.
 */
using System;
using UnityEngine;

namespace Voxel_World_Gen
{
    [Serializable]
    public class FurnaceData : ITypeIndexData
    {
        public ItemNameAndQuantity fuelItem;
        public ItemNameAndQuantity smeltItem;
        public ItemNameAndQuantity prodItem;

        public float prodTimeSmelting;
        public float fuelTimeLeft;

        public void Create(Vector3 pos)
        {
            World.current.chunkByPos[ChunkInfo.chunkPosByGlobalPos(pos)].TIDs.Add(

                    new TypeIndexData(GetType().Name, ChunkInfo.indexByLocalPos(pos - ChunkInfo.chunkPosByGlobalPos(pos)),
                        JsonUtility.ToJson(this), this));

            FurnaceController.current.AddFurnaceData(pos, this);
        }

        public void Destroyed(Vector3 pos, ref TypeIndexData TID)
        {
            TID.data = JsonUtility.ToJson(this);

            FurnaceController.current.RemoveFurnaceData(pos);
        }
    }
}
