using UnityEngine;
using UnityEngine.SceneManagement;

public class VictoryEmpty : MonoBehaviour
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
            // Back to the title scene, where space starts Dungeon again.
            SceneManager.LoadScene("Start");
        }
    }
}
