using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//script for all common attributes of enemies like potions and damage

public class EnemyParent : MonoBehaviour
{
    public int hp;
    public Player player;
    public Animator animator;
    public AudioClip Scream;
    public int damage;
    public float speed;


    public GameObject Potion; //anyone that inherits can use this to drop a potion
    public bool halted; //for the JJ Bolts


    // Update is called once per frame
    void Update()
    {
        
    }


    //damage player on contact
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Damage lands only when the player isn't invulnerable, and each hit then sets that flag.
        if (collision.gameObject.CompareTag("Player") && player.isInvulnerable == false)
        {
            //player damage procedures
            Player.health -= damage;
            player.UpdateHealth();
            player.isInvulnerable = true;
            SoundManager.instance.PlaySingleVoice(Scream);

            //visual damage display
            Instantiate(player.particleOnHit, player.transform.position, Quaternion.identity);
        }
    }

    //when get hit, take damage
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Bolt"))
        {
            if(Player.enemiesStunned) //perk from former BJJ
            {
                // Each hit starts its own halt, so an earlier one can clear halted before a later
                // one ends.
                StartCoroutine(Halt());
            }
            hp -= player.bolt.damage;
            if(Player.boltsDOT) //perk from former streamer
            {
                // Poison stacks per hit: 11 ticks of 2 hp, the first at once, 22 hp over about 10
                // s.
                StartCoroutine(Poisoned());
            }
        }
    }

    //halt for a bit after hit
    IEnumerator Halt()
    {
        halted = true;
        yield return new WaitForSecondsRealtime(.75f);
        halted = false;
    }

    //damage over time
    IEnumerator Poisoned()
    {
        int duration = 0;
        while (duration <= 10)
        {
            hp -= 2;
            yield return new WaitForSecondsRealtime(1);
            duration++;
        }
    }

}
