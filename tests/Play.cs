using System.Linq;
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

    // A new run, as after a game over: the game's own reset of every static, by the live player
    // where there is one, as it also takes the damage power-up back off the bolt prefab.
    public static void NewRun()
    {
        typeof(Player).GetMethod("ResetStats", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(All<Player>().FirstOrDefault() ?? new Player(), null);
    }

    // A new run's dungeon on this floor, once the entry room's neighbours are placed.
    public static Player Dungeon(int seed, int floor = 1)
    {
        NewRun();
        Player.levelCount = floor;
        Load("Dungeon", seed);
        Wait(.3f);
        return Player;
    }

    // An enemy prefab from the rooms' tiers, where every kind is.
    public static EnemyParent Prefab(System.Type kind)
    {
        EnemySpawner spawner = All<EnemySpawner>()[0];
        return spawner.enemiesStart.Concat(spawner.enemiesMiddle).Concat(spawner.enemiesEnd).Select(e => e.GetComponent<EnemyParent>()).First(e => e.GetType() == kind);
    }

    // An enemy copied as EnemySpawner does, then started.
    public static EnemyParent Spawn(System.Type kind, float x, float y)
    {
        EnemyParent enemy = Object.Instantiate(Prefab(kind), new Vector2(x, y), Quaternion.identity);
        Hold(1);
        return enemy;
    }

    public static T Spawn<T>(float x, float y) where T : EnemyParent
    {
        return (T)Spawn(typeof(T), x, y);
    }

    // The room whose centre is here.
    public static EnemySpawner Room(float x, float y)
    {
        return All<EnemySpawner>().First(s => (Vector2)s.transform.position == new Vector2(x, y));
    }

    public static void KillAll()
    {
        while (All<EnemyParent>().Length > 0)
        {
            foreach (EnemyParent enemy in All<EnemyParent>())
            {
                enemy.hp = 0;
            }
            Hold(1);
        }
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
