/*
 * Sets the body's velocity from the horizontal and vertical axes each frame. On a left mouse click
 * it spawns bulletObj at the object and sends it toward the clicked world point at bulletSpeed.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private Rigidbody2D body2D;
    public float moveForce;
    private float velX;
    private float velY;
    

    public GameObject bulletObj;
    public float bulletSpeed;
    
    // Start is called before the first frame update
    void Start()
    {
        body2D = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {


        velX = Input.GetAxis("Horizontal") * moveForce;
        velY = Input.GetAxis("Vertical") * moveForce;
        body2D.velocity = new Vector2(velX, velY);


        if (Input.GetMouseButtonDown(0))
        {
            Vector2 mouseToWorld = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            Vector2 playerPosition = new Vector2(transform.position.x, transform.position.y);
            Vector2 direction = mouseToWorld - playerPosition;
            // Normalizing makes the bullet speed bulletSpeed whatever the click distance; a click
            // on the player's own position gives a zero vector and so a motionless bullet.
            direction.Normalize();
            var bulletA = Instantiate(bulletObj, transform.position, Quaternion.identity);
            bulletA.GetComponent<Rigidbody2D>().velocity = direction * bulletSpeed;
        }
    }
}
