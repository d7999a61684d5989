/*
 * Loads and saves region objects as JSON, building each object from a class name in the
 * Voxel_World_Gen namespace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Voxel_World_Gen
{
    public struct RegionFileEditor
    {
        public FileEditor editor;

        public FileInfo[] GetFiles(string filePath)
        {
            return editor.GetFiles(filePath);
        }

        public IRegion Read(string filePath, string fileName)
        {
            // The file name without its extension must name a class in this namespace. If it does
            // not, Type.GetType returns null and CreateInstance throws. A class that is not an
            // IRegion comes back as null.
            object region = Activator.CreateInstance(Type.GetType("Voxel_World_Gen." + Path.GetFileNameWithoutExtension(fileName)));
            JsonUtility.FromJsonOverwrite(editor.Read(filePath, fileName), region);
            return region as IRegion;
        }

        public IRegion[] Read()
        {
            // Every text asset in the Resources folder "Data/Regions" is loaded, and each asset's
            // name picks its class the same way.
            TextAsset[] assets = Resources.LoadAll<TextAsset>("Data/Regions");
            List<IRegion> regions = new List<IRegion>();

            foreach (TextAsset asset in assets)
            {
                object region = Activator.CreateInstance(Type.GetType("Voxel_World_Gen." + asset.name));
                JsonUtility.FromJsonOverwrite(asset.text, region);
                regions.Add(region as IRegion);
            }

            return regions.ToArray();
        }

        public void Write(IRegion file, string filePath, string fileName)
        {
            editor.Write(JsonUtility.ToJson(file, true), filePath, fileName);
        }
    }
}
