/*
 * Checks the player's own actions: walking and facing with WASD, firing bolts with the arrow keys
 * and reloading with R, taking the key, potions and chest power-ups, and dying with and without
 * resurrection. Each test begins with Play.Dungeon so health, levelCount and the static power-up
 * flags start from a run's reset, then sets flags or health directly before stepping frames.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// The x of the rotated right vector: 1 when facing right, -1 when turned around.
    /// </summary>
    static float Facing(Player player)
    {
        return (player.transform.rotation * new Vector3(1, 0)).x;
    }

    [Fact]
    public void WasdWalksAtThePlayersSpeedTurnsItLeftAndStillnessPausesTheFootsteps()
    {
        Player player = Play.Dungeon(1);
        Play.Hold(25, KeyCode.W);
        // 25 frames of W give 2.5 units, .1 a frame.
        Assert.Equal(2.5f, player.transform.position.y, 3);
        Assert.True(SoundManager.instance.footSteps.isPlaying);
        Play.Hold(25, KeyCode.A);
        Assert.Equal(-2.5f, player.transform.position.x, 3);
        Assert.Equal(-1, Facing(player), 3);
        // One frame with no key held stops the footsteps.
        Play.Hold(1);
        Assert.False(SoundManager.instance.footSteps.isPlaying);
        Play.Hold(10, KeyCode.D);
        // From -2.5, ten frames of D give -1.5 and turn the player back to face right.
        Assert.Equal(-1.5f, player.transform.position.x, 3);
        Assert.Equal(1, Facing(player), 3);

        // The speed power-up lasts onto the next floor.
        Player.speedUp = true;
        // Loading the scene directly skips the run reset, so speedUp stays set; 25 frames now give
        // 3.25, 1.3 times as far.
        Play.Load("Dungeon");
        Play.Wait(.3f);
        Play.Hold(25, KeyCode.W);
        Assert.Equal(3.25f, Play.Player.transform.position.y, 3);
    }

    [Fact]
    public void AnArrowFiresOneBoltThatWayAndTheNextShotNeedsAReload()
    {
        Player player = Play.Dungeon(1);
        Play.Hold(20, KeyCode.D);
        Play.Hold(1, KeyCode.UpArrow);
        Bolt up = Assert.Single(Play.All<Bolt>());
        Vector2 from = up.transform.position;
        // Firing locks the player, so these ten frames of D leave it at x 2 while the bolt climbs
        // 2 units, .2 a frame.
        Play.Hold(10, KeyCode.D);
        Assert.Equal(from + new Vector2(0, 2), (Vector2)up.transform.position);
        Assert.Equal(2, player.transform.position.x, 3);

        // Half a second later another arrow fires nothing until R is pressed and 1.3 s of reload
        // pass.
        Play.Wait(.5f);
        Play.Hold(1, KeyCode.LeftArrow);
        Assert.Empty(Play.All<Bolt>());
        Play.Hold(1, KeyCode.R);
        Play.Wait(1.3f);
        Play.Hold(1, KeyCode.LeftArrow);
        Bolt left = Assert.Single(Play.All<Bolt>());
        from = left.transform.position;
        Play.Hold(1);
        // The left bolt moves .2 in one frame and the player turns to face left.
        Assert.Equal(from + new Vector2(-.2f, 0), (Vector2)left.transform.position);
        Assert.Equal(-1, Facing(player), 3);
    }

    [Fact]
    public void TheKeyIsTakenAndHealsWithItsPowerUpAndAPotionHealsTwenty()
    {
        Player player = Play.Dungeon(1);
        // Walking down and waiting four seconds lets the floor and its key appear first.
        Play.Hold(15, KeyCode.S);
        Play.Wait(4);
        Player.health = 50;
        Player.keysHealthUp = true;
        GameObject key = GameObject.FindGameObjectWithTag("Key");
        player.transform.position = key.transform.position;
        Play.Hold(1);
        Assert.True(player.hasKey);
        Assert.True(key == null);
        // With keysHealthUp the key heals 15, so 50 becomes 65.
        Assert.Equal(65, Player.health);

        // A potion copied from the Zombie prefab's Potion field onto the player heals 20, so 65
        // becomes 85.
        Object.Instantiate(Play.Prefab(typeof(Zombie)).Potion, player.transform.position, Quaternion.identity);
        Play.Hold(1);
        Assert.Equal(85, Player.health);
    }

    [Fact]
    public void PotionsHealUpToTheMaximumOfOneHundredOrWithTheHealthPowerUpOneHundredAndThirty()
    {
        Player player = Play.Dungeon(1);
        // Sets health, drops a potion on the player and runs one frame.
        void Drink(int health)
        {
            Player.health = health;
            Object.Instantiate(Play.Prefab(typeof(Zombie)).Potion, player.transform.position, Quaternion.identity);
            Play.Hold(1);
        }
        // 90 plus 20 is held to 100; potionsStronger makes a potion 30, so 50 becomes 80; with
        // maxHealth 130 the cap rises, so 120 ends at 130.
        Drink(90);
        Assert.Equal(100, Player.health);
        Player.potionsStronger = true;
        Drink(50);
        Assert.Equal(80, Player.health);
        Player.healthUp = true;
        Player.maxHealth = 130;
        Drink(120);
        Assert.Equal(130, Player.health);
    }

    [Fact]
    public void AChestGivesAPowerUpNotYetOwnedShowsItForTwoSecondsAndVanishes()
    {
        Player player = Play.Dungeon(1);
        Play.Wait(1);
        // Every public static bool of Player is set true except damageUp, leaving that as the only
        // power-up a chest can give.
        foreach (FieldInfo powerUp in typeof(Player).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(bool)))
        {
            powerUp.SetValue(null, powerUp.Name != nameof(Player.damageUp));
        }
        int damage = player.bolt.damage;
        Chest[] chests = Play.All<Chest>();
        player.transform.position = chests[0].transform.position;
        Play.Hold(1);
        Assert.True(Player.damageUp);
        // damageUp adds 5 to the bolt's damage and shows its text.
        Assert.Equal(damage + 5, player.bolt.damage);
        Assert.True(player.powerUpText.enabled);
        Assert.Equal("Shots now deal more damage", player.powerUpText.text);
        // The chest is gone after one second; the text hides after two.
        Play.Wait(1);
        Assert.True(chests[0] == null);
        Play.Wait(1);
        Assert.False(player.powerUpText.enabled);

        // With all thirteen owned, a chest gives nothing.
        player.transform.position = chests[1].transform.position;
        // One frame runs on another thread and must finish within five seconds, so a hang fails
        // the assert instead of stalling the test run.
        Assert.True(System.Threading.Tasks.Task.Run(() => Play.Hold(1)).Wait(5000));
        Assert.False(player.powerUpText.enabled);
        // The run's own reset takes the damage back off the bolt prefab for the tests after.
        Play.NewRun();
    }

    [Fact]
    public void AtNoHealthResurrectionSavesOnceThenDeathLeadsToGameOverAndResetsTheRun()
    {
        // Seed 1 on floor 2.
        Player player = Play.Dungeon(1, 2);
        Player.resurrection = true;
        // The damage power-up owned as a chest leaves it: the flag set and 5 more damage on the bolt prefab.
        Player.damageUp = true;
        int damage = player.bolt.damage;
        player.bolt.damage += 5;
        Player.health = 0;
        Play.Hold(1);
        // Resurrection brings the first death back at 50 health.
        Assert.Equal(50, Player.health);

        // The second death hides the renderer and leaves a DeathSprite copy; a second later Game
        // Over is up, the music stopped, and the run's stats, power-ups and bolt damage are reset.
        Player.health = 0;
        Play.Hold(1);
        Assert.False(player.GetComponent<Renderer>().enabled);
        Assert.NotNull(GameObject.Find("DeathSprite(Clone)"));
        Play.Wait(1);
        Assert.NotNull(GameObject.Find("GameOver"));
        Assert.False(SoundManager.instance.musicSource.isPlaying);
        Assert.Equal(100, Player.health);
        Assert.Equal(1, Player.levelCount);
        Assert.False(Player.resurrection);
        Assert.False(Player.hasResurrected);
        Assert.False(Player.damageUp);
        Assert.Equal(damage, player.bolt.damage);
    }
}
