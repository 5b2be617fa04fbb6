using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//bolt script
public class Bolt : MonoBehaviour
{
    public int damage = 10;
    public GameObject explosionPrefab;//for the particles
    public static bool notColliding = false;//to let the player walk away without killing enemies
    public float boltSpeed;
    public Vector2 direction;
    public bool isPiercing; 
    public AudioClip impact;

    void Start()
    {

    }
    // Update is called once per frame
    //move along the bolt's direction
    void Update()
    {
        
        // Units per second along direction, in local space; a longer direction vector moves
        // faster.
        float translation = boltSpeed * Time.deltaTime;
        transform.Translate(direction * translation);
    }

    //destroy the bolt when it hits something other than the ignored tags
    private void OnTriggerEnter2D(Collider2D collision)
    {
       // Enemies apply their own damage; a piercing bolt only plays the sound and keeps flying.
       if(collision.CompareTag("Enemy") && Player.piercingBolts)
        {
            SoundManager.instance.PlaySingleEfx(impact);
        }
        else if ((collision.CompareTag("Projectile") && Player.piercingBolts))
        {
            //pass through - do nothing
        }
        else if( !collision.CompareTag("Player")  && !collision.CompareTag("RoomSpawnPoint") && !collision.CompareTag("EnemySpawner") && !collision.CompareTag("Key"))
        {
            // Enemies reach this when bolts don't pierce; the listed tags never stop a bolt.
            SoundManager.instance.PlaySingleEfx(impact);
            Destroy(gameObject);
            Debug.Log(collision.tag);
        }
        
    }

    //for only one bolt on screen at a time, so no sound is played twice
    IEnumerator NotColliding()
    {
        notColliding = true;
        yield return new WaitForSecondsRealtime(0.4f);
        notColliding = false;
    }

    //destroy the bolt when it hits a wall
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Solid contacts end the bolt, except a piercing bolt against an enemy.
        if (collision.gameObject.tag == "Enemy" && Player.piercingBolts)
        {
            Debug.Log("Piercing Test");
        }
        else
        {
            Destroy(gameObject);
            Debug.Log("Collision Detected");
        }
    }


    //destroy the bolt when it's off the screen
    void OnBecameInvisible()
    {
        // Fires once no camera renders it, so misses are removed.
        Destroy(gameObject);
    }
}
