/*
 * Tracks hit points. Damage and healing go through Hit, where negative damage heals, and callbacks
 * fire on change and on death. Attackers listed in alignedWith do no harm. Optional regeneration
 * sends healing hits from "this" once a delay after the last damage has passed.
 */
using System;
using System.Linq;
using UnityEngine;
public struct HitInfo {
    public float damage;
    public string attacker;
    public HitInfo(float damage,string attacker) {
        this.damage = damage;
        this.attacker = attacker;
    }
}
public struct HealthChangeInfo {
    public float difference;
    public HealthChangeInfo(float change) {
        difference = change;
    }
}
public struct DeathInfo {
    public string murderer;
    public DeathInfo(string murderer) {
        this.murderer = murderer;
    }
}
[Serializable]
public class Health : MonoBehaviour {
    public Action<HealthChangeInfo> HealthChanged;
    public Action<DeathInfo> Died;
    public float startingValue;
    public float value;
    public bool isDead;
    [Header("Regeneration")]
    public bool autoRegen;
    public float timeToRegen;
    /// <summary>
    /// These copies, taken at Start, restore the regeneration timers after damage.
    /// </summary>
    [HideInInspector] public float startingTimeToRegen;
    public float regenFrequancy;
    [HideInInspector] public float startingRegenFrequancy;
    public float healAmount;
    public string[] alignedWith;
    // Start is called before the first frame update
    void Start() {
        value = startingValue;
        startingTimeToRegen = timeToRegen;
        startingRegenFrequancy = regenFrequancy;
    }

    void FixedUpdate() {
        // The delay keeps counting even when regeneration is off or health is full.
        timeToRegen -= Time.fixedDeltaTime;
        if (autoRegen && value < startingValue && timeToRegen <= 0) {
            regenFrequancy -= Time.fixedDeltaTime;
            if (regenFrequancy <= 0) {
                regenFrequancy = startingRegenFrequancy;
                Hit(new HitInfo(-healAmount, "this"));
            }
        }
    }
    public void Hit(HitInfo hitInfo) {
        if (alignedWith.Contains(hitInfo.attacker)) return;
        // Hits from "this" may only heal.
        if (hitInfo.attacker == "this" && hitInfo.damage >= 0) return;
        if (!isDead) {
            // Damage is clamped between -(startingValue - value) and value. For example, with a
            // start of 20 and a value of 15, a heal of 10 restores 5, and damage of 30 removes 15,
            // leaving 0.
            float clampedDamage = Mathf.Clamp(hitInfo.damage, -startingValue + value, value);
            value -= clampedDamage;
            if (value <= 0) {
                isDead = true;
                // isDead is set before Died fires, so later hits are ignored. Died fires before
                // HealthChanged.
                if (Died != null) Died(new DeathInfo(hitInfo.attacker));
            }
            if (HealthChanged != null) HealthChanged(new HealthChangeInfo(clampedDamage));
            // Only real damage restarts the regeneration delay.
            if (clampedDamage > 0) {
                timeToRegen = startingTimeToRegen;
                regenFrequancy = startingRegenFrequancy;
            }
        }
    }
}
