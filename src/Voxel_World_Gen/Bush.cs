/*
 * Places small leaf bushes on the surface. SetStructure turns a named block template into block
 * IDs lowered by one unit and caches three leaf IDs. UseHere accepts only the layer just above the
 * surface height, and only where "Bush" noise reaches the threshold. GetBlockIDs then picks a
 * shape from a fine noise sample and a leaf kind from a coarse one. SetStructure must run before
 * GetBlockIDs, because it fills both the template and the leaf IDs.
 */
using FastNoise;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Voxel_World_Gen;

namespace Voxel_World_Gen
{
    public class Bush : IStructure
    {
        public float minBushNoise;

        public IDPosition[] NPC;

        private int oakLeaf;
        private int birchLeaf;
        private int bloodLeaf;

        public void SetStructure(NamePositionCollection NPC)
        {
            this.NPC = new IDPosition[NPC.namesAndPositions.Count];

            for (int i = 0; i < NPC.namesAndPositions.Count; i++)
            {
                // Each template position moves down one, so a template offset of zero, added to a
                // point one above the surface, lands on the surface block itself.
                this.NPC[i] = new IDPosition(NPC.namesAndPositions[i].position + Vector3.down, World.current.blockIDByName[NPC.namesAndPositions[i].name]);
            }

            // The threshold is reset to 0.93 every time the template is set.
            minBushNoise = 0.93f;

            oakLeaf = World.current.blockIDByName["Oak Leaf"];
            birchLeaf = World.current.blockIDByName["Birch Leaf"];
            bloodLeaf = World.current.blockIDByName["Blood Leaf"];
        }

        public IStructure Create()
        {
            return new Bush();
        }

        public void CreateUI()
        {
            Transform maxMN = CreateUIHelper.NoiseSlider("Max Tree Noise", minBushNoise);
            maxMN.GetComponent<UIEvent>().editHappend += t =>
            {
                minBushNoise = maxMN.GetChild(2).GetComponent<UnityEngine.UI.Slider>().value;
                maxMN.GetChild(1).GetComponent<TMP_Text>().text = minBushNoise.ToString();
            };
        }

        public string ToJson()
        {
            return JsonUtility.ToJson(this, true);
        }

        public bool UseHere(Vector3 P, Dictionary<string, float> noiseByName, int height)
        {
            if (!noiseByName.TryGetValue("Bush", out var noise))
            {
                Debug.Log("Bush noise not present");
                return false;
            }

            // The cast truncates P.y before it is compared with the layer one above the surface
            // height.
            if ((int)P.y != height + 1)
            {
                return false;
            }

            if (noise < minBushNoise)
            {
                return false;
            }

            return true;
        }

        public IDPosition[] GetBlockIDs(Vector3 P, FastNoiseLite noiseGen, Dictionary<string, float> noiseByName, int height)
        {
            float kindNoise = noiseGen.GetNoise(P.x * 0.5f, P.z * 0.5f);

            float specialNoise = noiseGen.GetNoise(P.x * 20, P.z * 20);

            IDPosition[] IDPs;

            // specialNoise picks the shape. At or below 0 it is one leaf, above 0 up to 0.8 it is
            // two leaves, and above 0.8 it is the full template. For 0.5, direction becomes true
            // and the second leaf goes at P plus back.
            if (specialNoise <= 0)
            {
                IDPs = new IDPosition[]
                {
                    //bot
                    new IDPosition(P, oakLeaf)
                };
            }
            else if(specialNoise <= 0.8f)
            {
                bool direction = false;

                if (specialNoise > 0.4f)
                {
                    direction = true;
                }

                IDPs = new IDPosition[]
                {
                    //bot
                    new IDPosition(P, oakLeaf),
                    //top
                    new IDPosition(P + (direction ? Vector3.back : Vector3.left), oakLeaf)
                };
            }
            else
            {
                IDPs = new IDPosition[NPC.Length];

                for (int i = 0; i < NPC.Length; i++)
                {
                    IDPs[i] = new IDPosition(P + NPC[i].position, NPC[i].ID);
                }
            }
            
            // kindNoise recolors every block, template blocks included. Below -0.6 all become
            // birch leaf, above 0.6 all become blood leaf, and otherwise the IDs set above stay.
            if (kindNoise < -0.6)
            {
                for (int i = 0; i < IDPs.Length; i++)
                {
                    IDPs[i].ID = birchLeaf;
                }
            }
            else if (kindNoise > 0.6)
            {
                for (int i = 0; i < IDPs.Length; i++)
                {
                    IDPs[i].ID = bloodLeaf;
                }
            }

            return IDPs;
        }
    }
}
