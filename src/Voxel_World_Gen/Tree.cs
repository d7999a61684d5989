/*
 * Places trees on the surface from a named block template. SetStructure turns the template into
 * block IDs lowered by one unit and caches log and leaf IDs for three wood kinds. UseHere accepts
 * only the layer above the surface height, and only where "Trees" noise reaches the threshold.
 * GetBlockIDs copies the template at P and may switch it to another wood kind. SetStructure must
 * run first, because it fills the template and the cached IDs.
 */
using FastNoise;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Voxel_World_Gen;

namespace Voxel_World_Gen
{
    public class Tree : IStructure
    {
        public float minTreeNoise;

        public IDPosition[] NPC;

        private int oakLeaf;
        private int oakLog;
        private int birchLeaf;
        private int birchLog;
        private int bloodLeaf;
        private int bloodLog;

        public void SetStructure(NamePositionCollection NPC)
        {
            this.NPC = new IDPosition[NPC.namesAndPositions.Count];

            for(int i = 0; i < NPC.namesAndPositions.Count; i++)
            {
                this.NPC[i] = new IDPosition(NPC.namesAndPositions[i].position + Vector3.down, World.current.blockIDByName[NPC.namesAndPositions[i].name]);
            }

            // The threshold is reset to 0.96 every time the template is set.
            minTreeNoise = 0.96f;

            oakLog = World.current.blockIDByName["Oak Log"];
            oakLeaf= World.current.blockIDByName["Oak Leaf"];

            birchLog = World.current.blockIDByName["Birch Log"];
            birchLeaf = World.current.blockIDByName["Birch Leaf"];

            bloodLog = World.current.blockIDByName["Blood Log"];
            bloodLeaf = World.current.blockIDByName["Blood Leaf"];
        }

        public IStructure Create()
        {
            return new Tree();
        }

        public void CreateUI()
        {
            Transform maxMN = CreateUIHelper.NoiseSlider("Max Tree Noise", minTreeNoise);
            maxMN.GetComponent<UIEvent>().editHappend += t =>
            {
                minTreeNoise = maxMN.GetChild(2).GetComponent<UnityEngine.UI.Slider>().value;
                maxMN.GetChild(1).GetComponent<TMP_Text>().text = minTreeNoise.ToString();
            };
        }

        public string ToJson()
        {
            return JsonUtility.ToJson(this, true);
        }

        public bool UseHere(Vector3 P, Dictionary<string, float> noiseByName, int height)
        {
            if (!noiseByName.TryGetValue("Trees", out var noise))
            {
                Debug.Log("Trees noise not present");
                return false;
            }

            // The cast truncates P.y, so a point passes only when its truncated y is one above the
            // surface height.
            if((int)P.y != height + 1)
            {
                return false;
            }

            if(noise < minTreeNoise)
            {
                return false;
            }

            return true;
        }

        public IDPosition[] GetBlockIDs(Vector3 P, FastNoiseLite noiseGen, Dictionary<string, float> noiseByName, int height)
        {
            IDPosition[] IDPs = new IDPosition[NPC.Length];

            // A 2D sample at half scale in x and z decides the wood kind for the whole tree.
            float kindNoise = noiseGen.GetNoise(P.x * 0.5f, P.z * 0.5f);

            for (int i = 0; i < NPC.Length; i++)
            {
                IDPs[i] = new IDPosition(P + NPC[i].position, NPC[i].ID);
            }

            // Below -0.6 the tree becomes birch, above 0.6 it becomes blood wood, and otherwise
            // the template IDs stay. Only blocks equal to the oak log ID become the new kind's
            // log. Every other template block, whatever its ID, becomes the new kind's leaf.
            if(kindNoise < -0.6)
            {
                for(int i = 0; i < IDPs.Length; i++)
                {
                    if(IDPs[i].ID == oakLog)
                    {
                        IDPs[i].ID = birchLog;
                    }
                    else
                    {
                        IDPs[i].ID = birchLeaf;
                    }
                }
            }
            else if (kindNoise > 0.6)
            {
                for (int i = 0; i < IDPs.Length; i++)
                {
                    if (IDPs[i].ID == oakLog)
                    {
                        IDPs[i].ID = bloodLog;
                    }
                    else
                    {
                        IDPs[i].ID = bloodLeaf;
                    }
                }
            }

            return IDPs;
        }
    }
}
