using UnityEngine;

/// <summary>
/// Marker component for potion pickups; Player detects these by tag.
/// </summary>
public class Potion : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
