using UnityEngine;
using UnityEngine.SceneManagement;

public class StartEmpty : MonoBehaviour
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
            // Music starts before the load and keeps playing in Dungeon because the SoundManager
            // survives scene changes.
            SoundManager.instance.PlayMusic();
            SceneManager.LoadScene("Dungeon");
        }
    }
}
