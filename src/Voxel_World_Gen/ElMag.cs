/*
 * Places a large template structure, raised well above the surface, where "ElMags" noise reaches a
 * high threshold. SetStructure turns the named template into block IDs lowered by one unit.
 * UseHere checks the layer above the surface and the threshold. GetBlockIDs copies the template at
 * the raised origin and keeps its IDs unchanged.
 */
using FastNoise;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Voxel_World_Gen;

namespace Voxel_World_Gen
{
    public class ElMag : IStructure
    {
        public float minElMagNoise;

        public IDPosition[] NPC;

        public void SetStructure(NamePositionCollection NPC)
        {
            this.NPC = new IDPosition[NPC.namesAndPositions.Count];

            for (int i = 0; i < NPC.namesAndPositions.Count; i++)
            {
                this.NPC[i] = new IDPosition(NPC.namesAndPositions[i].position + Vector3.down, World.current.blockIDByName[NPC.namesAndPositions[i].name]);
            }

            // The threshold of 0.9925 is reset here every time the template is set.
            minElMagNoise = 0.9925f;
        }

        public IStructure Create()
        {
            return new ElMag();
        }

        public void CreateUI()
        {
            Transform maxMN = CreateUIHelper.NoiseSlider("Max Tree Noise", minElMagNoise);
            maxMN.GetComponent<UIEvent>().editHappend += t =>
            {
                minElMagNoise = maxMN.GetChild(2).GetComponent<UnityEngine.UI.Slider>().value;
                maxMN.GetChild(1).GetComponent<TMP_Text>().text = minElMagNoise.ToString();
            };
        }

        public string ToJson()
        {
            return JsonUtility.ToJson(this, true);
        }

        public bool UseHere(Vector3 P, Dictionary<string, float> noiseByName, int height)
        {
            if (!noiseByName.TryGetValue("ElMags", out var noise))
            {
                Debug.Log("ElMags noise not present");
                return false;
            }

            if ((int)P.y != height + 1)
            {
                return false;
            }

            if (noise < minElMagNoise)
            {
                return false;
            }

            return true;
        }

        public IDPosition[] GetBlockIDs(Vector3 P, FastNoiseLite noiseGen, Dictionary<string, float> noiseByName, int height)
        {
            // Vector3 is a value type, so raising P affects only this call. With P one above the
            // surface and template offsets lowered by one, a template block at offset y lands at
            // height + 20 + y.
            P.y += 20;

            IDPosition[] IDPs = new IDPosition[NPC.Length];

            for (int i = 0; i < NPC.Length; i++)
            {
                IDPs[i] = new IDPosition(P + NPC[i].position, NPC[i].ID);
            }

            return IDPs;
        }
    }
}
