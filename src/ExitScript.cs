using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Exit door that hands itself to the enemy spawner of the room it overlaps.
/// </summary>
public class ExitScript : MonoBehaviour
{
    public EnemySpawner spawner;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    IEnumerator DisableCollider()
    {
        yield return new WaitForSecondsRealtime(1f);
        GetComponent<Collider2D>().enabled = false;
    }
    public void Unblock()
    {
        // Collider re-enabled so the player can touch the exit; EnemySpawner turns it off when a
        // fight starts.
        GetComponent<Collider2D>().enabled = true;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("EnemySpawner"))
        {
            spawner = collision.gameObject.GetComponent<EnemySpawner>();
            spawner.exit = this;
        }
    }
}
