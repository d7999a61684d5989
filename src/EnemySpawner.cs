/*
 * Periodically tries to spawn one enemy per rendered chunk, at a random cell, parenting enemies
 * under this object. A cell qualifies only if it is at least distanceFromPlayer from the player,
 * empty, has an empty cell above it and has a solid cell below. Spawning pauses while the child
 * count exceeds a cap derived from the horizontal render distance.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class EnemySpawner : MonoBehaviour {
    public static EnemySpawner current;
    public float timeTestSpawn;
    public float maxTimeTestSpawn;
    int maxEnemies;
    public float distanceFromPlayer;
    public GameObject enemyPrefab;
    World W;
    void Start() {
        W = World.current;
        current = this;
    }
    void FixedUpdate() {
        // The cap is half the number of chunk columns in the render square, using integer
        // division. For example, renderDistanceXZ 3 gives 7*7 = 49, then 49/2 = 24.
        maxEnemies = ((W.renderDistanceXZ + W.renderDistanceXZ + 1)*(W.renderDistanceXZ + W.renderDistanceXZ + 1)) /2;
        // The cap is checked only before a pass. A single pass can add one enemy per rendered
        // chunk and go past it.
        if (transform.childCount > maxEnemies) return;
        timeTestSpawn -= Time.fixedDeltaTime;
        if (timeTestSpawn <= 0) {
            timeTestSpawn = maxTimeTestSpawn;
            List<Vector3> keys = W.chunkByPos.Keys.ToList();
            for (int i = 0; i < keys.Count; i++) {
                if (W.GetChunk(keys[i], out Chunk C)) {
                    if (C.rendered) {
                        // A random offset inside the chunk is added to the chunk's key position.
                        Vector3 spawnPos = new Vector3(Random.Range(0, ChunkInfo.size), Random.Range(0, ChunkInfo.size), Random.Range(0, ChunkInfo.size)) + keys[i];
                        if (Vector3.Distance(spawnPos,PlayerController.current.transform.position) < distanceFromPlayer) continue;
                        VoxelPhysics.RaycastInfo noneUsed = new VoxelPhysics.RaycastInfo();
                        if(!VoxelPhysics.CheckPos(spawnPos, ref noneUsed) && !VoxelPhysics.CheckPos(spawnPos + Vector3.up, ref noneUsed) && VoxelPhysics.CheckPos(spawnPos + Vector3.down, ref noneUsed)) {
                            // The enemy is placed in the empty upper cell, one unit above the
                            // chosen spot.
                            Instantiate(enemyPrefab, spawnPos + Vector3.up, Quaternion.identity, transform);
                        }
                    }
                }
            }
        }
    }
}
