/*
 * Drives a fired arrow. While flying, it faces its velocity and sticks once the point half a unit
 * ahead is inside a solid voxel. While stuck, it counts down to removal and falls free if that
 * voxel disappears. Hitting a Health not aligned with "Player" deals DMG, sticks the arrow and
 * parents it to the target.
 */
using System.Linq;
using UnityEngine;

public class BowsArrow : MonoBehaviour {
    public float timeToDestroy;
    public float DMG;
    public Rigidbody RB;
    public VoxelPhysics physV;
    bool stuck;
    bool block;
    VoxelPhysics.RaycastInfo RI;
    void FixedUpdate() {
        // Arrows that leave the active chunks are destroyed.
        if (!VoxelPhysics.ActiveChunk(transform.position)) Destroy(gameObject);
        if (stuck) {
            timeToDestroy -= Time.fixedDeltaTime;
            if (timeToDestroy < 0) Destroy(gameObject);
            // Only arrows stuck in a block can unstick. Arrows stuck in a creature have block
            // false and stay parented to it.
            if (block && !VoxelPhysics.CheckPos(transform.position + transform.forward * .5f, ref RI)) UnStick();
        }
        else {
            transform.rotation = Quaternion.LookRotation(RB.velocity);
            if (VoxelPhysics.CheckPos(transform.position + transform.forward * .5f, ref RI)) {
                Stick();
                block = true;
            }
        }
    }
    public void Stick() {
        RB.isKinematic = true;
        // The collider is turned off so a stuck arrow triggers no further hits.
        transform.GetComponent<BoxCollider>().enabled = false;
        stuck = true;
    }
    public void UnStick() {
        RB.isKinematic = false;
        transform.GetComponent<BoxCollider>().enabled = true;
        // Each unstick adds 5 seconds of life, but only while under 300. For example, 298 becomes
        // 303, and later unsticks add nothing.
        if (timeToDestroy < 300) timeToDestroy += 5;
        stuck = false;
        block = false;
    }
    void OnTriggerEnter(Collider other) {
        if (other.gameObject.TryGetComponent(out Health OG)) {
            if (!OG.alignedWith.Contains("Player")) {
                OG.Hit(new HitInfo(DMG, "Player"));
                Stick();
                transform.SetParent(other.transform);
            }
        }
    }
}
