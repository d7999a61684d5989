/*
 * Places single-column cacti on the surface where "Cacti" noise reaches a threshold, with taller
 * columns for stronger noise. UseHere checks the layer above the surface and the threshold.
 * GetBlockIDs stacks the column upward from P.
 */
using FastNoise;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Voxel_World_Gen;

namespace Voxel_World_Gen
{
    public class Cactus : IStructure
    {
        public float minCactiNoise;

        public int minHeight;
        public int maxHeight;

        private int cactiID;

        public void SetStructure(NamePositionCollection NPC)
        {
            // SetStructure ignores its template and resets the threshold and the height range
            // every time it runs.
            minCactiNoise = 0.9f;

            minHeight = 3;
            maxHeight = 5;

            cactiID = World.current.blockIDByName["Cactus"];
        }

        public IStructure Create()
        {
            return new Cactus();
        }

        public void CreateUI()
        {
            Transform maxMN = CreateUIHelper.NoiseSlider("Max Tree Noise", minCactiNoise);
            maxMN.GetComponent<UIEvent>().editHappend += t =>
            {
                minCactiNoise = maxMN.GetChild(2).GetComponent<UnityEngine.UI.Slider>().value;
                maxMN.GetChild(1).GetComponent<TMP_Text>().text = minCactiNoise.ToString();
            };
        }

        public string ToJson()
        {
            return JsonUtility.ToJson(this, true);
        }

        public bool UseHere(Vector3 P, Dictionary<string, float> noiseByName, int height)
        {
            if (!noiseByName.TryGetValue("Cacti", out var noise))
            {
                Debug.Log("Cacti noise not present");
                return false;
            }

            if ((int)P.y != height + 1)
            {
                return false;
            }

            if (noise < minCactiNoise)
            {
                return false;
            }

            return true;
        }

        public IDPosition[] GetBlockIDs(Vector3 P, FastNoiseLite noiseGen, Dictionary<string, float> noiseByName, int height)
        {
            // Noise in the range minCactiNoise to 0.99 is mapped onto minHeight to maxHeight and
            // truncated. With 0.9 and a range of 3 to 5, noise 0.945 gives 4 blocks. maxHeight is
            // reached only at 0.99 or above, where InverseLerp clamps to 1.
            int cactiHeight = (int)Mathf.Lerp(minHeight, maxHeight, Mathf.InverseLerp(minCactiNoise, 0.99f, noiseByName["Cacti"]));

            IDPosition[] IDPs = new IDPosition[cactiHeight];

            for (int i = 0; i < cactiHeight; i++)
            {
                IDPs[i] = new IDPosition(P + new Vector3(0, i, 0), cactiID);
            }

            return IDPs;
        }
    }
}
