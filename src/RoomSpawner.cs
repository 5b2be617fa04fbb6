/*
 * Places one room at this spawn point 0.2 s after Start, choosing a prefab whose door faces back
 * along openingDirection. Rooms are counted in the shared RoomTemplates.numberOfRooms. Under a
 * per-floor limit it picks a random room that can branch further; at or over the limit it places
 * the dead-end prefab for that direction, which adds nothing to the count. If two spawn points
 * overlap while this one has not spawned and the other's spawned flag is still false, this one
 * places a closed room and removes itself. Every spawn point destroys itself after waitTime.
 */
using UnityEngine;

public class RoomSpawner : MonoBehaviour
{
    public float waitTime = 5f;
    /// <summary>
    /// 1, 2, 3 and 4 select the top, right, bottom and left pools; any other value places nothing.
    /// </summary>
    public int openingDirection;
    private RoomTemplates templates;
    private int randomNumber;
    private bool spawned;
    public int amountOfRooms;
    /// <summary>
    /// Set from Player.levelCount: floors 1 to 6 give 6, 8, 10, 11, 12 and 12. Any other floor
    /// leaves it at 0, so only end rooms are placed.
    /// </summary>
    private int limit;
    // Start is called before the first frame update
    void Start()
    {
        SetLimit();
        Destroy(gameObject, waitTime);
        templates = GameObject.FindGameObjectWithTag("Rooms").GetComponent<RoomTemplates>();
        // Read again in Spawn, so rooms spawned in the 0.2 s before it runs are counted too.
        amountOfRooms = templates.numberOfRooms;
        Invoke("Spawn", 0.2f);
        spawned = false;
    }
    void SetLimit()
    {
        if (Player.levelCount == 1)
        {
            limit = 6;
        }
        else if (Player.levelCount == 2)
        {
            limit = 8;
        }
        else if (Player.levelCount == 3)
        {
            limit = 10;
        }
        else if (Player.levelCount == 4)
        {
            limit = 11;
        }
        else if (Player.levelCount == 5)
        {
            limit = 12;
        }
        else if (Player.levelCount == 6)
        {
            limit = 12;
        }
    }
    void Spawn()
    {
        amountOfRooms = templates.numberOfRooms;
        if (spawned == false)
        {
            // Example with limit 6: the count is 5, so a branching room is placed and the count
            // becomes 6; the next spawner sees 6 and places an end room.
            if (openingDirection == 1 && amountOfRooms < limit)
            {
                //Spawn a room with a bottom door
                randomNumber = Random.Range(0, templates.topRooms.Length);
                Instantiate(templates.topRooms[randomNumber], transform.position, Quaternion.identity);
                templates.numberOfRooms += 1;

            }
            else if (openingDirection == 2 && amountOfRooms < limit)
            {
                //Spawn a room with a left door
                randomNumber = Random.Range(0, templates.rightRooms.Length);
                Instantiate(templates.rightRooms[randomNumber], transform.position, Quaternion.identity);
                templates.numberOfRooms += 1;
            }
            else if (openingDirection == 3 && amountOfRooms < limit)
            {
                //Spawn a room with a top door
                randomNumber = Random.Range(0, templates.bottomRooms.Length);
                Instantiate(templates.bottomRooms[randomNumber], transform.position, Quaternion.identity);
                templates.numberOfRooms += 1;
            }
            else if (openingDirection == 4 && amountOfRooms < limit)
            {
                //Spawn a room with a right door
                randomNumber = Random.Range(0, templates.leftRooms.Length);
                Instantiate(templates.leftRooms[randomNumber], transform.position, Quaternion.identity);
                templates.numberOfRooms += 1;
            }
            else if (openingDirection == 1)
            {
                Instantiate(templates.endTopRooms[0], transform.position, Quaternion.identity);
            }
            else if (openingDirection == 2)
            {
                Instantiate(templates.endRightRooms[0], transform.position, Quaternion.identity);
            }
            else if (openingDirection == 3)
            {
                Instantiate(templates.endBottomRooms[0], transform.position, Quaternion.identity);
            }
            else if (openingDirection == 4)
            {
                Instantiate(templates.endLeftRooms[0], transform.position, Quaternion.identity);
            }

            spawned = true;
        }

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("RoomSpawnPoint"))
        {
            // This spawner sets its own flag at the end of this branch, so the overlapping
            // spawner's callback, if it runs after this one, sees true and skips, and only one
            // closed room appears.
            if (collision.GetComponent<RoomSpawner>().spawned == false && spawned == false)
            {
                Instantiate(templates.closedRoom, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
            spawned = true;
        }
    }
}
