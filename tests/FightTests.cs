/*
 * Checks fights: entering a room makes its EnemySpawner place enemies, clearing them ends the
 * fight, and bolts and body contact deal damage according to the power-up flags. Each test starts
 * a seeded run with Play.Dungeon and sets any flags after it, as the run's reset comes first, then
 * moves the player by holding keys frame by frame. Enter walks one way until the room has spawned,
 * Shoot waits out a lock and a reload before firing, and UntilHit waits for an enemy's hit points
 * to change.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests
{
    /// <summary>
    /// Holds the key at most 300 frames, stopping once the spawner's spawned flag is set; it
    /// returns quietly if that never happens, leaving the asserts after it to fail.
    /// </summary>
    static void Enter(EnemySpawner room, KeyCode way)
    {
        for (int frame = 0; frame < 300 && !room.spawned; frame++)
        {
            Play.Hold(1, way);
        }
    }

    [Fact]
    public void EnteringARoomStartsAFightThatItsLastEnemyGoneClears()
    {
        Player player = Play.Dungeon(1);
        Player.healthPerRoom = true;
        Player.absorbProjectile = true;
        Player.health = 50;
        // The room centred at (25, 0) is one room east of the start, so holding D walks into it.
        EnemySpawner room = Play.Room(25, 0);
        Enter(room, KeyCode.D);
        Play.Hold(1);
        Assert.InRange(room.numberOfEnemies, 2, 3);
        Assert.Equal(room.numberOfEnemies, room.currentEnemies);
        Assert.False(player.enemiesCleared);
        // During the fight the absorbProjectile power-up raises projectileBlocker; the clear
        // lowers it again.
        Assert.True(Player.projectileBlocker);

        Play.KillAll();
        Play.Hold(1);
        Assert.True(player.enemiesCleared);
        Assert.True(room.blocker == null);
        // healthPerRoom adds 5 on the clear, so 50 becomes 55.
        Assert.Equal(55, Player.health);
        Assert.False(Player.projectileBlocker);
    }

    [Fact]
    public void FromFloorThreeThreeOrFourEnemiesAppearAtAnyOfTheRoomsSpawnPoints()
    {
        Play.Dungeon(3, 3);
        EnemySpawner room = Play.Room(25, 0);
        Enter(room, KeyCode.D);
        Vector2[] at = Play.All<EnemyParent>().Select(e => (Vector2)e.transform.position).ToArray();
        Assert.InRange(at.Length, 3, 4);
        // Every enemy must stand on one of the room's spawn points, and the last spawn point must
        // be among those used.
        Assert.All(at, p => Assert.Contains(p, room.spawnpoints.Select(s => (Vector2)s.transform.position)));
        Assert.Contains((Vector2)room.spawnpoints.Last().transform.position, at);
    }

    [Fact]
    public void TheBlockPowerUpStopsOneProjectileInEachRoom()
    {
        Player player = Play.Dungeon(1);
        Player.absorbProjectile = true;
        Enter(Play.Room(25, 0), KeyCode.D);
        // Cloud's projectile prefab, taken from the spawner's enemy tiers, is copied straight onto
        // the player.
        Projectile shot = ((Cloud)Play.Prefab(typeof(Cloud))).projectile;
        Object.Instantiate(shot, player.transform.position, Quaternion.identity);
        // The first shot in the room is stopped and health stays 100; the second costs 10.
        Play.Hold(2);
        Assert.Equal(100, Player.health);
        Object.Instantiate(shot, player.transform.position, Quaternion.identity);
        Play.Hold(2);
        Assert.Equal(90, Player.health);
    }

    // Past the half second a shot locks the player, reloaded, then fired.
    static Bolt Shoot(KeyCode arrow)
    {
        Play.Wait(.6f);
        Play.Hold(1, KeyCode.R);
        Play.Wait(1.3f);
        Play.Hold(1, arrow);
        return Play.All<Bolt>().Last();
    }

    /// <summary>
    /// Waits up to 100 frames for the enemy's hit points to change from their value at the call.
    /// </summary>
    static void UntilHit(EnemyParent enemy)
    {
        int hp = enemy.hp;
        for (int frame = 0; frame < 100 && enemy.hp == hp; frame++)
        {
            Play.Hold(1);
        }
    }

    [Fact]
    public void BoltsDamageStunPoisonOrPierceEnemiesAndLeaveWhenOffScreen()
    {
        Player player = Play.Dungeon(1);
        Zombie zombie = Play.Spawn<Zombie>(6, 0);
        Shoot(KeyCode.RightArrow);
        UntilHit(zombie);
        // A plain bolt takes its damage off the zombie's 30.
        Assert.Equal(30 - player.bolt.damage, zombie.hp);
        Play.Hold(1);
        Assert.Empty(Play.All<Bolt>());

        Player.enemiesStunned = true;
        Player.boltsDOT = true;
        int hp = zombie.hp;
        Shoot(KeyCode.RightArrow);
        UntilHit(zombie);
        Assert.True(zombie.halted);
        // With boltsDOT the hit also poisons for 2 at once and 2 more within 1.1 s, by which time
        // the stun from enemiesStunned has worn off.
        Assert.Equal(hp - player.bolt.damage - 2, zombie.hp);
        Play.Wait(1.1f);
        Assert.False(zombie.halted);
        Assert.Equal(hp - player.bolt.damage - 4, zombie.hp);
        Play.KillAll();

        Player.piercingBolts = true;
        zombie = Play.Spawn<Zombie>(6, 0);
        Bolt bolt = Shoot(KeyCode.RightArrow);
        UntilHit(zombie);
        Play.Hold(5);
        // Five frames after the hit a piercing bolt is already past the zombie.
        Assert.True(bolt.transform.position.x > zombie.transform.position.x);
        Play.KillAll();

        Play.Hold(40, KeyCode.D);
        bolt = Shoot(KeyCode.UpArrow);
        // After forty frames east, a bolt fired up still exists 20 frames later but is gone by 50,
        // having left the screen.
        Play.Hold(20);
        Assert.True(bolt != null);
        Play.Hold(30);
        Assert.True(bolt == null);
    }

    [Fact]
    public void AnEnemyTouchingThePlayerHurtsItOncePerInvulnerability()
    {
        Player player = Play.Dungeon(1);
        BatSmall bat = Play.Spawn<BatSmall>(3, 0);
        bat.halted = true;
        // Puts the halted bat on the player and takes it back out, one contact per call.
        void Touch()
        {
            bat.transform.position = new Vector2(.5f, 0);
            Play.Hold(1);
            bat.transform.position = new Vector2(3, 0);
            Play.Hold(1);
        }
        Touch();
        Assert.Equal(90, Player.health);
        // Three seconds after a hit the player is still invulnerable; by 3.6 s the next touch
        // costs 10 again.
        Play.Wait(3);
        Touch();
        Assert.Equal(90, Player.health);
        Play.Wait(.6f);
        Touch();
        Assert.Equal(80, Player.health);
    }
}
