using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//behavior for weasel, an animation enemy that has no movement while attacking itself
public class Weasel : EnemyParent
{
    public bool stopped;
    public AudioClip clip;
    // Start is called before the first frame update
    void Start()
    {
        // hp, speed and damage keep their serialized values; only the perk changes speed, by 0.5.
        player = GameObject.Find("Player").GetComponent<Player>();
        if (Player.slowerEnemies)
        {
            speed -= .5f;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (hp <= 0)
        {
            //chance to drop a potion - modifiable with bud perk 1
            int number;
            if (Player.morePotions)
            {
                // Potion odds: 2 in 15 with the perk, 2 in 20 without.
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
            SoundManager.instance.PlaySingleEfx(clip);
            Destroy(gameObject);
        }


        if (stopped == false && halted == false) //used to stop movement when attacking
        {
            //move towards player at all times
            transform.position = Vector2.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
        }


    }

    //a 2 second delay before moving - for weasel animation.
    IEnumerator SimpleWait()
    {
        // The Attack flag is held 0.1 s, then 1.9 s more before moving, 2 s in total.
        yield return new WaitForSecondsRealtime(.1f);
        animator.SetBool("Attack", false);
        yield return new WaitForSecondsRealtime(1.9f);
        stopped = false;
        
    }


    void OnCollisionEnter2D(Collision2D collision)
    {
        //coroutines and animations - the attack
        if (collision.gameObject.CompareTag("Player"))
        {
            // Each touch starts its own timer, so an earlier one may release the weasel sooner.
            stopped = true;
            animator.SetBool("Attack", true);
            StartCoroutine(SimpleWait());
            // The scream plays on every touch, but damage only when the player isn't invulnerable.
            SoundManager.instance.PlaySingleVoice(Scream);
            if (player.isInvulnerable == false)
            {
                //damage player
                Player.health -= damage;
                player.UpdateHealth();
                player.isInvulnerable = true;
                Instantiate(player.particleOnHit, player.transform.position, Quaternion.identity);
            }
            
        }
    }


}
