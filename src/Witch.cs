using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

//a witch that spawns skulls, bats, and witches while approaching the player
public class Witch : EnemyParent
{
    /// <summary>
    /// Needs at least three entries; indices 0, 1 and 2 are all spawned.
    /// </summary>
    public EnemyParent[] spawnables;
    public float stoppingDistance; //the distance it reaches from player, where it shouldn't get closer
    public float nearDistance;
    public AudioClip clip;

    // Start is called before the first frame update
    void Start()
    {
        hp = 15;
        damage = 10;
        speed = 1;
        player = GameObject.Find("Player").GetComponent<Player>();
        StartCoroutine(SummonEnemies());
        if (Player.slowerEnemies)
        {
            // 1 becomes 0.5 with the perk.
            speed -= .5f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (hp <= 0)
        {
            //chance to drop a potion - modified with sage
            int number;
            if (Player.morePotions)
            {
                // Potion odds: 2 in 15 (about 13%) with the perk, 2 in 20 (10%) without.
                number = Random.Range(0, 15);
            }
            else
            {
                number = Random.Range(0, 20);
            }

            if (number < 2)
            {
                Instantiate(Potion, transform.position, Quaternion.identity);
            }


            //sound of death and object destruction
            SoundManager.instance.PlaySingleEfx(clip);
            Destroy(gameObject);
        }



        if (halted == false) //stops and starts movement as needed for behavior
        {

            //This stops the witch at a set distance, or keeps it away if it gets too close
            //it really just follows the player though, it isn't as complex as it sounds.
            if (Vector2.Distance(transform.position, player.transform.position) < nearDistance)
            {
                // A negative step moves away from the player while inside nearDistance.
                transform.position = Vector2.MoveTowards(transform.position, player.transform.position, -speed * Time.deltaTime);
            }

           
            else if (Vector2.Distance(transform.position, player.transform.position) > stoppingDistance)
            {
                transform.position = Vector2.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
            }

            else if (Vector2.Distance(transform.position, player.transform.position) < stoppingDistance && Vector2.Distance(transform.position, player.transform.position) > nearDistance)
            {
                // Holds between the two distances and at either boundary; keep nearDistance below
                // stoppingDistance.
                transform.position = transform.position;
            }
        }
        
    }


    IEnumerator SummonEnemies()
    {
        // First summon after 3.5 s, then one every 5.1 s (0.1 + 5), all in real time and not
        // paused by halted.
        yield return new WaitForSecondsRealtime(3.5f);
        while (true)
        {
            ///spawns skulls, bats, and witches based on chance with a notification to the player
            animator.SetBool("summoning",true);

            for (int i = 0; i < 2; i++)  //spawns 2 enemies, can create eastereggs by changing these numbers
            {
                // Values run 0 to 100 inclusive: index 2 about 5.9% (95–100), index 1 about 19.8%
                // (75–94), index 0 about 74.3%.
                int enemyType = Random.Range(0, 101);

                if (enemyType >=95)
                {
                    // Spawns appear on the witch's own position.
                    Instantiate(spawnables[2], transform.position, Quaternion.identity);
                }

                else if (enemyType < 95 && enemyType >= 75)
                {
                    Instantiate(spawnables[1], transform.position, Quaternion.identity);
                }

                else if (enemyType < 75)
                {
                    Instantiate(spawnables[0], transform.position, Quaternion.identity);
                }
            }

            yield return new WaitForSecondsRealtime(0.1f);
            animator.SetBool("summoning",false);
            yield return new WaitForSecondsRealtime(5f);
        }
    }
}
