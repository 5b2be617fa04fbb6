using UnityEngine;

/// <summary>
/// Holds a room prefab and a room count; no behaviour of its own.
/// </summary>
public class RoomGenerator : MonoBehaviour
{
    public GameObject room;
    public int amountRooms;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
