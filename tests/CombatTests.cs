/*
 * Drive combat through a small game scene: bow shots from the tenth inventory slot, arrows flying,
 * sticking and falling free, arrow hits on enemies, enemy spawning and its cap, chasing with a
 * melee cooldown, and an enemy's health bar and death drop. Time passes only through
 * EngineLoop.Run, each step being 0.02 seconds, so the step counts below stand for durations. The
 * constructor builds a fresh game for each test and runs one step so every Start has run before
 * the test acts, and NewEnemy steps once in the same way after instantiating from the spawner's
 * prefab. The loop detects no contacts, so trigger messages are sent by hand.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : SavesTest {
    readonly Scenes.Game game;

    public CombatTests() {
        game = SmallGame();
        EngineLoop.Run(1);
    }

    ItemSlot Slot(int index) => game.inventory.content.GetChild(index).GetComponent<ItemSlot>();

    Item ItemNamed(string name) => game.inventory.itemByName[name].item;

    EnemyTest NewEnemy(Vector3 position) {
        EnemyTest enemy = Object.Instantiate(game.spawner.enemyPrefab, position, Quaternion.identity).GetComponent<EnemyTest>();
        EngineLoop.Run(1);
        return enemy;
    }

    [Fact]
    public void TheBowShootsArrowsFromTheTenthSlotThatStickInABlockAndFallFreeWhenItIsGone() {
        Camera.main.transform.position = new Vector3(0.5f, 10.5f, 0.5f);
        Camera.main.transform.rotation = Quaternion.LookRotation(Vector3.forward);
        for (int z = 1; z < 5; z++) SetBlock(new Vector3(0, 10, z), 0);
        SetBlock(new Vector3(0, 10, 5), 1);
        // With arrows in the first slot and ore in the tenth (index 9), no arrow is fired, so the
        // bow draws only from the tenth slot, and that slot must hold arrows.
        Slot(0).Fill(ItemNamed("Arrow"), 5);
        Slot(9).Fill(ItemNamed("Iron Ore"), 5);
        game.bow.RightClick();
        Assert.Empty(Active<BowsArrow>());

        Slot(9).Fill(ItemNamed("Arrow"), 2);
        game.bow.RightClick();
        // The slot was refilled with two arrows, and the shot spends one of them.
        Assert.Equal(1, Slot(9).quantity);
        BowsArrow arrow = Active<BowsArrow>().Single();
        // The arrow spawns one unit ahead of the camera along its forward (z 0.5 + 1 = 1.5) and
        // moves at 20 units a second.
        Assert.Equal(new Vector3(0.5f, 10.5f, 1.5f), arrow.transform.position);
        Assert.Equal(Vector3.forward * 20, arrow.RB.velocity);
        // 20 steps are 0.4 seconds, enough for 8 units of free flight from z 1.5, so an arrow that
        // is kinematic and between z 4 and 5 has stopped at the block at z 5.
        EngineLoop.Run(20);
        Assert.True(arrow.RB.isKinematic);
        Assert.InRange(arrow.transform.position.z, 4, 5);
        float timeLeft = arrow.timeToDestroy;
        SetBlock(new Vector3(0, 10, 5), 0);
        EngineLoop.Run(1);
        Assert.False(arrow.RB.isKinematic);
        // The timer shows one step spent (0.02) plus the 5 added when the arrow was released, and
        // it is compared to 4 decimals because of float rounding.
        Assert.Equal(timeLeft - Time.fixedDeltaTime + 5, arrow.timeToDestroy, 4);
    }

    [Fact]
    public void AnArrowHurtsAnEnemyAndSticksInIt() {
        Slot(9).Fill(ItemNamed("Arrow"), 1);
        game.bow.RightClick();
        BowsArrow arrow = Active<BowsArrow>().Single();
        EnemyTest enemy = NewEnemy(new Vector3(0.5f, 10.5f, 4));
        arrow.gameObject.SendMessage("OnTriggerEnter", enemy.CC);
        // The enemy starts at 10 health, as the health bar test shows, so the arrow dealt 4.
        Assert.Equal(6, enemy.GetComponent<Health>().value);
        Assert.True(arrow.RB.isKinematic);
        Assert.Same(enemy.transform, arrow.transform.parent);
    }

    [Fact]
    public void EnemiesSpawnOnSolidBlocksAwayFromThePlayerUpToTheCap() {
        // Checked as they spawn, before they move.
        int steps = 0;
        while (game.spawner.transform.childCount == 0 && steps++ < 1000) EngineLoop.Run(1);
        // The loop above waits at most 1000 steps, so a spawner that never spawns fails here and
        // the test does not hang.
        Assert.NotEqual(0, game.spawner.transform.childCount);
        foreach (Transform enemy in game.spawner.transform) {
            // feet is one cell below the enemy's position, the cell under it must be solid, the
            // feet and body cells must be empty, and the feet must be at least distanceFromPlayer
            // from the player.
            Vector3 feet = enemy.position + Vector3.down;
            VoxelPhysics.RaycastInfo RI = new VoxelPhysics.RaycastInfo();
            Assert.True(VoxelPhysics.CheckPos(feet + Vector3.down, ref RI));
            Assert.False(VoxelPhysics.CheckPos(feet, ref RI) || VoxelPhysics.CheckPos(enemy.position, ref RI));
            Assert.True(Vector3.Distance(feet, game.player.transform.position) >= game.spawner.distanceFromPlayer);
        }
        // The cap is half of the 3 by 3 chunk columns in view: 4.
        while (game.spawner.transform.childCount <= 4 && steps++ < 5000) EngineLoop.Run(1);
        int spawned = game.spawner.transform.childCount;
        // A count of at least 5 shows that the loop ended by passing the cap of 4 and not by
        // running out of steps.
        Assert.InRange(spawned, 5, 4 + 9);
        // 200 more steps (4 seconds) may lower the count but must never raise it above that
        // figure.
        EngineLoop.Run(200);
        Assert.InRange(game.spawner.transform.childCount, 0, spawned);
    }

    [Fact]
    public void AnEnemyChasesThePlayerWithinSightAndHitsOncePerCooldown() {
        EnemyTest enemy = NewEnemy(game.player.transform.position + new Vector3(0, 0, 6));
        // One more step lets the enemy take the player, 6 units away, as its target.
        EngineLoop.Run(1);
        Assert.Same(game.player.transform, enemy.target);
        Health playerHealth = game.player.GetComponent<Health>();
        Collider touched = game.player.gameObject.AddComponent<BoxCollider>();
        // Two touches in the same step land only one hit, and the hit after the cooldown takes the
        // same 2 points.
        enemy.gameObject.SendMessage("OnTriggerStay", touched);
        enemy.gameObject.SendMessage("OnTriggerStay", touched);
        Assert.Equal(18, playerHealth.value);
        // 51 steps (1.02 seconds) let the cooldown run out, so the next touch hits again.
        EngineLoop.Run(51);
        enemy.gameObject.SendMessage("OnTriggerStay", touched);
        Assert.Equal(16, playerHealth.value);

        // Moving the player 20 units to the side puts it out of sight, and one step drops the
        // target.
        game.player.transform.position = enemy.transform.position + new Vector3(20, 0, 0);
        EngineLoop.Run(1);
        Assert.Null(enemy.target);
    }

    [Fact]
    public void AnEnemysHealthBarFollowsItsHealthAndItsDeathDropsArrows() {
        EnemyTest enemy = NewEnemy(new Vector3(0.5f, 10.5f, 4));
        // The enemy is parented to the spawner so that it counts among the spawner's children, as
        // spawned enemies do.
        enemy.transform.SetParent(game.spawner.transform);
        Health health = enemy.GetComponent<Health>();
        Assert.Equal((10, "10/10"), (enemy.healthBar.value, enemy.healthText.text));
        // 3 damage from 10 leaves 7, and the bar and the text both follow at once.
        health.Hit(new HitInfo(3, "Player"));
        Assert.Equal((7, "7/10"), (enemy.healthBar.value, enemy.healthText.text));
        Slot(2).Fill(ItemNamed("Arrow"), 5);
        health.Hit(new HitInfo(20, "Player"));
        // Slot 2 already holds 5 arrows, so a drop of 0 to 3 arrows gives 5 to 8, and the
        // inventory total must match it.
        Assert.InRange(Slot(2).quantity, 5, 8);
        Assert.Equal(Slot(2).quantity, game.inventory.itemByName["Arrow"].quantity);
        Assert.False(enemy.gameObject.activeInHierarchy);
        // The dead enemy no longer counts toward the spawner's cap.
        EngineLoop.Run(1);
        Assert.False(game.spawner.transform.Cast<Transform>().Contains(enemy.transform));
    }
}
