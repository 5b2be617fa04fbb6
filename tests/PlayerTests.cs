using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    static float Facing(Player player)
    {
        return (player.transform.rotation * new Vector3(1, 0)).x;
    }

    [Fact]
    public void WasdWalksAtThePlayersSpeedTurnsItLeftAndStillnessPausesTheFootsteps()
    {
        Player player = Play.Dungeon(1);
        Play.Hold(25, KeyCode.W);
        Assert.Equal(2.5f, player.transform.position.y, 3);
        Assert.True(SoundManager.instance.footSteps.isPlaying);
        Play.Hold(25, KeyCode.A);
        Assert.Equal(-2.5f, player.transform.position.x, 3);
        Assert.Equal(-1, Facing(player), 3);
        Play.Hold(1);
        Assert.False(SoundManager.instance.footSteps.isPlaying);
        Play.Hold(10, KeyCode.D);
        Assert.Equal(-1.5f, player.transform.position.x, 3);
        Assert.Equal(1, Facing(player), 3);
    }

    [Fact]
    public void AnArrowFiresOneBoltThatWayAndTheNextShotNeedsAReload()
    {
        Player player = Play.Dungeon(1);
        Play.Hold(20, KeyCode.D);
        Play.Hold(1, KeyCode.UpArrow);
        Bolt up = Assert.Single(Play.All<Bolt>());
        Vector2 from = up.transform.position;
        Play.Hold(10, KeyCode.D);
        Assert.Equal(from + new Vector2(0, 2), (Vector2)up.transform.position);
        Assert.Equal(2, player.transform.position.x, 3);

        Play.Wait(.5f);
        Play.Hold(1, KeyCode.LeftArrow);
        Assert.Empty(Play.All<Bolt>());
        Play.Hold(1, KeyCode.R);
        Play.Wait(1.3f);
        Play.Hold(1, KeyCode.LeftArrow);
        Bolt left = Assert.Single(Play.All<Bolt>());
        from = left.transform.position;
        Play.Hold(1);
        Assert.Equal(from + new Vector2(-.2f, 0), (Vector2)left.transform.position);
        Assert.Equal(-1, Facing(player), 3);
    }

    [Fact]
    public void TheKeyIsTakenAndHealsWithItsPowerUpAndAPotionHealsTwenty()
    {
        Player player = Play.Dungeon(1);
        Play.Hold(15, KeyCode.S);
        Play.Wait(4);
        Player.health = 50;
        Player.keysHealthUp = true;
        GameObject key = GameObject.FindGameObjectWithTag("Key");
        player.transform.position = key.transform.position;
        Play.Hold(1);
        Assert.True(player.hasKey);
        Assert.True(key == null);
        Assert.Equal(65, Player.health);

        Object.Instantiate(Play.Prefab(typeof(Zombie)).Potion, player.transform.position, Quaternion.identity);
        Play.Hold(1);
        Assert.Equal(85, Player.health);
    }

    [Fact]
    public void PotionsHealUpToTheMaximumOfOneHundredOrWithTheHealthPowerUpOneHundredAndThirty()
    {
        Player player = Play.Dungeon(1);
        void Drink(int health)
        {
            Player.health = health;
            Object.Instantiate(Play.Prefab(typeof(Zombie)).Potion, player.transform.position, Quaternion.identity);
            Play.Hold(1);
        }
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
        foreach (FieldInfo powerUp in typeof(Player).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(bool)))
        {
            powerUp.SetValue(null, powerUp.Name != nameof(Player.slowerEnemies));
        }
        Chest chest = Play.All<Chest>()[0];
        player.transform.position = chest.transform.position;
        Play.Hold(1);
        Assert.True(Player.slowerEnemies);
        Assert.True(player.powerUpText.enabled);
        Assert.Equal("Enemies will now move a little slower", player.powerUpText.text);
        Play.Wait(1);
        Assert.True(chest == null);
        Play.Wait(1);
        Assert.False(player.powerUpText.enabled);
    }

    [Fact]
    public void AtNoHealthResurrectionSavesOnceThenDeathLeadsToGameOverAndResetsTheRun()
    {
        Player player = Play.Dungeon(1, 2);
        Player.resurrection = true;
        Player.damageUp = true;
        Player.health = 0;
        Play.Hold(1);
        Assert.Equal(50, Player.health);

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
    }
}
