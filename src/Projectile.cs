using UnityEngine;

//projectile that is fired off by clouds
public class Projectile : MonoBehaviour
{
    private Vector2 direction;
    private float speed = 3;

    // Start is called before the first frame update
    void Start()
    {
        // Normalised, so speed stays 3 units per second at any angle.
        direction = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized;

    }

    // Update is called once per frame
    void Update()
    {
        float translation = speed * Time.deltaTime;
        transform.Translate(direction * translation);
    }

    //destroy on collision with anything but these, so they don't destory themselves
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Bolts and the Player also destroy it; it has no lifetime, so only contact removes it.
        if ( !collision.CompareTag("Enemy") && !collision.CompareTag("RoomSpawnPoint") && !collision.CompareTag("EnemySpawner"))
        {
            Destroy(gameObject);
            Debug.Log(collision.tag);
        }
    }
}
