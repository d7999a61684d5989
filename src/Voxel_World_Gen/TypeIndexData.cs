using System;

namespace Voxel_World_Gen
{
    /// <summary>
    /// A chunk's record of a block's data: its type's name, its index in the chunk and its JSON.
    /// </summary>
    [Serializable]
    public class TypeIndexData
    {
        public string type;
        public int index;
        public string data;
        public ITypeIndexData typeData;

        public TypeIndexData(string type, int index, string data, ITypeIndexData typeData)
        {
            this.type = type;
            this.index = index;
            this.data = data;
            this.typeData = typeData;
        }
    }
}
