using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//destroys empty rooms if they spawn on top of an actual room
public class DestroyerRooms : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(MoveSlightly());
    }

    IEnumerator MoveSlightly()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        // Moves one unit up in local space after half a second, so Empty objects it newly overlaps
        // raise trigger events too.
        gameObject.transform.Translate(Vector2.up);
    }


    void OnTriggerEnter2D(Collider2D collision)
    {
        // Only Empty-tagged objects are removed; other overlapped rooms stay.
        if (collision.CompareTag("Empty"))
        {
            Destroy(collision.gameObject);
            Debug.Log("Empty collided with killer");
        }
    }
    //destroy on trigger enter works, but doesn't delete all of them. Calling this again helps get ones it missed
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Empty"))
        {
            Destroy(collision.gameObject);
            Debug.Log("Empty collided with killer");
        }
    }
}
