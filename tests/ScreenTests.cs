/*
 * Checks the three screens outside the dungeon: Space on the title starts the music and loads the
 * dungeon with its health and floor labels, and Space on Game Over or Congrats goes back to the
 * title.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void SpaceOnTheTitlePlaysTheMusicAndLoadsTheDungeon()
    {
        Play.NewRun();
        Play.Load("Start");
        SoundManager sound = SoundManager.instance;
        Play.Hold(1, KeyCode.Space);
        Play.Hold(1);
        Assert.True(sound.musicSource.isPlaying);
        Assert.NotNull(GameObject.Find("Player"));
        Assert.Equal("Health: 100/ 100", GameObject.Find("Health").GetComponent<Text>().text);
        Assert.Equal("Floor: 1", GameObject.Find("Floor").GetComponent<Text>().text);

        // Reloading the title must leave just one SoundManager, the same one as before.
        Play.Load("Start");
        Play.Hold(1);
        Assert.Same(sound, Assert.Single(Play.All<SoundManager>()));
    }

    [Fact]
    public void SpaceOnGameOverOrCongratsGoesBackToTheTitle()
    {
        foreach (string scene in new[] { "Game Over", "Congrats" })
        {
            Play.Load(scene);
            Play.Hold(1, KeyCode.Space);
            Assert.NotNull(GameObject.Find("StartEmpty"));
        }
    }
}
