using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public GameObject player;
    public bool followPlayer= true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (followPlayer)
        {
            // The fixed z of -10 keeps the camera in front of the sprites. The view is centred 2.5
            // units above the player.
            transform.position = new Vector3(player.transform.position.x, player.transform.position.y + 2.5f, -10);
        }
    }
}
