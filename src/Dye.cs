using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//a dye that keeps its distance from the player and shoots projectiles at them
public class Dye : EnemyParent
{
    public float stoppingDistance; //the distance it reaches from player, where it shouldn't get closer
    /// <summary>
    /// Closer than this the Dye backs away; keep it below stoppingDistance so a hold zone exists.
    /// </summary>
    public float nearDistance;
    public Projectile2 projectile;
    public AudioClip clip;

    // Start is called before the first frame update
    void Start()
    {
        hp = 20;
        speed = 4;
        player = GameObject.Find("Player").GetComponent<Player>();
        damage = 10;
        if(Player.slowerEnemies) //sage's perk
        {
            // 4 becomes 3.5 with the perk.
            speed -= 0.5f;
        }
        StartCoroutine(ShootProjectile());
    }

    // Update is called once per frame
    void Update()
    {
        if (hp <= 0)
        {
            //chance to drop a potion - can be modified with sage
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

            //death sound and object destruction
            SoundManager.instance.PlaySingleEfxLouder(clip);
            Destroy(gameObject);
        }


        if (halted == false) //used to stop movement externally
        {
            //this moves the Dye towards the player if it's too far away, stops if near the target distance, and runs away if its too close
            if (Vector2.Distance(transform.position, player.transform.position) < nearDistance)
            {
                // A negative step makes MoveTowards move directly away from the player.
                transform.position = Vector2.MoveTowards(transform.position, player.transform.position, -speed * Time.deltaTime);
            }


            else if (Vector2.Distance(transform.position, player.transform.position) > stoppingDistance) 
            {
                gameObject.transform.position = Vector2.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
            }

            else if (Vector2.Distance(transform.position, player.transform.position) < stoppingDistance && Vector2.Distance(transform.position, player.transform.position) > nearDistance) 
            {
                // It holds still between the two distances and at exactly either boundary.
                transform.position = transform.position;
            }
        }


        
        
    }


    IEnumerator ShootProjectile()
    {
        while (true)
        {
            // While halted, checks again each frame; otherwise waits 1.5 s and fires even if
            // halted meanwhile.
            if (halted == false) //used to stop it externally
            {
                yield return new WaitForSecondsRealtime(1.5f);
                // Aims at the player's position after the wait; the projectile flies to that point
                // and stops.
                projectile.direction = new Vector2(player.transform.position.x, player.transform.position.y); //this makes the projectiles go at the player
                Instantiate(projectile, transform.position, Quaternion.identity);
            }
            else
            {
                yield return null;
            }
            
        }
    }
}
