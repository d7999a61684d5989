/*
 * Test Health on a bare object that starts at 20, is aligned with "Enemy" and regenerates 2 every
 * 0.5 seconds after a 1 second delay. One step runs its Start before the listeners are attached,
 * so events records only what a test causes.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HealthTests {
    readonly Health health;
    readonly List<string> events = new List<string>();

    public HealthTests() {
        EngineLoop.Clear();
        health = new GameObject("Target").AddComponent<Health>();
        health.startingValue = 20;
        health.alignedWith = new[] { "Enemy" };
        health.autoRegen = true;
        health.timeToRegen = 1;
        health.regenFrequancy = 0.5f;
        health.healAmount = 2;
        EngineLoop.Run(1);
        health.HealthChanged += info => events.Add("changed " + info.difference);
        health.Died += info => events.Add("died by " + info.murderer);
    }

    [Fact]
    public void DamageAndHealingAreClampedAndDeathComesOnce() {
        // Traced: 5 from Player gives 15, and the hits from "Enemy" and "this" change nothing; -8
        // lifts 15 to 23, which is clamped to 20, a difference of -5; 50 drops it to 0, firing
        // Died before HealthChanged; the hit after death adds nothing.
        health.Hit(new HitInfo(5, "Player"));
        health.Hit(new HitInfo(3, "Enemy"));
        health.Hit(new HitInfo(4, "this"));
        health.Hit(new HitInfo(-8, "this"));
        Assert.Equal(20, health.value);
        health.Hit(new HitInfo(50, "Player"));
        health.Hit(new HitInfo(5, "Player"));
        Assert.Equal(0, health.value);
        Assert.True(health.isDead);
        Assert.Equal(new[] { "changed 5", "changed -5", "died by Player", "changed 20" }, events);
    }

    [Fact]
    public void RegenerationHealsAfterItsDelayWhichOnlyRealDamageRestarts() {
        health.Hit(new HitInfo(10, "Player"));
        // A second of delay, then 2 every half second: the first heal comes after about 75 steps.
        EngineLoop.Run(45);
        Assert.Equal(10, health.value);
        EngineLoop.Run(45);
        Assert.Equal(12, health.value);
        // A heal does not stop regeneration (16 reaches 18 within 26 steps), but a 1-point hit
        // restarts the delay, so 60 steps (1.2 seconds) bring no heal.
        health.Hit(new HitInfo(-4, "Player"));
        EngineLoop.Run(26);
        Assert.Equal(18, health.value);
        health.Hit(new HitInfo(1, "Player"));
        EngineLoop.Run(60);
        Assert.Equal(17, health.value);
    }
}
