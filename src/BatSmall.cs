using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//behavior for a bat that moves in a random direction, changing it every few seconds.
public class BatSmall : EnemyParent
{
    public float xDirection;
    public float yDirection;
    public AudioClip clip;
    // Start is called before the first frame update
    void Start()
    {
        hp = 10;
        speed = 3;
        StartCoroutine(ChangeDirection());
        damage = 10;
        player = GameObject.Find("Player").GetComponent<Player>();
        if (Player.slowerEnemies) //for perk of sage
        {
            // With the perk, speed drops from 3 to 2.5.
            speed -= .5f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(hp <= 0)
        {
            //small chance to drop a potion, higher if the player has perk
            int number;
            if (Player.morePotions)//chance for perk
            {
                // Range max is exclusive: number < 2 is 2 of 15 values (about 13%) with the perk,
                // else 2 of 20 (10%).
                number = Random.Range(0, 15);
            }
            else
            {
                number = Random.Range(0, 20);
            }
            
            if (number < 2)//normal chance
            {
                Instantiate(Potion, transform.position, Quaternion.identity);
            }


            //the calls of the death sound and object destruction
            SoundManager.instance.PlaySingleEfxLouder(clip);
            // Destroy takes effect after this frame, so the movement below still runs once.
            Destroy(gameObject);
        }


        if (halted == false) //movement can be disabled by external classes
        {
            //move
            transform.Translate(new Vector2(xDirection, yDirection) * speed * Time.deltaTime);
        }
    }

    //coroutine to change direction
    IEnumerator ChangeDirection()
    {
        while (true)
        {
            // Components are not normalised, so actual speed ranges from near 0 to about 1.41 ×
            // speed on diagonals.
            xDirection = Random.Range(-1f, 1f);
            yDirection = Random.Range(-1f, 1f);
            yield return new WaitForSecondsRealtime(2);
        }
    }

  

}
