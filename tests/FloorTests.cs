/*
 * Checks floor generation and the ways off a floor: how many rooms each floor gets, that every
 * door opens onto a room or a closed cell, where the key and exit lie, how doors move the player
 * and camera, and what the exit lets through. The tests walk a few frames and wait several seconds
 * before reading RoomTemplates. Play.Player is looked up afresh each time, so getting the same
 * instance back shows no new scene was loaded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FloorTests
{
    [Fact]
    public void EachFloorIsBuiltToItsLimitWithEveryDoorLeadingSomewhereAndTheKeyBeforeTheExit()
    {
        // Minimum room count for floors 1 to 5; the built count may exceed it by up to 3.
        int[] limits = { 6, 8, 10, 11, 12 };
        int closedRooms = 0;
        RoomTemplates templates = null;
        for (int floor = 1; floor <= 5; floor++)
        {
            Play.Dungeon(4, floor);
            Play.Hold(15, KeyCode.S);
            Play.Wait(4);
            templates = Play.All<RoomTemplates>()[0];
            Assert.InRange(templates.numberOfRooms, limits[floor - 1], limits[floor - 1] + 3);
            // Cells closed off by colliders tagged Empty count as neighbours, as real rooms do.
            Vector2[] closed = Play.All<BoxCollider2D>().Where(b => b.CompareTag("Empty")).Select(b => (Vector2)b.transform.position).ToArray();
            Vector2[] cells = Play.All<AddRoom>().Select(r => (Vector2)r.transform.position).Concat(closed).ToArray();
            foreach (BoxCollider2D door in Play.All<BoxCollider2D>().Where(b => b.tag.StartsWith("Door")))
            {
                Vector2 way = door.transform.localPosition;
                // Rooms sit 25 apart across and 14 apart up and down; the sign of a door's local
                // offset picks the neighbour, so a door at local (-x, 0) in the room at (25, 0)
                // must face a cell at (0, 0).
                Assert.Contains((Vector2)door.transform.parent.position + new Vector2(System.Math.Sign(way.x) * 25, System.Math.Sign(way.y) * 14), cells);
            }
            Vector2 exit = Play.All<ExitScript>().Single().transform.position;
            Vector2 key = GameObject.FindGameObjectWithTag("Key").transform.position;
            // The exit is in the last room placed, and the key's room must lie at least two places
            // before it in the list.
            Assert.Equal(exit, (Vector2)templates.rooms.Last().transform.position);
            Assert.InRange(templates.rooms.FindIndex(r => (Vector2)r.transform.position == key), 0, templates.rooms.Count - 3);
            closedRooms += closed.Length;
        }
        // Over the five floors at least one closed cell must have been made.
        Assert.True(closedRooms > 0);

        // A closed room copied onto the origin, where the entry room stands, must be gone within
        // one frame.
        GameObject onEntry = Object.Instantiate(templates.closedRoom, Vector2.zero, Quaternion.identity);
        Play.Hold(1);
        Assert.True(onEntry == null);
    }

    [Fact]
    public void DoorsPushThePlayerIntoTheNextRoomAndMoveTheCameraOneRoom()
    {
        Player player = Play.Dungeon(1);
        // North to (0, 14), back south, east to (25, 0), back west; the camera must land on each
        // room's centre and the player within 11 across and 5 up or down of it.
        foreach (var (key, room) in new[] { (KeyCode.W, new Vector2(0, 14)), (KeyCode.S, Vector2.zero), (KeyCode.D, new Vector2(25, 0)), (KeyCode.A, Vector2.zero) })
        {
            Transform view = Camera.main.transform;
            for (int frame = 0; frame < 200 && (Vector2)view.position != room; frame++)
            {
                Play.Hold(1, key);
            }
            Assert.Equal(room, (Vector2)view.position);
            Assert.InRange(player.transform.position.x, room.x - 11, room.x + 11);
            Assert.InRange(player.transform.position.y, room.y - 5, room.y + 5);
        }
    }

    [Fact]
    public void TheExitClosesForItsRoomsFightReopensWhenClearedAndLeadsOnThenToCongrats()
    {
        // Seed 3 starting on floor 4: the first exit leads to floor 5, the second to the victory
        // screen, after which levelCount is back to 1.
        Play.Dungeon(3, 4);
        LeaveByTheExit();
        Assert.Equal("Floor: 5", GameObject.Find("Floor").GetComponent<Text>().text);
        LeaveByTheExit();
        Assert.NotNull(GameObject.Find("VictoryEmpty"));
        Assert.Equal(1, Player.levelCount);

        // Gives the key and sets the player on the exit; the exit's collider must be off while
        // that room's fight lasts and on again once KillAll clears it.
        static void LeaveByTheExit()
        {
            Play.Wait(4.2f);
            Player player = Play.Player;
            ExitScript exit = Play.All<ExitScript>().Single();
            player.hasKey = true;
            player.transform.position = exit.transform.position;
            Play.Hold(2);
            Assert.False(exit.GetComponent<Collider2D>().enabled);
            Play.KillAll();
            Play.Hold(1);
            Assert.True(exit.GetComponent<Collider2D>().enabled);
            Play.Hold(2);
        }
    }

    [Fact]
    public void TheExitRefusesAPlayerWithoutTheKeyOrWithARoomNotCleared()
    {
        Player player = Play.Dungeon(3);
        Play.Wait(4);
        Vector2 exit = Play.All<ExitScript>().Single().transform.position;
        // Without the key the exit loads nothing even once the fight is cleared, so Play.Player is
        // still the same object.
        player.transform.position = exit;
        Play.Hold(2);
        Play.KillAll();
        Play.Hold(3);
        Assert.Same(player, Play.Player);

        player.hasKey = true;
        // With the key, a fight started in a room not yet spawned leaves the exit refusing the
        // player while that room is not cleared.
        player.transform.position = Play.All<EnemySpawner>().First(s => !s.spawned).transform.position;
        Play.Hold(2);
        player.transform.position = exit;
        Play.Hold(3);
        Assert.Same(player, Play.Player);
        Assert.Equal(1, Player.levelCount);
    }
}
