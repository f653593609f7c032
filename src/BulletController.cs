using UnityEngine;

/// <summary>
/// Has no behaviour of its own and does nothing each frame.
/// </summary>
public class BulletController : MonoBehaviour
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
