/*
 * Chooses the biome below the surface. Start matches biome instances to requiredBiomes by class
 * name and logs any that are missing. GetBiome returns null near the surface. Otherwise it returns
 * the last listed biome that applies, or the first listed name when none apply.
 */
using FastNoise;
using System.Collections.Concurrent;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Voxel_World_Gen;

namespace Voxel_World_Gen
{
    public class UnderGround : IRegion
    {
        public Dictionary<string, IBiome> biomeByName = new Dictionary<string, IBiome>();

        public string[] requiredBiomes;

        public static ConcurrentDictionary<Vector2, string> biomeIDByYPos = new ConcurrentDictionary<Vector2, string>();

        public void Start(IBiome[] biomes)
        {
            foreach (var biome in biomes)
            {
                foreach (var biomeName in requiredBiomes)
                {
                    if(biome.GetType().Name == biomeName)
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
            // With height 50 and World.minDepthForAboveBiomes 10, any y of 40 or more gets no
            // biome here.
            if (P.y >= height - World.minDepthForAboveBiomes)
            {
                return null;
            }

            string biomeName = "null";
            for(int i = 0; i < requiredBiomes.Length; i++)
            {
                if (biomeByName[requiredBiomes[i]].UseHere(P, noiseGen, noiseByName, height))
                {
                    biomeName = requiredBiomes[i];
                }
            }

            // When no biome applies, the first listed name is used, so requiredBiomes must not be
            // empty and its first entry must be registered.
            if(biomeName == "null" || biomeName == null)
            {
                biomeName = requiredBiomes[0];
            }

            return biomeByName[biomeName];
        }
    }
}
