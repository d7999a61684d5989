/*
 * Simple melee enemy. It wanders in random cardinal steps, chases the player once within sight
 * until the player is maxFollow away, and moves through a CharacterController with voxel-checked
 * velocity. It damages whatever stays in its trigger at a fixed interval. Its health bar follows
 * Health events, and on death it drops zero to three arrows into the inventory before removing
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EnemyTest : MonoBehaviour {
    public float ATKSpeed;
    /// <summary>
    /// Holds the attack interval set in the inspector. ATKSpeed then counts down from it, starting
    /// at 0 so the first contact hits at once.
    /// </summary>
    float maxATKSpeed;
    public float speed;
    /// <summary>
    /// Wonder uses indices 0 to 3 of this array to pick a wander step.
    /// </summary>
    public Vector3[] directions = new Vector3[4] { Vector3.back, Vector3.forward, Vector3.left, Vector3.right };
    public float sight;
    public float maxFollow;
    public Transform lookingFor;
    public Transform target;
    public CharacterController CC;
    public float timeTillMoveToSet;
    public float timeTillMove;
    Vector3 destination;
    public bool activeChunk;
    [Header("Object references")]
    public Slider healthBar;
    public TMP_Text healthText;
    public VoxelPhysics physV;
    Health health;
    void Start() {
        physV.CalculateBounds();
        health = this.gameObject.GetComponent<Health>();
        healthBar.maxValue = health.startingValue;
        healthBar.value = health.startingValue;
        healthText.text = ((int)health.startingValue).ToString() + "/" + ((int)health.startingValue).ToString();
        // Keeps the bar and the "current/max" text in step with every health change.
        health.HealthChanged += (info) => {
            healthBar.value = health.value;
            healthText.text = ((int)health.value).ToString() + "/" + ((int)health.startingValue).ToString();
        };
        health.Died += (info) => {
            ItemSlot firstSlot = null;
            bool added = false;
            string item = "Arrow";
            // The integer Random.Range excludes its upper bound, so the drop is 0 to 3 arrows.
            int amount = Random.Range(0, 4);
            ItemSlot[] allSlots = InventoryController.current.content.GetComponentsInChildren<ItemSlot>();
            // The search runs from the last slot, so firstSlot ends up being the last empty slot
            // in content order.
            System.Array.Reverse(allSlots);
            foreach (var slot in allSlots) {
                if (slot.item != null) {
                    // Only a stack that can take the whole drop is used. Otherwise the arrows go
                    // into an empty slot.
                    if (slot.item.name == item && slot.quantity + amount <= slot.item.maxStack) {
                        slot.Add(amount);
                        added = true;
                        break;
                    }   
                }
                else if (firstSlot == null) firstSlot = slot;
            }
            // With no arrow stack that can take the whole drop and no empty slot, nothing is given.
            if(!added && firstSlot != null) firstSlot.Fill(InventoryController.current.itemByName[item].item, amount);
            // The enemy is disabled at once and destroyed at the end of the step, so it no longer
            // counts toward the spawner's cap.
            gameObject.SetActive(false);
            Destroy(gameObject);
        };
        maxATKSpeed = ATKSpeed;
        ATKSpeed = 0;
        lookingFor = PlayerController.current.transform;
        // Until a wander roll picks a direction, the enemy stays where it spawned.
        destination = transform.position;
    }
    void FixedUpdate() {
        // Destroy is deferred, so the rest of this step still runs.
        if (!VoxelPhysics.ActiveChunk(transform.position)) Destroy(gameObject);
        Wonder();
        Follow();
        Attack();
        ATKSpeed -= Time.fixedDeltaTime;
        // Movement happens only while 1.5 units or more from the destination, so a chasing enemy
        // halts short of the player.
        if ((destination - transform.position).magnitude >= 1.5f) {
            Vector3 deltaPos = Velocity();
            CC.Move(deltaPos);
            // Turns to face the horizontal part of the movement only.
            transform.rotation = Quaternion.LookRotation(new Vector3(deltaPos.x, 0, deltaPos.z), Vector3.up);
        }
    }
    Vector3 Velocity() {
        // Gives the per-step displacement. For example, speed 4 with a 0.02 second step moves 0.08
        // units.
        Vector3 Velocity = Vector3.Normalize(destination - transform.position) * speed * Time.fixedDeltaTime;
        // Each axis is checked in the direction of its sign: 5 for +x, 4 for -x, 2 and 3 for ±y, 1
        // and 0 for ±z. When CheckDirection reports a hit, that component is replaced by the
        // distance it returns.
        if (Velocity.x > 0 && physV.CheckDirection(5, Velocity.x, out float x)) Velocity.x = x;
        else if (Velocity.x < 0 && physV.CheckDirection(4, Velocity.x, out x)) Velocity.x = x;
        if (Velocity.y > 0 && physV.CheckDirection(2, Velocity.y, out float y)) Velocity.y = y;
        else if (Velocity.y < 0 && physV.CheckDirection(3, Velocity.y, out y)) Velocity.y = y;
        if (Velocity.z > 0 && physV.CheckDirection(1, Velocity.z, out float z)) Velocity.z = z;
        else if (Velocity.z < 0 && physV.CheckDirection(0, Velocity.z, out z)) Velocity.z = z;
        return Velocity;
    }
    void Wonder() {
        if (target != null) return;
        timeTillMove -= Time.fixedDeltaTime;
        if (timeTillMove <= 0) {
            timeTillMove = timeTillMoveToSet;
            // Rolls 0 to 7. Rolls 0 to 3 set a destination 5 units away in that direction; rolls 4
            // to 7 keep the current destination.
            int random = Random.Range(0, 8);
            if(random < 4) destination = directions[random] * 5 + transform.position;
        }
        if (Vector3.Distance(transform.position, lookingFor.position) <= sight) {
            target = lookingFor;
        }
    }
    void Follow() {
        // Compares against lookingFor even when there is no target, so moving away drops the
        // chase.
        if(Vector3.Distance(transform.position, lookingFor.position) >= maxFollow) {
            target = null;
        }
        if (target == null) return;
        destination = target.position;
    }
    void Attack() {

    }
    void OnTriggerStay(Collider other) {
        if (ATKSpeed <= 0) {
            // Sends 2 damage with attacker "Enemy", so a Health aligned with "Enemy" ignores it.
            other.gameObject.SendMessage("Hit", new HitInfo(2, "Enemy"));
            ATKSpeed = maxATKSpeed;
        }
    }
}
