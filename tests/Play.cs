using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Tests share the engine's static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the host does: the host's scenes loaded by name, keys held frame by frame.
/// </summary>
static class Play
{
    static Play()
    {
        Scenes.Register();
        Load("Start");
    }

    public static void Load(string scene, int seed = 1)
    {
        Random.InitState(seed);
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    // A new run, as after a game over: the game's own reset of every static.
    public static void NewRun()
    {
        typeof(Player).GetMethod("ResetStats", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Player(), null);
    }

    // A new run's dungeon on this floor, one frame in.
    public static Player Dungeon(int seed, int floor = 1)
    {
        NewRun();
        Player.levelCount = floor;
        Load("Dungeon", seed);
        Hold(1);
        return Player;
    }

    public static void Hold(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(keys);
        }
    }

    public static void Wait(float seconds)
    {
        Hold((int)System.Math.Round(seconds / Time.deltaTime));
    }

    public static Player Player => GameObject.Find("Player").GetComponent<Player>();

    public static T[] All<T>() where T : Object
    {
        return Object.FindObjectsOfType<T>();
    }
}
