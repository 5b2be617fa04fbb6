/*
 * Register builds every prefab before it registers any scene builder, and the builders run only
 * later, on a load, so all the static fields below are filled by the time a scene reads them.
 * Inside BuildPrefabs the order matters: the potion comes before the enemies, since Enemy reads
 * it, and the three enemy lists come before the rooms, since each Room copies them into its
 * EnemySpawner. Rooms are grouped by the door they must have, which is also the door they are
 * entered by. The other rooms are reached from the entry room, which the Dungeon builder places at
 * the origin beside the room templates. Every object is put together from Make, Box, Shown and
 * Asset.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does what Unity's scene and prefab files would: builds the four scenes by name, and the prefabs once,
/// inactive and kept across scene loads. Placeholders have no art: a Renderer is enough.
/// </summary>
public static class Scenes
{
    // Door sides, and the way each leads; rooms are 25 x 14 units, laid on that grid.
    const string sides = "TRBL";
    /// <summary>
    /// Indexed like sides, so toward[sides.IndexOf(d)] is the way out through door d; for example
    /// 'R' is index 1 and gives Vector2.right.
    /// </summary>
    static readonly Vector2[] toward = { Vector2.up, Vector2.right, Vector2.down, Vector2.left };

    /// <summary>
    /// These prefabs are built once by BuildPrefabs and read by the scene builders and Room; all
    /// are null until Register runs.
    /// </summary>
    static Bolt bolt;
    static GameObject deathSprite;
    static GameObject particleOnHit;
    static GameObject potion;
    static GameObject[] enemiesStart;
    static GameObject[] enemiesMiddle;
    static GameObject[] enemiesEnd;
    static GameObject roomTemplates;
    static GameObject entryRoom;

    /// <summary>
    /// Called once by the host before the first LoadScene; a builder runs only when Engine.Step
    /// handles a pending load.
    /// </summary>
    public static void Register()
    {
        BuildPrefabs();
        SceneManager.Register("Start", Title);
        SceneManager.Register("Dungeon", Dungeon);
        SceneManager.Register("Game Over", () => Make("GameOver").AddComponent<GameOver>());
        SceneManager.Register("Congrats", () => Make("VictoryEmpty").AddComponent<VictoryEmpty>());
    }

    static void Title()
    {
        GameObject speaker = Make("SoundManager");
        SoundManager sound = speaker.AddComponent<SoundManager>();
        sound.efxSource = speaker.AddComponent<AudioSource>();
        sound.musicSource = speaker.AddComponent<AudioSource>();
        sound.musicSource.clip = Clip("music");
        sound.footSteps = speaker.AddComponent<AudioSource>();
        sound.footSteps.clip = Clip("footsteps");
        // The damage source is the only one of the four left without a clip.
        sound.playerDamage = speaker.AddComponent<AudioSource>();
        Make("StartEmpty").AddComponent<StartEmpty>();
    }

    static void Dungeon()
    {
        Camera view = Make("Main Camera", "MainCamera").AddComponent<Camera>();
        // A size of 7 and an aspect of 25/14 give a view 14 units high and 7 × 25/14 × 2 = 25
        // wide, exactly one room.
        view.orthographicSize = 7;
        view.aspect = 25f / 14;
        Make("Health").AddComponent<Text>();
        Make("Floor").AddComponent<Text>();
        // A 1 x 1 solid box: the player gets trigger messages from the doors, spawn points and
        // pickups it overlaps.
        GameObject body = Shown(Make("Player", "Player"), 1, 1, false);
        Player player = body.AddComponent<Player>();
        player.playerSpeed = 5;
        player.bolt = bolt;
        // These shot origins are children 0.8 to the right and 0.6 above the body, so they move
        // with the player.
        player.boltSpawn = Make("BoltSpawn", "Untagged", body, .8f, 0);
        player.verticalSpawn = Make("VerticalSpawn", "Untagged", body, 0, .6f);
        player.deathSprite = deathSprite;
        player.particleOnHit = particleOnHit;
        player.animator = body.AddComponent<Animator>();
        player.powerUpText = Make("PowerUp").AddComponent<Text>();
        player.scream = Clip("scream");
        player.shot = Clip("shot");
        player.electricity = Clip("electricity");
        player.potion = Clip("potion");
        player.chest = Clip("chest");
        player.door = Clip("door");
        player.key = Clip("key");
        Object.Instantiate(roomTemplates, Vector2.zero, Quaternion.identity);
        // The entry room has all four doors, so its spawn points sit at the centres of the four
        // rooms around the origin.
        Object.Instantiate(entryRoom, Vector2.zero, Quaternion.identity);
    }

    static void BuildPrefabs()
    {
        bolt = Asset("Bolt", "Bolt", .5f, true).AddComponent<Bolt>();
        bolt.boltSpeed = 10;
        bolt.impact = Clip("impact");
        deathSprite = Asset(Make("DeathSprite"));
        deathSprite.AddComponent<Renderer>();
        particleOnHit = Asset(Make("HitParticles"));
        particleOnHit.AddComponent<Renderer>();
        potion = Asset("Potion", "Potion", .5f, true);
        potion.AddComponent<Potion>();

        // Enemies come after the potion because Enemy copies it, and before the rooms because Room
        // reads the lists built from them.
        BatSmall bat = Enemy<BatSmall>("BatSmall");
        bat.clip = Clip("bat");
        Cloud cloud = Enemy<Cloud>("Cloud");
        cloud.projectile = Asset("Projectile", "Projectile", .5f, true).AddComponent<Projectile>();
        cloud.clip = Clip("cloud");
        Dye dye = Enemy<Dye>("Dye");
        dye.projectile = Asset("Projectile2", "Projectile", .5f, true).AddComponent<Projectile2>();
        dye.stoppingDistance = 6;
        dye.nearDistance = 3;
        dye.clip = Clip("dye");
        Eyeball eyeball = Enemy<Eyeball>("Eyeball");
        eyeball.clip = Clip("eyeball");
        MiniSlime miniSlime = Enemy<MiniSlime>("MiniSlime");
        miniSlime.clip = Clip("slime");
        Slime slime = Enemy<Slime>("Slime");
        slime.miniSlime = miniSlime.gameObject;
        slime.clip = Clip("slime");
        SkullC skull = Enemy<SkullC>("SkullC");
        skull.hp = 10;
        skull.speed = 3;
        skull.damage = 10;
        skull.clip = Clip("skull");
        Weasel weasel = Enemy<Weasel>("Weasel");
        weasel.hp = 20;
        weasel.speed = 2.5f;
        weasel.damage = 15;
        weasel.clip = Clip("weasel");
        Witch witch = Enemy<Witch>("Witch");
        // The witch lists its own prefab among what it spawns, along with the skull and the bat.
        witch.spawnables = new EnemyParent[] { skull, bat, witch };
        witch.stoppingDistance = 6;
        witch.nearDistance = 3;
        witch.clip = Clip("witch");
        Zombie zombie = Enemy<Zombie>("Zombie");
        zombie.clip = Clip("zombie");
        enemiesStart = new[] { bat.gameObject, skull.gameObject, slime.gameObject, eyeball.gameObject };
        // Cloud and zombie are in both the middle and the end list.
        enemiesMiddle = new[] { cloud.gameObject, weasel.gameObject, zombie.gameObject, miniSlime.gameObject };
        enemiesEnd = new[] { dye.gameObject, witch.gameObject, cloud.gameObject, zombie.gameObject };

        // The rooms each list needs: topRooms have a bottom door, rightRooms a left one, and so on.
        RoomTemplates templates = Asset(Make("Rooms", "Rooms")).AddComponent<RoomTemplates>();
        // Rooms('B') gives "Room BT", "Room BR" and "Room BL": the bottom door plus one more.
        templates.topRooms = Rooms('B');
        templates.rightRooms = Rooms('L');
        templates.bottomRooms = Rooms('T');
        templates.leftRooms = Rooms('R');
        // A dead end with its single door; Room gives it a chest because doors.Length is 1.
        templates.endTopRooms = new[] { Asset(Room("B", 'B')) };
        templates.endRightRooms = new[] { Asset(Room("L", 'L')) };
        templates.endBottomRooms = new[] { Asset(Room("T", 'T')) };
        templates.endLeftRooms = new[] { Asset(Room("R", 'R')) };
        // A trigger as large as a whole room, with no doors, spawn points or spawner.
        templates.closedRoom = Asset(Shown(Make("ClosedRoom", "Empty"), 25, 14, true));
        templates.Key = Asset("Key", "Key", 1, true);
        templates.ExitDoor = Asset("Exit", "Exit", 1, true);
        templates.ExitDoor.AddComponent<ExitScript>();
        templates.rooms = new List<GameObject>();
        roomTemplates = templates.gameObject;
        // No entered side, so there is a spawn point for all four doors and a DestroyerRooms
        // instead of an EnemySpawner.
        entryRoom = Asset(Room(sides, ' '));
    }

    static GameObject[] Rooms(char door)
    {
        // The needed door is both the first letter and the entered side, so no spawn point is
        // placed back through it; for example 'L' gives "Room LT", "Room LR" and "Room LB".
        return sides.Where(other => other != door).Select(other => Asset(Room(door + "" + other, door))).ToArray();
    }

    /// <summary>
    /// A room with a door trigger inside each edge it has doors on, placed so that a door's push lands the
    /// player inside the next room and clear of its doors, and a spawn point at the neighbouring room's
    /// centre for each door but the one it is entered by. The entry room holds the DestroyerRooms; every
    /// other room an EnemySpawner over its inside, and a dead end a chest.
    /// </summary>
    static GameObject Room(string doors, char entered)
    {
        GameObject room = Make("Room " + doors);
        room.AddComponent<Renderer>();
        room.AddComponent<AddRoom>();
        foreach (char door in doors)
        {
            int side = sides.IndexOf(door);
            Vector2 way = toward[side];
            // Doors sit 12 across or 6 up from the centre, just inside the 25 x 14 room; side
            // doors are 1 x 5 and top and bottom doors 5 x 1. For example 'T' has way (0, 1) and
            // gives a 5 x 1 trigger at (0, 6).
            Box(Make("Door" + door, "Door" + door, room, way.x * 12, way.y * 6), way.x == 0 ? 5 : 1, way.x == 0 ? 1 : 5, true);
            if (door != entered)
            {
                // One whole room away, at the neighbour's centre; for example 'R' gives (25, 0).
                GameObject point = Make("RoomSpawnPoint", "RoomSpawnPoint", room, way.x * 25, way.y * 14);
                Box(point, 1, 1, true);
                // The side's index plus one: 1 to 4 for T, R, B and L.
                point.AddComponent<RoomSpawner>().openingDirection = side + 1;
            }
        }
        if (entered == ' ')
        {
            GameObject destroyer = Make("DestroyerRooms", "Untagged", room);
            Box(destroyer, 1, 1, true);
            destroyer.AddComponent<DestroyerRooms>();
            return room;
        }
        GameObject inside = Make("EnemySpawner", "EnemySpawner", room);
        // 23 x 11 stops exactly at the inner edges of the door triggers. For the right door, |12 −
        // 0| × 2 = 24 is not below 23 + 1, so Engine's strict overlap test finds no contact.
        Box(inside, 23, 11, true);
        EnemySpawner spawner = inside.AddComponent<EnemySpawner>();
        // Four spawn points at (±6, ±3) from the room's centre.
        spawner.spawnpoints = new[] { Make("SpawnPoint", "Untagged", inside, -6, 3), Make("SpawnPoint", "Untagged", inside, 6, 3), Make("SpawnPoint", "Untagged", inside, -6, -3), Make("SpawnPoint", "Untagged", inside, 6, -3) };
        spawner.blocker = Make("Blocker", "Untagged", inside);
        spawner.enemiesStart = enemiesStart;
        spawner.enemiesMiddle = enemiesMiddle;
        spawner.enemiesEnd = enemiesEnd;
        if (doors.Length == 1)
        {
            // Placed 3 units above the centre of a one-door room.
            GameObject chest = Shown(Make("Chest", "Chest", room, 0, 3), 1, 1, true);
            chest.AddComponent<Chest>().animator = chest.AddComponent<Animator>();
        }
        return room;
    }

    static T Enemy<T>(string name) where T : EnemyParent, new()
    {
        // A 1 x 1 solid box tagged Enemy, inactive like every asset.
        GameObject body = Asset(name, "Enemy", 1, false);
        T enemy = body.AddComponent<T>();
        enemy.animator = body.AddComponent<Animator>();
        enemy.Potion = potion;
        enemy.Scream = Clip("scream");
        return enemy;
    }

    static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject made = new GameObject(name);
        made.tag = tag;
        // The parent is set before the position, so x and y are local to the parent when one is
        // given and world coordinates when it is not.
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y);
        return made;
    }

    static void Box(GameObject owner, float width, float height, bool trigger)
    {
        BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    static GameObject Asset(GameObject made)
    {
        // Inactive, so Engine.Live skips the prefab and no message runs on it. DontDestroyOnLoad
        // keeps it through scene changes, and copies made from it still start active.
        made.SetActive(false);
        Object.DontDestroyOnLoad(made);
        return made;
    }

    // A prefab with a placeholder look and a square box.
    static GameObject Asset(string name, string tag, float size, bool trigger)
    {
        return Asset(Shown(Make(name, tag), size, size, trigger));
    }

    // A placeholder look and a box.
    static GameObject Shown(GameObject made, float width, float height, bool trigger)
    {
        made.AddComponent<Renderer>();
        Box(made, width, height, trigger);
        return made;
    }

    static AudioClip Clip(string name)
    {
        // A clip with no audio data; its name is what AudioSource.Play prints.
        return new AudioClip { name = name };
    }
}
