/*
 * Fills the band from y -120 to -100 inclusive with lava rock or onyx, chosen by the shared
 * "Height" noise.
 */
using FastNoise;
using System.Collections.Generic;
using UnityEngine;
using Voxel_World_Gen;

namespace Voxel_World_Gen
{
    public class Floor : IBiome
    {
        public IBiome Create()
        {
            return new Floor();
        }

        /// <summary>
        /// Adds no controls, since this biome has no settings.
        /// </summary>
        public void CreateUI()
        {

        }

        public string ToJson()
        {
            return JsonUtility.ToJson(this, true);
        }

        public bool UseHere(Vector3 P, FastNoiseLite noiseGen, Dictionary<string, float> noiseByName, int height)
        {
            if(P.y < -120 || P.y > -100)
            {
                return false;
            }

            return true;
        }

        public int GetBlockID(Vector3 P, FastNoiseLite noiseGen, Dictionary<string, float> noiseByName, int height
            , ref List<IDPosition> structures)
        {
            // Needs a "Height" value already in the dictionary. A value above -0.5 gives lava
            // rock; anything else gives onyx.
            if (noiseByName["Height"] > -0.5f)
            {
                return World.current.blockIDByName["Lava Rock"];
            }

            return World.current.blockIDByName["Onyx"];
        }
    }
}
