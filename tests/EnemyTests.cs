/*
 * Checks each enemy kind's behaviour in a live dungeon: every test starts a fresh seeded run
 * through Play.Dungeon, copies one enemy prefab in with Play.Spawn, then advances the engine frame
 * by frame with Play.Hold or by seconds with Play.Wait, and reads positions, hit points, spawned
 * objects and the player's health. Player.health and the power-up flags are statics shared by all
 * tests, so each test relies on Play.Dungeon's reset of them and on the tests running one after
 * another. The helpers measure motion on the plane, wait for the first hit on the player, and
 * bracket a pause with a tenth of a second on either side.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// Converting to Vector2 drops z, so positions are compared on the plane only.
    /// </summary>
    static Vector2 At(Component enemy)
    {
        return enemy.transform.position;
    }

    /// <summary>
    /// Steps one frame at a time and stops on the first frame health leaves 100, or after the given
    /// number of frames; it assumes health starts at 100, as after Play.Dungeon, so the caller sees
    /// the damage of exactly one hit.
    /// </summary>
    static void UntilHurt(int frames)
    {
        for (int frame = 0; frame < frames && Player.health == 100; frame++)
        {
            Play.Hold(1);
        }
    }

    // Where a hit left it for this long, then on the move again.
    static void StaysPutAfterTheHit(Component enemy, float seconds)
    {
        // With seconds 2 it waits 1.9 s and expects no move, then 0.2 s more (2.1 s in all) and
        // expects a move; Wait rounds each span to whole frames.
        Vector2 hit = At(enemy);
        Play.Wait(seconds - .1f);
        Assert.Equal(hit, At(enemy));
        Play.Wait(.2f);
        Assert.NotEqual(hit, At(enemy));
    }

    [Fact]
    public void EveryKindIsSlowedByThePowerUpDiesWithItsSoundAndSometimesDropsAPotion()
    {
        Play.Dungeon(1);
        Player.slowerEnemies = true;
        // Each speed is the one expected with slowerEnemies already set, read from the copy after
        // it has run one frame.
        var kinds = new (System.Type kind, float speed)[] { (typeof(BatSmall), 2.5f), (typeof(Cloud), 3.5f), (typeof(Dye), 3.5f), (typeof(Eyeball), 2.5f), (typeof(Slime), 3.5f), (typeof(SkullC), 2.5f), (typeof(Weasel), 2), (typeof(Witch), .5f), (typeof(Zombie), .75f) };
        foreach (var (kind, speed) in kinds)
        {
            // With the seed fixed by Play.Dungeon the drops repeat from run to run; up to 100
            // deaths are tried per kind, and the loop stops as soon as one potion lies on the
            // floor.
            for (int death = 0; death < 100 && Play.All<Potion>().Length == 0; death++)
            {
                EnemyParent enemy = Play.Spawn(kind, 8, 4);
                Assert.Equal(speed, enemy.speed);
                enemy.hp = 0;
                Play.Hold(1);
                // The engine's == makes a destroyed object equal to null, so this shows the enemy
                // was removed within the frame.
                Assert.True(enemy == null);
                // Reads each kind's public field named clip by reflection, so every kind in the
                // table needs that field; its death sound must be the last clip put on the effects
                // source.
                Assert.Same(kind.GetField("clip").GetValue(enemy), SoundManager.instance.efxSource.clip);
                // Clears anything the death left behind, such as a Slime's MiniSlimes, so the next
                // round starts with no enemies.
                Play.KillAll();
            }
            Assert.NotEmpty(Play.All<Potion>());
            // Removing the potion and running a frame lets the next kind's loop start from no
            // potion.
            Object.Destroy(Play.All<Potion>()[0].gameObject);
            Play.Hold(1);
        }
        // MiniSlimes are left out of the table: their speed is only checked to lie between .5 and
        // 1.5, and forty of their deaths must leave no potion.
        for (int death = 0; death < 40; death++)
        {
            MiniSlime mini = Play.Spawn<MiniSlime>(8, 4);
            Assert.InRange(mini.speed, .5f, 1.5f);
            mini.hp = 0;
            Play.Hold(1);
        }
        Assert.Empty(Play.All<Potion>());
    }

    [Fact]
    public void BatFliesOneRandomWayAndTurnsEveryTwoSeconds()
    {
        Play.Dungeon(1);
        BatSmall bat = Play.Spawn<BatSmall>(0, 4);
        Vector2 way = new Vector2(bat.xDirection, bat.yDirection);
        Vector2 from = At(bat);
        Play.Hold(10);
        // Ten frames of straight flight: the offset is the captured direction times speed times
        // ten frame lengths, so the direction must not change within them.
        Assert.Equal(from + way * (bat.speed * 10 * Time.deltaTime), At(bat));
        Play.Wait(2);
        // Two seconds later the direction must differ from the first one.
        Assert.NotEqual(way, new Vector2(bat.xDirection, bat.yDirection));
    }

    [Fact]
    public void CloudShootsAProjectileEveryOneAndAHalfSecondsThatFliesOff()
    {
        Play.Dungeon(1);
        Play.Spawn<Cloud>(6, 4);
        // At 1.45 s there is no shot yet and at 1.55 s exactly one, bracketing the 1.5 s interval.
        Play.Wait(1.45f);
        Assert.Empty(Play.All<Projectile>());
        Play.Wait(.1f);
        Projectile shot = Assert.Single(Play.All<Projectile>());
        Vector2 from = At(shot);
        Play.Hold(10);
        // Ten frames cover 3 units per second times ten frame lengths, compared to three decimal
        // places.
        Assert.Equal(3 * 10 * Time.deltaTime, Vector2.Distance(from, At(shot)), 3);
    }

    [Fact]
    public void DyeKeepsItsDistanceAndShootsAtWhereThePlayerStands()
    {
        Player player = Play.Dungeon(1);
        Dye dye = Play.Spawn<Dye>(10, 0);
        Vector2 from = At(dye);
        Play.Hold(10);
        // Ten frames from x 10 move it .8 to the left, .08 a frame.
        Assert.Equal(from + new Vector2(-.8f, 0), At(dye));
        Play.Wait(1.3f);
        from = At(dye);
        Projectile2 shot = Assert.Single(Play.All<Projectile2>());
        // The shot's direction field holds the player's position itself, a target point rather
        // than a unit vector.
        Assert.Equal((Vector2)player.transform.position, shot.direction);
        Play.Wait(2.2f);
        // After 2.2 s more the Dye has not moved, and one shot has cost the player 10 of its 100
        // health.
        Assert.Equal(from, At(dye));
        Assert.Equal(90, Player.health);
        dye.transform.position = new Vector2(2, 0);
        Play.Hold(5);
        // Put at x 2, inside its distance, it backs off at the same rate: 2 plus 5 × .08 gives
        // 2.4.
        Assert.Equal(2.4f, dye.transform.position.x, 3);
    }

    [Fact]
    public void EyeballWaitsThenChasesAndStaysPutForAWhileAfterAHit()
    {
        Play.Dungeon(1);
        Eyeball eyeball = Play.Spawn<Eyeball>(4, 0);
        Vector2 from = At(eyeball);
        // It holds still for 1.4 s, then chases; its first hit takes 30, and it then stays put for
        // 1.5 s.
        Play.Wait(1.4f);
        Assert.Equal(from, At(eyeball));
        UntilHurt(100);
        Assert.Equal(70, Player.health);
        StaysPutAfterTheHit(eyeball, 1.5f);
    }

    [Fact]
    public void MiniSlimeCannotDieAtFirstAndMovesInSpurts()
    {
        Play.Dungeon(1);
        MiniSlime mini = Play.Spawn<MiniSlime>(6, 0);
        // The test expects 85 hit points at spawn and 10 two seconds later with nothing attacking
        // it.
        Assert.Equal(85, mini.hp);
        Vector2 from = At(mini);
        // In the first second it moves, in the second it stays where it stopped.
        Play.Wait(1);
        Vector2 paused = At(mini);
        Assert.NotEqual(from, paused);
        Play.Wait(1);
        Assert.Equal(paused, At(mini));
        Assert.Equal(10, mini.hp);
    }

    [Fact]
    public void SlimeWigglesTowardThePlayerAndSplitsIntoMiniSlimes()
    {
        Play.Dungeon(1);
        Slime slime = Play.Spawn<Slime>(6, 0);
        Vector2 from = At(slime);
        // No move in the first .9 s; by 1.4 s it has gone left, to a smaller x.
        Play.Wait(.9f);
        Assert.Equal(from, At(slime));
        Play.Wait(.5f);
        Assert.True(slime.transform.position.x < from.x);
        slime.hp = 0;
        Play.Hold(2);
        // Its death leaves one or two MiniSlimes after two frames.
        Assert.InRange(Play.All<MiniSlime>().Length, 1, 2);
    }

    [Fact]
    public void SkullMovesStraightUntilItTouchesSomething()
    {
        Play.Dungeon(1);
        SkullC skull = Play.Spawn<SkullC>(6, 3);
        // Returns one frame's displacement; two equal steps in a row mean a straight line.
        Vector2 Step()
        {
            Vector2 before = At(skull);
            Play.Hold(1);
            return At(skull) - before;
        }
        Vector2 first = Step();
        Assert.Equal(first, Step());
        // A halted bat copied onto the skull's own spot is something to touch that will not move
        // off, so the next step must differ.
        Play.Spawn<BatSmall>(skull.transform.position.x, skull.transform.position.y).halted = true;
        Assert.NotEqual(first, Step());
    }

    [Fact]
    public void WeaselChasesAndStopsTwoSecondsToAttackWhenItTouchesThePlayer()
    {
        Play.Dungeon(1);
        Weasel weasel = Play.Spawn<Weasel>(3, 0);
        // One hit takes 15 and plays the Weasel's Scream clip on the player-damage source; then it
        // stays put for two seconds.
        UntilHurt(100);
        Assert.Equal(85, Player.health);
        Assert.Same(weasel.Scream, SoundManager.instance.playerDamage.clip);
        StaysPutAfterTheHit(weasel, 2);
    }

    [Fact]
    public void WitchKeepsItsDistanceAndSummonsTwoEnemiesAfterThreeAndAHalfSeconds()
    {
        Player player = Play.Dungeon(1);
        Witch witch = Play.Spawn<Witch>(8, 0);
        // At 3.4 s the witch is the only enemy and stands 3 to 6 units from the player; by 3.6 s
        // two summoned enemies make three.
        Play.Wait(3.4f);
        Assert.Single(Play.All<EnemyParent>());
        Assert.InRange(Vector2.Distance(At(witch), At(player)), 3, 6);
        Play.Wait(.2f);
        Assert.Equal(3, Play.All<EnemyParent>().Length);
    }

    [Fact]
    public void ZombieWalksAtThePlayerPausingAtRandomAndHitsHard()
    {
        // Seed 5 here, still on floor 1.
        Play.Dungeon(5);
        Zombie zombie = Play.Spawn<Zombie>(4, 0);
        bool paused = false;
        // paused records whether the zombie was stopped on any frame before its first hit, which
        // must take 35.
        for (int frame = 0; frame < 400 && Player.health == 100; frame++)
        {
            paused |= zombie.stopped;
            Play.Hold(1);
        }
        Assert.True(paused);
        Assert.Equal(65, Player.health);
    }
}
