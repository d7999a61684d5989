using System;
using System.Collections.Generic;
using UnityEngine;

namespace Voxel_World_Gen
{
    /// <summary>
    /// A structure's shape: block names at offsets, y = 1 being the block above the surface.
    /// </summary>
    [Serializable]
    public class NamePositionCollection
    {
        [Serializable]
        public class NamePosition
        {
            public string name;
            public Vector3 position;
        }

        public List<NamePosition> namesAndPositions = new List<NamePosition>();
    }
}
