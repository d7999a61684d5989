/*
 * Fills everything below y -120 with onyx and diamond ore wherever the shared "Caves" noise is
 * below blockMin, and returns ID 0 elsewhere. CreateUI exposes the threshold and the diamond noise
 * scale and minimum as editable text fields.
 */
using FastNoise;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Voxel_World_Gen
{
    public class Void : IBiome
    {
        public float blockMin;

        public float diamondScale;
        public float diamondMin;

        public IBiome Create()
        {
            return new Void();
        }

        public void CreateUI()
        {
            TMP_InputField BMN = CreateUIHelper.NumberInputField("Place Block Min Noise", blockMin); //block min noise
            BMN.transform.GetComponent<UIEvent>().editHappend += delegate
            {
                if (float.TryParse(BMN.text, out float value)) blockMin = value;
            };
            TMP_InputField DNS = CreateUIHelper.NumberInputField("Diamond Noise Scale", diamondScale); //diamond  noise scale
            DNS.transform.GetComponent<UIEvent>().editHappend += delegate
            {
                if (float.TryParse(DNS.text, out float value)) diamondScale = value;
            };
            TMP_InputField DMN = CreateUIHelper.NumberInputField("Diamond Noise Min", diamondMin);//diamond noise min
            DMN.transform.GetComponent<UIEvent>().editHappend += delegate
            {
                if (float.TryParse(DMN.text, out float value)) diamondMin = value;
            };
        }

        public string ToJson()
        {
            return JsonUtility.ToJson(this, true);
        }

        public bool UseHere(Vector3 P, FastNoiseLite noiseGen, Dictionary<string, float> noiseByName, int height)
        {
            // y -120 itself is excluded here; it belongs to Floor's band, which includes it.
            if (P.y >= -120)
            {
                return false;
            }

            return true;
        }

        public int GetBlockID(Vector3 P, FastNoiseLite noiseGen, Dictionary<string, float> noiseByName, int height
            , ref List<IDPosition> structures)
        {
            // The diamond noise is sampled at coordinates scaled by diamondScale on every call,
            // even when the result goes unused.
            float Diamond = noiseGen.GetNoise(P.x * diamondScale, P.y * diamondScale, P.z * diamondScale);
            // Needs a "Caves" value in the dictionary. With blockMin 0.1, a cave value of 0.05
            // gives solid rock, and that rock is diamond ore only if the diamond sample exceeds
            // diamondMin.
            if (noiseByName["Caves"] < blockMin)
            {
                if (Diamond > diamondMin)
                {
                    return World.current.blockIDByName["Diamond Ore"];
                }
                return World.current.blockIDByName["Onyx"];
            }
            return 0;
        }
    }
}
