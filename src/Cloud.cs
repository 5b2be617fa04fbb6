using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//a cloud that drifts around and regularly shoots projectiles in random directions
//inherits the enemy parent class
public class Cloud : EnemyParent
{
    public float xDirection;
    public float yDirection;
    public Projectile projectile;
    public AudioClip clip;


    // Start is called before the first frame update
    void Start()
    {
        hp = 10;
        player = GameObject.Find("Player").GetComponent<Player>();
        speed = 4;
        StartCoroutine(ChangeDirection());
        StartCoroutine(ShootProjectile());
        damage = 10;
        if (Player.slowerEnemies)
        {
            // With the perk, speed drops from 4 to 3.5.
            speed -= .5f;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (hp <= 0)
        {
            //chance to drop a potion - can be modified with perk from sage
            int number;
            if (Player.morePotions)
            {
                // Exclusive max: 2 of 15 values (about 13%) drop a potion with the perk, 2 of 20
                // (10%) without.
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

            //death sound and call to destroy
            SoundManager.instance.PlaySingleEfx(clip);
            Destroy(gameObject);
        }



        if (halted == false)
        {
            //movement can be disabled, which is what this is for
            transform.Translate(new Vector2(xDirection, yDirection) * speed * Time.deltaTime);
        }
    }



    //change direction every 2 seconds
    IEnumerator ChangeDirection()
    {
        while (true)
        {
            xDirection = Random.Range(-1f, 1f);
            // Not normalised, so drift speed varies with the vector's length.
            yDirection = Random.Range(-1f, 1f);
            yield return new WaitForSecondsRealtime(2);
        }
    }

    /// <summary>
    /// First shot after 1.5 s, then every 1.5 s; halted doesn't pause it, and each projectile picks
    /// its own direction.
    /// </summary>
    IEnumerator ShootProjectile()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(1.5f);

            Instantiate(projectile, transform.position, Quaternion.identity);
            
        }
    }
}
