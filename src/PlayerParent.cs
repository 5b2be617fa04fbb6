using UnityEngine;

/// <summary>
/// Holds a Player reference; no behaviour of its own.
/// </summary>
public class PlayerParent : MonoBehaviour
{
    public Player player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
