using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

//in charge of interactive chest
public class Chest : MonoBehaviour
{
    public Animator animator;
    public Player player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Touching the player opens the chest, then removes it after one real-time second so the open
    /// animation can play.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            animator.SetBool("opened",true);
            StartCoroutine(Countdown());
        }
    }

    IEnumerator Countdown()
    {
        // Unaffected by Time.timeScale.
        yield return new WaitForSecondsRealtime(1);
        Destroy(gameObject);
    }
}
