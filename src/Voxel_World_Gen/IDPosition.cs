/*
 * A block ID paired with a world position; structures return these and World writes them into
 * chunks.
 */
using System;
using UnityEngine;

namespace Voxel_World_Gen
{
    [Serializable]
    public struct IDPosition
    {
        public Vector3 position;
        public int ID;

        public IDPosition(Vector3 position, int ID)
        {
            this.position = position;
            this.ID = ID;
        }
    }
}
