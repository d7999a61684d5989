/*
 * Decides where blue igneous stone occurs and which block each position in it gets, with every
 * threshold editable at run time. UseHere samples 3D noise once per position and stores it under
 * "BlueIgneous" in the shared noise dictionary. GetBlockID later reads that stored value along
 * with a "Caves" value, so UseHere must run first on the same dictionary. CreateUI builds one
 * input field per setting and writes the parsed text back into that field. Text that does not
 * parse leaves the value unchanged.
 */
using FastNoise;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Voxel_World_Gen;

namespace Voxel_World_Gen
{
    public class BlueIgneous : IBiome
    {
        public float blockMinBaseUnder;
        public float blockMin;
        public float blockMax;
        public int maxHeight;

        public float noiseScale;
        public float noiseMin;

        public float lightBiomeMin;

        public float lightnoiseScale;
        public float lightnoiseMin;

        public IBiome Create()
        {
            return new BlueIgneous();
        }

        public void CreateUI()
        {
            TMP_InputField BMNBU = CreateUIHelper.NumberInputField("Base Under Place Block Min Noise", blockMinBaseUnder); //block min noise base under
            BMNBU.transform.GetComponent<UIEvent>().editHappend += delegate
            {
                if (float.TryParse(BMNBU.text, out float value)) blockMinBaseUnder = value;
            };
            TMP_InputField BMN = CreateUIHelper.NumberInputField("Place Block Min Noise", blockMin); //block min noise
            BMN.transform.GetComponent<UIEvent>().editHappend += delegate
            {
                if (float.TryParse(BMN.text, out float value)) blockMin = value;
            };
            TMP_InputField BMXN = CreateUIHelper.NumberInputField("Place Block Max Noise", blockMax); //block max noise
            BMXN.transform.GetComponent<UIEvent>().editHappend += delegate
            {
                if (float.TryParse(BMXN.text, out float value)) blockMax = value;
            };
            TMP_InputField BIGMH = CreateUIHelper.NumberInputField("Max Height", maxHeight); //max heihgt
            BIGMH.transform.GetComponent<UIEvent>().editHappend += delegate
            {
                // maxHeight is an int, so decimal text fails to parse and is ignored.
                if (int.TryParse(BIGMH.text, out int value)) maxHeight = value;
            };
            TMP_InputField BIGNS = CreateUIHelper.NumberInputField("Noise Scale", noiseScale); //noise scale
            BIGNS.transform.GetComponent<UIEvent>().editHappend += delegate
            {
                if (float.TryParse(BIGNS.text, out float value)) noiseScale = value;
            };
            TMP_InputField BIGMN = CreateUIHelper.NumberInputField("Noise Min", noiseMin); //noise min
            BIGMN.transform.GetComponent<UIEvent>().editHappend += delegate
            {
                if (float.TryParse(BIGMN.text, out float value)) noiseMin = value;
            };
            TMP_InputField LBMN = CreateUIHelper.NumberInputField("Light Biome Noise Min", lightBiomeMin); //noise min
            LBMN.transform.GetComponent<UIEvent>().editHappend += delegate
            {
                if (float.TryParse(LBMN.text, out float value)) lightBiomeMin = value;
            };
            TMP_InputField LNS = CreateUIHelper.NumberInputField("Light Noise Scale", lightnoiseScale); //noise scale
            LNS.transform.GetComponent<UIEvent>().editHappend += delegate
            {
                if (float.TryParse(LNS.text, out float value)) lightnoiseScale = value;
            };
            TMP_InputField LMN = CreateUIHelper.NumberInputField("Light Noise Min", lightnoiseMin); //noise min
            LMN.transform.GetComponent<UIEvent>().editHappend += delegate
            {
                if (float.TryParse(LMN.text, out float value)) lightnoiseMin = value;
            };
        }

        public string ToJson()
        {
            return JsonUtility.ToJson(this, true);
        }

        /// <summary>
        /// Applies only from y -100 up to maxHeight inclusive. Outside that range no noise is
        /// stored.
        /// </summary>
        public bool UseHere(Vector3 P, FastNoiseLite noiseGen, Dictionary<string, float> noiseByName, int height)
        {
            if(P.y > maxHeight || P.y < -100)
            {
                return false;
            }

            // Dictionary.Add throws if the key already exists, so a noise dictionary may pass
            // through here only once per position.
            noiseByName.Add("BlueIgneous", noiseGen.GetNoise(P.x * noiseScale, P.y * noiseScale, P.z * noiseScale));

            // The noise stays stored even when it falls below noiseMin and the method returns
            // false.
            if(noiseByName["BlueIgneous"] < noiseMin)
            {
                return false;
            }

            return true;
        }

        public int GetBlockID(Vector3 P, FastNoiseLite noiseGen, Dictionary<string, float> noiseByName, int height
            , ref List<IDPosition> structures)
        {
            // Both bounds are exclusive. With blockMin 0.2 and blockMax 0.5, noise 0.3 places
            // stone, while exactly 0.2 or 0.5 falls through to the light check.
            if (noiseByName["BlueIgneous"] > blockMin && noiseByName["BlueIgneous"] < blockMax)
            {
                // A cave value at or above blockMinBaseUnder removes the stone and returns ID 0.
                if(noiseByName["Caves"] >= blockMinBaseUnder)
                {
                    return 0;
                }

                return World.current.blockIDByName["Blue Igneous Stone"];
            }

            // Outside the stone band, a light block needs two things: the stored noise must be at
            // or above lightBiomeMin, and a second sample, scaled by lightnoiseScale, must be
            // above lightnoiseMin.
            if (noiseByName["BlueIgneous"] >= lightBiomeMin && noiseGen.GetNoise(P.x * lightnoiseScale, P.y * lightnoiseScale, P.z * lightnoiseScale) > lightnoiseMin)
            {
                return World.current.blockIDByName["Light"];
            }

            return 0;
        }
    }
}
