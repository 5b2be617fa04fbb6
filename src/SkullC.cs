using UnityEngine;
using UnityEngine.Events;

//behavior for skull, a simple bounce in random directions
public class SkullC : EnemyParent
{
    private float xDirection;
    private float yDirection;
    public AudioClip clip;


    // Start is called before the first frame update
    void Start()
    {
        // Speed, hp and damage keep their serialized values; the perk subtracts 0.5 from that
        // speed.
        xDirection = Random.Range(-1f, 1f);
        yDirection = Random.Range(-1f, 1f);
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
            //numer affected by sage perk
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

            //vanilla number
            if (number < 2)
            {
                Instantiate(Potion, transform.position, Quaternion.identity);
            }

            SoundManager.instance.PlaySingleEfxLouder(clip);
            Destroy(gameObject);
        }



        if (halted == false)
        {
            //movement can be disabled for possible added behaviors
            transform.Translate(new Vector2(xDirection, yDirection) * speed * Time.deltaTime);
        }

    }

    void OnCollisionStay2D(Collision2D collision)
    {
        // Re-rolls every physics step while touching anything, until it drifts clear;
        // unnormalised, so speed varies.
        xDirection =  Random.Range(-1f, 1f);
        yDirection = Random.Range(-1f, 1f);
    }

}
