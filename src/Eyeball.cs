using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//behavior for eyeball
public class Eyeball : EnemyParent
{
    /// <summary>
    /// Starts true, so the eyeball stays put for 1.5 s after spawning.
    /// </summary>
    public bool stopped = true;
    public AudioClip clip;

    // Start is called before the first frame update
    void Start()
    {
        speed = 3;
        // 30 contact damage, triple the 10 that most enemies here set.
        damage = 30;
        hp = 10;
        player = GameObject.Find("Player").GetComponent<Player>();
        if (Player.slowerEnemies)
        {
            // 3 becomes 2.5 with the perk.
            speed -= .5f;
        }
        StartCoroutine(WaitAtStart());
    }

    // Update is called once per frame
    void Update()
    {
        if (hp <= 0)
        {
            //chance to drop a potion - this is modified with sage perk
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

            //call for death sound and destruction of the object
            SoundManager.instance.PlaySingleEfx(clip);
            Destroy(gameObject);
        }


        //moves to the player
        if (stopped == false && halted == false) //used to stop movement 
        {
            // Chases only once both the start delay and any halt are over.
            transform.position = Vector2.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
        }
    }


    //gives the player some time to get away from the eyeball.
    IEnumerator WaitAtStart()
    {
        yield return new WaitForSecondsRealtime(1.5f);
        stopped = false;
    }

    //stop moving, damage the player, and wait to restart walking.
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && player.isInvulnerable == false)
        {
            Player.health -= damage;
            player.UpdateHealth();
            player.isInvulnerable = true;
            SoundManager.instance.PlaySingleEfxLouder(clip);
            // Stops, and restarts the 1.5 s timer that clears stopped.
            stopped = true;
            StartCoroutine(WaitAtStart());

            Instantiate(player.particleOnHit, player.transform.position, Quaternion.identity);
        }
    }
}
