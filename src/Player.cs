/*
 * Drives the player on each floor: movement, single-shot firing in four directions with a reload,
 * death and resurrection, pickups, room-to-room jumps and power-ups. Run-wide state (health, max
 * health, floor number and every power-up flag) lives in statics, so it outlasts scene loads while
 * instance fields start fresh with each new Player. ResetStats returns those statics to their
 * starting values on death and at the final exit. currentState gates both movement and firing;
 * WaitAtRoom and Reload set it to Reloading for fixed real-time delays. Other scripts change
 * health or read the statics and enemiesCleared, then call UpdateHealth to refresh the display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// At most one shot is held: each shot needs ammo != 0 and takes it to 0, and only Reload sets
    /// it back to 1.
    /// </summary>
    private int ammo = 1;
    
    enum Direction
    {
        Up,
        Down,
        Left,
        Right
    };

    public float playerSpeed;
    public Bolt bolt;
    public GameObject boltSpawn;
    public bool hasKey;
    /// <summary>
    /// Floor number for the whole run, read by EnemySpawner and RoomSpawner to scale enemies and
    /// room count. It rises by one at each exit and goes back to 1 on death and in ResetStats.
    /// </summary>
    public static int levelCount = 1;
    /// <summary>
    /// Snapshot of levelCount taken in Start, so the floor display keeps this floor's number.
    /// </summary>
    public int currentCount;
    [SerializeField]
    Direction direction = Direction.Left;

    enum Reloading
    {
        Reloading,
        NotReloading
    };

    [SerializeField]
    Reloading currentState = Reloading.NotReloading;

    /// <summary>
    /// Shared with Zombie and EnemySpawner, which change it directly; Update clamps it to maxHealth
    /// every frame.
    /// </summary>
    public static int health = 100;
    public static int maxHealth = 100;
    public static Text healthDisplay;
    public bool isInvulnerable;
    public GameObject deathSprite;
    public GameObject particleOnHit;
    /// <summary>
    /// Latch so the death branch in Update runs once instead of on every frame while health stays
    /// at or below zero.
    /// </summary>
    bool dead;
    public static Text floorDisplay;
    Vector2 movementVector;
    public Animator animator;

    public GameObject verticalSpawn;

    //power ups
    public static bool damageUp;
    public static bool healthUp;
    public static bool speedUp;
    public static bool healthPerRoom;
    public static bool potionsStronger;
    public static bool morePotions;
    public static bool keysHealthUp;
    public static bool enemiesStunned;
    public static bool piercingBolts;
    public static bool boltsDOT;
    public static bool resurrection;
    public static bool hasResurrected;
    public static bool slowerEnemies;
    public static bool absorbProjectile;
    /// <summary>
    /// One-shot shield. EnemySpawner raises it when a room's fight starts if absorbProjectile is
    /// owned; the next Projectile hit clears it instead of costing 10 health.
    /// </summary>
    public static bool projectileBlocker;
    public Text powerUpText;

    public AudioClip scream;
    public AudioClip shot;
    public AudioClip electricity;
    public AudioClip potion;
    public AudioClip chest;
    public AudioClip door;
    public AudioClip key;
    
    /// <summary>
    /// The exit only works while this is true; EnemySpawner sets it false on room entry and true
    /// when its enemy count reaches zero.
    /// </summary>
    public bool enemiesCleared;

    private void Start()
    {
        currentCount = levelCount;
        hasKey = false;
        // GameObject.Find looks up by name, so the scene needs objects named "Health" and "Floor"
        // that carry Text components.
        healthDisplay = GameObject.Find("Health").GetComponent<Text>();
        floorDisplay = GameObject.Find("Floor").GetComponent<Text>();
        UpdateFloor();
        UpdateHealth();
        isInvulnerable = false;
        powerUpText.enabled = false;
        // The speed power-up is kept in a static, so each floor's new player takes it again.
        if (speedUp)
        {
            playerSpeed += 1.5f;
        }
        SoundManager.instance.footSteps.Play();
    }

    void Update()
    {
        // Movement is skipped while Reloading, so the player stands still during a reload and for
        // 0.5 s after each shot or door jump.
        if (currentState == Reloading.NotReloading)
        {

            Movement();
        }
        if (health > maxHealth)
        {
            health = maxHealth;
            this.UpdateHealth();
        }

        // Example: a zombie hit takes health from 20 to -15. With resurrection owned and unused,
        // health becomes 50, and hasResurrected blocks a second save this run.
        if (health <= 0 && dead == false)
        {
            if (resurrection && hasResurrected == false)
            {
                hasResurrected = true;
                health = 50;
                UpdateHealth();
            }
            else
            {
                // levelCount is reset here at once; WaitAtDeath runs ResetStats and loads "Game
                // Over" one real second later.
                dead = true;
                levelCount = 1;
                gameObject.GetComponent<Renderer>().enabled = false;
                Instantiate(deathSprite, transform.position, Quaternion.identity);
                Instantiate(particleOnHit, transform.position, Quaternion.identity);
                StartCoroutine(WaitAtDeath());
            }
        }
        
        if (Input.GetKeyDown(KeyCode.R) && currentState == Reloading.NotReloading && ammo == 0) 
        {
            SoundManager.instance.footSteps.Pause();
            SoundManager.instance.PlaySingleEfx(electricity);
            StartCoroutine(Reload());
        }
        // StartCoroutine runs WaitAtRoom up to its first yield at once, so currentState is already
        // Reloading for the later arrow checks in this same frame. Only one shot can fire per
        // frame. The direction is written to the prefab reference before Instantiate, so the new
        // bolt starts with it.
        if (Input.GetKeyDown(KeyCode.LeftArrow) && ammo != 0 && currentState == Reloading.NotReloading)
        {
            SoundManager.instance.footSteps.Pause();
            SoundManager.instance.PlaySingleEfx(shot);
            animator.SetInteger("shootDirection", 2);
            transform.localEulerAngles = new Vector2(0, 180);
            Vector2 spotToShoot = boltSpawn.transform.position;
            bolt.direction = Vector2.left;
            Instantiate(bolt, spotToShoot, Quaternion.identity);
            ammo -= 1;
            StartCoroutine(WaitAtRoom());
            StartCoroutine(SetFalse());
        }
        if (Input.GetKeyDown(KeyCode.RightArrow) && ammo != 0 && currentState == Reloading.NotReloading)
        {
            SoundManager.instance.footSteps.Pause();
            SoundManager.instance.PlaySingleEfx(shot);
            animator.SetInteger("shootDirection", 2);
            transform.localEulerAngles = new Vector2(0, 0);
            Vector2 spotToShoot = boltSpawn.transform.position;
            bolt.direction = Vector2.right;
            Instantiate(bolt, spotToShoot, Quaternion.identity);
            ammo -= 1;
            StartCoroutine(WaitAtRoom());
            StartCoroutine(SetFalse());
        }
        // Vertical shots keep Vector2.right as their direction and differ from each other only in
        // the spawn rotation of plus or minus 90 degrees.
        if (Input.GetKeyDown(KeyCode.UpArrow) && ammo != 0 && currentState == Reloading.NotReloading)
        {
            SoundManager.instance.footSteps.Pause();
            SoundManager.instance.PlaySingleEfx(shot);
            animator.SetInteger("shootDirection", 1);
            Vector2 spotToShoot = verticalSpawn.transform.position;
            bolt.direction = Vector2.right;
            Instantiate(bolt, spotToShoot, Quaternion.Euler(0, 0, 90));
            ammo -= 1;
            StartCoroutine(WaitAtRoom());
            StartCoroutine(SetFalse());

        }
        if (Input.GetKeyDown(KeyCode.DownArrow) && ammo != 0 && currentState == Reloading.NotReloading)
        {
            SoundManager.instance.footSteps.Pause();
            SoundManager.instance.PlaySingleEfx(shot);
            animator.SetInteger("shootDirection", 3);
            Vector2 spotToShoot = verticalSpawn.transform.position;
            bolt.direction = Vector2.right;
            Instantiate(bolt, spotToShoot, Quaternion.Euler(0, 0, -90));
            ammo -= 1;
            StartCoroutine(WaitAtRoom());
            StartCoroutine(SetFalse());

        }
        // A new coroutine starts on every frame the flag is true; the first of them clears it
        // about 3.5 s after the hit.
        if (isInvulnerable)
        {
            StartCoroutine(BecomeInvulnerable());
        }
    }
    /// <summary>
    /// shootDirection values used here: 1 up, 2 horizontal, 3 down; 0 returns the animator to its
    /// non-shooting state.
    /// </summary>
    public IEnumerator SetFalse()
    {
        yield return new WaitForSecondsRealtime(.5f);
        animator.SetInteger("shootDirection", 0);
    }
    public IEnumerator BecomeInvulnerable()
    {
        yield return new WaitForSecondsRealtime(3.5f);
        isInvulnerable = false;
    }
    /// <summary>
    /// Example output: "Health: 85/ 100". The text does not poll health, so every change must be
    /// followed by this call.
    /// </summary>
    public void UpdateHealth()
    {
        healthDisplay.text = "Health: " + health + "/ " + maxHealth;
    }
    public void UpdateFloor()
    {
        floorDisplay.text = "Floor: " + currentCount;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("Hey");
    }
    /// <summary>
    /// Called from WaitAtDeath and from the final exit, so the next run starts with base stats and
    /// no power-ups.
    /// </summary>
    private void ResetStats()
    {
        health = 100;
        maxHealth = 100;
        levelCount = 1;
        // The damage power-up changed the bolt prefab, so it is taken back off here.
        if (damageUp)
        {
            bolt.damage -= 5;
        }
        damageUp = false;
        healthUp = false;
        speedUp = false;
        healthPerRoom = false;
        potionsStronger = false;
        morePotions = false;
        keysHealthUp = false;
        enemiesStunned = false;
        piercingBolts = false;
        boltsDOT = false;
        resurrection = false;
        hasResurrected = false;
        slowerEnemies = false;
        absorbProjectile = false;
        projectileBlocker = false;
    }
    /// <summary>
    /// Real-time waits are unaffected by Time.timeScale.
    /// </summary>
    IEnumerator WaitAtRoom()
    {
        currentState = Reloading.Reloading;
        yield return new WaitForSecondsRealtime(.5f);
        currentState = Reloading.NotReloading;
    }
    IEnumerator WaitAtDeath()
    {
        yield return new WaitForSecondsRealtime(1f);
        ResetStats();
        SoundManager.instance.musicSource.Stop();
        SceneManager.LoadScene("Game Over");
    }
    /// <summary>
    /// Each tag is tested with a separate if rather than else-if; an object matching a tag test
    /// lower down still reaches that test even when an earlier one ran.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Key"))
        {
            hasKey = true;
            SoundManager.instance.PlaySingleEfx(key);
            // Example: 95/100 plus 15 is 110, clamped to 100.
            if (keysHealthUp)
            {
                health += 15;
                if (health > maxHealth)
                {
                    health = maxHealth;
                }
                UpdateHealth();
            }
            Destroy(collision.gameObject);
        }
        // Example: 90/100 with potionsStronger gives 120, clamped to 100 before the display
        // updates.
        if (collision.CompareTag("Potion"))
        {
            SoundManager.instance.PlaySingleEfx(potion);
            health += 20;
            if (potionsStronger)
            {
                health += 10;
            }
            if (health > maxHealth)
            {
                health = maxHealth;
                UpdateHealth();
            }
            UpdateHealth();
            Destroy(collision.gameObject);
            if (health > 100 && healthUp == false)
            {
                health = 100;
            }
            else if (health > 130 && healthUp == true)
            {
                health = 130;
            }
        }
        if (collision.CompareTag("Chest"))
        {
            SoundManager.instance.PlaySingleEfx(chest);
            PowerUps();
        }
        if (collision.CompareTag("Projectile"))
        {
            if (projectileBlocker)
            {
                projectileBlocker = false;
            }
            else
            {
                health -= 10;
                UpdateHealth();
            }
        }
        // Needs both the key and a cleared room; the new floor is built by reloading the "Dungeon"
        // scene.
        if (collision.CompareTag("Exit") && hasKey == true && enemiesCleared == true)
        {
            
            levelCount += 1;
            SoundManager.instance.PlaySingleEfx(door);
            SceneManager.LoadScene("Dungeon");
        }
        // Tested after the increment above, so leaving floor 5 with enemies cleared raises
        // levelCount to 6 and satisfies this test in the same call. This test does not check
        // enemiesCleared.
        if (collision.CompareTag("Exit") && hasKey == true  && levelCount >= 6)
        {
            SoundManager.instance.musicSource.Stop();
            ResetStats();
            SceneManager.LoadScene("Congrats");
        }
        // Each door jump moves the player a short way into the next room and the camera a full
        // room width (25) or height (14), then pauses movement for 0.5 s.
        if (collision.CompareTag("DoorR"))
        {
            Debug.Log("Collided with DoorR");
            transform.Translate(Vector2.right * 4f, Space.World); //To move player
            Camera.main.transform.Translate(Vector2.right * 25f);
            StartCoroutine(WaitAtRoom());
        }
        if (collision.CompareTag("DoorL"))
        {
            Debug.Log("Collided with DoorL");
            transform.Translate(Vector2.left * 4f, Space.World); //To move player
            Camera.main.transform.Translate(Vector2.left * 25f);
            StartCoroutine(WaitAtRoom());
        }
        if (collision.CompareTag("DoorT"))
        {
            Debug.Log("Collided with DoorT");
            transform.Translate(Vector2.up * 7f, Space.World); //To move player
            Camera.main.transform.Translate(Vector2.up * 14f);
            StartCoroutine(WaitAtRoom());
        }
        if (collision.CompareTag("DoorB"))
        {
            Debug.Log("Collided with DoorB");
            transform.Translate(Vector2.down * 7f, Space.World); //To move player
            Camera.main.transform.Translate(Vector2.down * 14f);
            StartCoroutine(WaitAtRoom());
        }
    }
    /// <summary>
    /// Rolls until it lands on a power-up not yet owned; once all 13 are owned it gives nothing.
    /// </summary>
    private void PowerUps()
    {
        bool hasStat = false;
        // The loop ends when one power-up is granted or all 13 are owned; the all-owned test is
        // what stops endless rerolls.
        while (hasStat == false && !(damageUp && healthUp && speedUp && healthPerRoom && potionsStronger && morePotions
            && keysHealthUp && enemiesStunned && piercingBolts && boltsDOT && resurrection && slowerEnemies && absorbProjectile))
        {
            // The integer range gives 0 to 12, one index per power-up; landing on an owned one
            // just rolls again.
            int randomPower = Random.Range(0, 13);
            if (randomPower == 0 && damageUp == false)
            {
                damageUp = true;
                hasStat = true;
                // Changes the bolt prefab, so every later bolt in this run deals 5 more damage.
                bolt.damage += 5;
                StartCoroutine(TextPowerUp("Shots now deal more damage"));
            }
            else if (randomPower == 1 && healthUp == false)
            {
                healthUp = true;
                hasStat = true;
                // Example: 90/100 becomes 140 with max 130, then is clamped to 130.
                health += 50;
                maxHealth += 30;
                if (health > maxHealth)
                {
                    health = maxHealth;
                }
                UpdateHealth();
                StartCoroutine(TextPowerUp("Maximum health increased"));
            }
            else if (randomPower == 2 && speedUp == false)
            {
                speedUp = true;
                hasStat = true;
                // Changes only this instance; Start reapplies the bonus to each new floor's player
                // through the static flag.
                playerSpeed += 1.5f;
                StartCoroutine(TextPowerUp("You move a little faster now"));
            }
            else if (randomPower == 3 && healthPerRoom == false)
            {
                healthPerRoom = true;
                hasStat = true;
                StartCoroutine(TextPowerUp("Recover a little health every time a room is cleared"));
            }
            else if (randomPower == 4 && potionsStronger == false)
            {
                potionsStronger = true;
                hasStat = true;
                StartCoroutine(TextPowerUp("Potions are now stronger"));
            }
            else if (randomPower == 5 && morePotions == false)
            {
                morePotions = true;
                hasStat = true;
                StartCoroutine(TextPowerUp("Enemies will drop potions more often"));
            }
            else if (randomPower == 6 && keysHealthUp == false)
            {
                keysHealthUp = true;
                hasStat = true;
                StartCoroutine(TextPowerUp("Keys will now restore health"));
            }
            else if (randomPower == 7 && enemiesStunned == false)
            {
                enemiesStunned = true;
                hasStat = true;
                StartCoroutine(TextPowerUp("Shots stun enemies for a little while"));
            }
            else if (randomPower == 8 && piercingBolts == false)
            {
                piercingBolts = true;
                hasStat = true;
                StartCoroutine(TextPowerUp("Shots will now pierce through enemies"));
            }
            else if (randomPower == 9 && boltsDOT == false)
            {
                boltsDOT = true;
                hasStat = true;
                StartCoroutine(TextPowerUp("Shots now deal extra damage over time"));
            }
            else if (randomPower == 10 && resurrection == false)
            {
                resurrection = true;
                hasStat = true;
                StartCoroutine(TextPowerUp("Avoid death once if your health reaches 0"));
            }
            else if (randomPower == 11 && slowerEnemies == false)
            {
                slowerEnemies = true;
                hasStat = true;
                StartCoroutine(TextPowerUp("Enemies will now move a little slower"));
            }
            else if (randomPower == 12 && absorbProjectile == false)
            {
                absorbProjectile = true;
                hasStat = true;
                StartCoroutine(TextPowerUp("Block a projectile once per room"));
            }
        }
    }
    /// <summary>
    /// Shows the text for 2 s of real time, then hides it.
    /// </summary>
    IEnumerator TextPowerUp(string text)
    {
        powerUpText.text = text;
        powerUpText.enabled = true;
        yield return new WaitForSecondsRealtime(2.0f);
        powerUpText.enabled = false;
    }
    /// <summary>
    /// Direction logic turns an idle Up or Down facing back to Right.
    /// </summary>
    private void Movement()
    {
        //direction logic

        if (Input.GetAxis("Vertical") > 0 && Input.GetAxis("Horizontal") == 0)
        {
            direction = Direction.Up;
        }
        if (Input.GetAxis("Vertical") < 0 && Input.GetAxis("Horizontal") == 0)
        {
            direction = Direction.Down;
        }
        if (Input.GetAxis("Horizontal") > 0)
        {
            direction = Direction.Right;
        }
        if (Input.GetAxis("Horizontal") < 0)
        {
            direction = Direction.Left;
        }
        if (Input.GetAxis("Vertical") == 0 && Input.GetAxis("Horizontal") == 0)
        {
            if (direction == Direction.Up || direction == Direction.Down)
            {
                direction = Direction.Right;
            }
        }
        //movement
        float horizontalRaw = Input.GetAxisRaw("Horizontal");
        float verticalRaw = Input.GetAxisRaw("Vertical");
        Vector2 directionRaw = new Vector2(horizontalRaw, verticalRaw);
        if (directionRaw != Vector2.zero)
        {
            if (horizontalRaw == -1)
            {
                transform.localEulerAngles = new Vector2(0, 180);

            }
            else if (horizontalRaw == 1)
            {
                // LookRotation of a zero vector gives the identity rotation, undoing the
                // 180-degree flip used when moving left.
                transform.rotation = Quaternion.LookRotation(Vector2.zero);
            }
        }
        if (directionRaw == Vector2.zero)
        {
            SoundManager.instance.footSteps.Pause();
            animator.SetBool("isMoving", false);
        }
        else
        {
            SoundManager.instance.footSteps.UnPause();
            animator.SetBool("isMoving", true);
        }
        // Translate works in local space, and moving left flips the player 180 degrees around y,
        // so a positive local x already moves left in world terms. The absolute value keeps the
        // sign from being applied twice.
        Vector2 directionToMove = new Vector2((Mathf.Abs(horizontalRaw) ), verticalRaw);
        transform.Translate(directionToMove * playerSpeed * Time.deltaTime);
    }
    /// <summary>
    /// ammo is refilled at once, but currentState blocks firing and movement for 1.2 s of real
    /// time.
    /// </summary>
    IEnumerator Reload() 
    {
        if (ammo == 0)
        {
            animator.SetBool("reload", true);
            currentState = Reloading.Reloading;
            ammo = 1;
            yield return new WaitForSecondsRealtime(.2f);
            animator.SetBool("reload", false);
            yield return new WaitForSecondsRealtime(1);
            currentState = Reloading.NotReloading;
        }
        
    }
}
