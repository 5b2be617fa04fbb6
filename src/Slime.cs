using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

//behavior for slime enemy
public class Slime : EnemyParent
{
    public bool moving; //for the wiggling behavior
    public GameObject miniSlime;
    public AudioClip clip;

    // Start is called before the first frame update
    void Start()
    {
        // The coroutine flips this to false as it starts, so the slime first waits 1 s, then moves
        // 0.6 s.
        moving = true;
        hp = 10;
        speed = 4;
        damage = 10;
        player = GameObject.Find("Player").GetComponent<Player>();
        if (Player.slowerEnemies) //for perk of sage
        {
            // 4 becomes 3.5 with the perk.
            speed -= .5f;
        }
        StartCoroutine(MoveToPlayer());
    }

    // Update is called once per frame
    void Update()
    {
        if (hp <= 0)
        {
            //chance to drop a potion - sage perk modifies it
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

            //bud behavior
            int numberOfMinis = Random.Range(1, 3);
            // Exclusive max, so 1 or 2 mini slimes.
            for (int i = 0; i < numberOfMinis; i++)
            {
                // The same offset on both axes puts minis 0 to 1 unit up and right, along a
                // diagonal.
                float translation = Random.Range(0f, 1f);
                Instantiate(miniSlime, new Vector2(transform.position.x + translation, transform.position.y + translation), Quaternion.identity);
            }
                


            //death sound and destory call
            SoundManager.instance.PlaySingleEfxLouder(clip);
            Destroy(gameObject);
        }


        
        if (moving && halted == false) //for changing direction - the wiggle effect
        {
            transform.position = Vector2.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
        }
    }

    //stop and start movement to wiggle.
    IEnumerator MoveToPlayer()
    {
        while (true)
        {
            if (moving == true)
            {
                moving = !moving;
                yield return new WaitForSecondsRealtime(1);
            }
            else
            {
                moving = !moving;
                yield return new WaitForSecondsRealtime(0.6f);
            }
        }
    }
}
