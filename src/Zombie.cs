/*
 * Enemy that walks straight at the player, stops at random, hurts the player on contact and may
 * drop a potion when killed. Start sets its stats, and the slowerEnemies power-up cuts its speed
 * from 1.25 to 0.75. Movement halts while either stopped or halted is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Zombie : EnemyParent
{
    public bool stopped;
    public AudioClip clip;
    private void Start()
    {
        player = GameObject.Find("Player").GetComponent<Player>();
        speed = 1.25f;
        hp = 30;
        damage = 35;
        StartCoroutine(ChanceToStop());
        if (Player.slowerEnemies)
        {
            speed -= 0.5f;
        }
    }
    private void Update()
    {
        if (hp <= 0)
        {
            int potionValue;
            if (Player.morePotions)
            {
                // A potion drops for a value under 2: 2 in 14 with morePotions, otherwise 2 in 20.
                potionValue = Random.Range(0, 14);
            }
            else
            {
                potionValue = Random.Range(0, 20);
            }
            if (potionValue < 2)
            {
                Instantiate(Potion, transform.position, Quaternion.identity);
            }
            SoundManager.instance.PlaySingleEfxLouder(clip);
            
            Destroy(gameObject);
        }
        if (!stopped && !halted)
            transform.position = Vector2.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
    }
    IEnumerator ChanceToStop()
    {
        // Each real second there is a 1 in 4 chance to stand still for the next second.
        while (true)
        {
            yield return new WaitForSecondsRealtime(1f);
            int chanceToStop = Random.Range(0, 4);
            if (chanceToStop == 0)
            {
                stopped = true;
                animator.SetBool("stopped", true);
            }
            else
            {
                stopped = false;
                animator.SetBool("stopped", false);
            }
        }
    }
    IEnumerator SimpleWait()
    {
        yield return new WaitForSecondsRealtime(0.1f);
        animator.SetBool("stopped", false);
        yield return new WaitForSecondsRealtime(0.8f);
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            animator.SetBool("stopped", true);
            StartCoroutine(SimpleWait());
            SoundManager.instance.PlaySingleVoice(Scream);
            // The player's invulnerability flag skips damage; once set here, Player clears it
            // about 3.5 s later. Example: 100 health minus 35 leaves 65.
            if (player.isInvulnerable == false)
            {
                Player.health -= damage;
                player.UpdateHealth();
                player.isInvulnerable = true;
                Instantiate(player.particleOnHit, player.transform.position, Quaternion.identity);

            }
        }
    }
}
