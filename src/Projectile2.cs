using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//projectile that moves to a set point. Designed to be used by Dyes
public class Projectile2 : MonoBehaviour
{
    private float speed;
    /// <summary>
    /// A world point to fly to, not a direction; set before spawning.
    /// </summary>
    public Vector2 direction;
    // Start is called before the first frame update
    void Start()
    {
        speed = 3;
        StartCoroutine(DestroyProjectile());
    }

    // Update is called once per frame
    void Update()
    {
        // MoveTowards stops at the point, so the projectile then sits there until hit or timed
        // out.
        transform.position = Vector2.MoveTowards(transform.position, direction, speed * Time.deltaTime);//move in chosen direction, for the Dyes

    }

    IEnumerator DestroyProjectile()
    {
        // Removed after 6 s real time at most.
        yield return new WaitForSecondsRealtime(6);
        Destroy(gameObject);
    }

    //destroy on collision with anything but these, so they don't destory themselves
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Enemy") && !collision.CompareTag("RoomSpawnPoint") && !collision.CompareTag("EnemySpawner"))
        {
            Destroy(gameObject);
            Debug.Log(collision.tag);
        }
    }
}
