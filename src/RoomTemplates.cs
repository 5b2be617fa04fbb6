/*
 * Holds the room prefab pools that RoomSpawner draws from and the shared room count. After
 * waitTime seconds it places the exit door on the last entry in rooms and the key on a random
 * earlier room.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomTemplates : MonoBehaviour
{
    public GameObject[] topRooms;
    public GameObject[] rightRooms;
    public GameObject[] bottomRooms;
    public GameObject[] leftRooms;
    public GameObject[] endTopRooms;
    public GameObject[] endRightRooms;
    public GameObject[] endBottomRooms;
    public GameObject[] endLeftRooms;
    public GameObject Key;

    public int numberOfRooms;

    public GameObject closedRoom;
    public GameObject ExitDoor;
    public List<GameObject> rooms;
    public float waitTime = 4f;
    void Start()
    {
        Invoke("SpawnEssentials", waitTime);

    }
    private void SpawnEssentials()
    {
        Instantiate(ExitDoor, rooms[rooms.Count - 1].transform.position, Quaternion.identity);

        // The maximum is exclusive: with 6 rooms the key lands on index 0 to 3, never on the last
        // two rooms.
        int randomNumberKey = Random.Range(0,rooms.Count - 2);
        Instantiate(Key, rooms[randomNumberKey].transform.position, Quaternion.identity);
    }
}
