/*
 * Fills a room with enemies the first time the player walks into its trigger, and reopens the room
 * once they are gone. On that first entry it clears the player's enemiesCleared flag and disables
 * the linked exit's collider. It then picks an enemy count and an enemy pool from the static
 * Player.levelCount, puts each enemy at a random spawn point, destroys every spawn point and
 * latches spawned. Enemy colliders entering the trigger raise currentEnemies and leaving it lowers
 * the count. At zero the room is marked cleared, the blocker is removed, the exit is unblocked and
 * room-clear power-ups apply. The exit link is set by ExitScript when its trigger overlaps this
 * one.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject[] enemiesStart;
    public GameObject[] enemiesMiddle;
    public GameObject[] enemiesEnd;
    public GameObject[] spawnpoints;
    public GameObject blocker;
    /// <summary>
    /// Latch that keeps a room from spawning a second wave when the player walks back into the
    /// trigger.
    /// </summary>
    public bool spawned;
    public int numberOfEnemies;
    /// <summary>
    /// Counts enemy colliders now inside the trigger. Freshly spawned enemies are not added at
    /// spawn time; they are counted when their colliders report entering through OnTriggerEnter2D.
    /// </summary>
    public int currentEnemies;
    public List<GameObject> spawnedEnemies;
    private Player player;
    public ExitScript exit;
    // Start is called before the first frame update
    void Start()
    {
        spawned = false;
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the player's first entry counts; the enemy branch below runs separately for any
        // enemy collider, whether or not this one ran.
        if (collision.CompareTag("Player")&& spawned == false)
        {
            player.enemiesCleared = false;
            if (Player.absorbProjectile)
            {
                Player.projectileBlocker = true;
            }
            if (exit != null)
            {
                exit.GetComponent<Collider2D>().enabled = false;
            }
            if (Player.levelCount < 3)
            {
                // The integer Random.Range excludes its maximum, so floors 1 and 2 get 2 or 3
                // enemies and later floors get 3 or 4.
                numberOfEnemies = Random.Range(2, 4);
            }
            
            else if (Player.levelCount < 5)
            {
                numberOfEnemies = Random.Range(3, 5);
            }
            else
            {
                numberOfEnemies = Random.Range(3, 5);
            }
            for (int i = 0; i < numberOfEnemies; i++)
            {
                // Any spawn point can be picked. Picked points are destroyed, but Destroy is deferred,
                // so the same point can be picked twice within this loop.
                int spotValue = Random.Range(0, spawnpoints.Length);
                if (Player.levelCount < 3)
                {

                    int enemyValue = Random.Range(0, enemiesStart.Length);
                    Instantiate(enemiesStart[enemyValue], spawnpoints[spotValue].transform.position, Quaternion.identity);
                    Destroy(spawnpoints[spotValue]);
                }
                else if (Player.levelCount < 5)
                {
                    int enemyValue = Random.Range(0, enemiesMiddle.Length);
                    Instantiate(enemiesMiddle[enemyValue], spawnpoints[spotValue].transform.position, Quaternion.identity);
                    Destroy(spawnpoints[spotValue]);
                }
                else
                {
                    int enemyValue = Random.Range(0, enemiesEnd.Length);
                    Instantiate(enemiesEnd[enemyValue], spawnpoints[spotValue].transform.position, Quaternion.identity);
                    Destroy(spawnpoints[spotValue]);
                }

            }
            for (int i = 0; i < spawnpoints.Length; i++)
            {
                Destroy(spawnpoints[i]);
            }
            spawned = true;
        }
        if (collision.CompareTag("Enemy"))
        {
            currentEnemies++;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            Debug.Log("Enemy death detected");
            currentEnemies--;
            // Example: three enemies entered, so the count is 3; the third exit brings it to 0 and
            // the room opens.
            if (currentEnemies <= 0)
            {
                player.enemiesCleared = true;
                Destroy(blocker);
                if (exit != null)
                {
                    exit.Unblock();
                }
                if (Player.healthPerRoom)
                {
                    // Example: 97/100 becomes 102, is clamped to 100, and UpdateHealth then
                    // refreshes the on-screen text.
                    Player.health += 5;
                    if (Player.health > Player.maxHealth)
                    {
                        Player.health = Player.maxHealth;
                    }
                    player.UpdateHealth();
                }
                if (Player.projectileBlocker)
                {
                    // An unused shield is dropped when the room is cleared, so it cannot carry
                    // into the next room's fight.
                    Player.projectileBlocker = false;
                }
            }
        }
    }
}
