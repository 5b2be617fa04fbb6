using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Game over screen: Space returns to the start scene.
/// </summary>
public class GameOver : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            SceneManager.LoadScene("Start");
        }
    }
}
