using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//behavior for a mini slime as an enemy, an added challenge wherein the player has to kill two slimes.
public class MiniSlime : EnemyParent
{
    public bool moving;
    public AudioClip clip;

    // Start is called before the first frame update
    void Start()
    {
        // Without hits, hp steps 110, 85, 60, 35, 10, once per half second, and the loop ends
        // there; bolt damage meanwhile comes off the same total.
        hp = 110;
        // Float Range is inclusive; no slowing perk or halt applies here.
        speed = Random.Range(0.5f, 1.5f);
        damage = 5;
        player = GameObject.Find("Player").GetComponent<Player>();
        StartCoroutine(MoveToPlayer());
        StartCoroutine(InvinsibleAtStart());
    }

    IEnumerator InvinsibleAtStart()
    {
        while (true)
        {
            hp -= 25;
            yield return new WaitForSecondsRealtime(.5f);
            if (hp <= 10)
            {
                break;
            }
        }
        
    }


    // Update is called once per frame
    void Update()
    {
        if (hp <= 0)
        {

            //no potion for mini slimes.

            SoundManager.instance.PlaySingleEfxLouder(clip);
            Destroy(gameObject);
        }

        if (moving)//the process of moving to player.
        {
            transform.position = Vector2.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
        }
    }

    //move in intervals, seems to work better with the 'wiggling' in slimes
    IEnumerator MoveToPlayer()
    {
        while (true)
        {
            // moving starts false, so it moves 0.6 s, then pauses 1.5 s, repeating.
            if (moving == true)
            {
                moving = !moving;
                yield return new WaitForSecondsRealtime(1.5f);
            }
            else
            {
                moving = !moving;
                yield return new WaitForSecondsRealtime(0.6f);
            }
        }
    }
}
