/*
 * Picks the biome for a voxel position from a list of biome names. Start matches the biome
 * instances it is given to requiredBiomes by class name and logs any name left unmatched. GetBiome
 * then asks each named biome, in list order, whether it applies.
 */
using FastNoise;
using System.Collections.Generic;
using UnityEngine;
using Voxel_World_Gen;

namespace Voxel_World_Gen
{
    public class AboveGround : IRegion
    {
        public Dictionary<string, IBiome> biomeByName = new Dictionary<string, IBiome>();
        public string[] requiredBiomes;

        /// <summary>
        /// Each biome whose class name equals a listed name is stored under that name. Two
        /// instances of one class make Dictionary.Add throw.
        /// </summary>
        public void Start(IBiome[] biomes)
        {
            foreach (var biome in biomes)
            {
                foreach (var biomeName in requiredBiomes)
                {
                    if (biome.GetType().Name == biomeName)
                    {
                        biomeByName.Add(biomeName, biome);
                    }
                }
            }

            foreach (var biomeName in requiredBiomes)
            {
                if (!biomeByName.ContainsKey(biomeName))
                {
                    Debug.Log(GetType().Name + " Did not receive " + biomeName);
                }
            }
        }

        public IBiome GetBiome(Vector3 P, FastNoiseLite noiseGen, Dictionary<string, float> noiseByName, int height)
        {
            // Positions below y -20 get no biome from this region.
            if (P.y < -20)
            { 
                return null; 
            }

            IBiome biome = null;

            // Every listed biome is asked, so a later match overrides an earlier one, and null
            // comes back when none match. A name that Start did not register throws here.
            for (int i = 0; i < requiredBiomes.Length; i++)
            {
                if (biomeByName[requiredBiomes[i]].UseHere(P, noiseGen, noiseByName, height))
                {
                    biome = biomeByName[requiredBiomes[i]];
                }
            }

            return biome;
        }
    }
}
