/*
 * Moves an object around a looping path of waypoint positions copied at start, in one of two
 * roles. As a platform it enables its collider only while the player is more than distanceY above
 * it. A player standing on top is made its child, so the player rides along until contact ends. As
 * an enemy it skips the collider toggle and mirrors its x scale by which waypoint it is heading to
 * and by direction.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public bool enemy;

    public Transform[] waypoints;
    public Vector3[] waypoints_;
    public float moveSpeed;

    public float distanceY=1;

    private int wayPointIndex;

    private Transform player;
    private Collider2D collider_;
    private Vector3 localScale;

    //para cambiar la direccion del enemigo
    public bool direction = true;

    // Start is called before the first frame update
    void Start()
    {
        if (waypoints.Length>0)
        {
            // Positions are copied once, so moving the waypoint transforms later does not change
            // the path; with no transforms, Update never calls Move.
            waypoints_ = new Vector3[waypoints.Length];

            for (var i = 0; i < waypoints.Length; i++)
            {
                waypoints_[i] = waypoints[i].position;
            }
        }

        // Start requires an object tagged Player.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        collider_ = GetComponent<Collider2D>();
        if (enemy)
        {
            localScale = transform.localScale;
        }
        
       
    }

    // Update is called once per frame
    void Update()
    {
        if (waypoints.Length>0)
        {
            Move();
        }

        if (enemy)
        {
            
        }
        else
        {
            // With the platform at y 0 and distanceY 1, a player at y 1.5 enables the collider and
            // a player at 0.8 disables it, so the player passes through from below.
            if (player.transform.position.y > transform.position.y + distanceY)
            {
                collider_.enabled = true;
            }
            else
            {
                collider_.enabled = false;
            } 
        }
    }

    void Move() {
        transform.position = Vector2.MoveTowards(transform.position, waypoints_[wayPointIndex], moveSpeed * Time.deltaTime);

       //cambia la escala del objeto cuando el enemigo se detiene
        if (enemy)
        {
            // Heading to waypoint 0 uses the stored scale when direction is true and the mirrored
            // one otherwise; every other target does the opposite.
            if (wayPointIndex==0)
            {
               if (direction)
                {
                    transform.localScale = localScale;
                }
                else
                {
                    Vector3 mirroredScale = localScale;
                    mirroredScale.x = -localScale.x;
                    this.transform.localScale = mirroredScale;
                }
            }
         else
            {
               if (direction)
                {
                    Vector3 mirroredScale = localScale;
                    mirroredScale.x = -localScale.x;
                    this.transform.localScale = mirroredScale;
                }
                else
                {
                    transform.localScale = localScale;
                }
            }
        }
        if (Vector2.Distance(transform.position, waypoints_[wayPointIndex]) < 0.2f)
        {
            wayPointIndex++;
        }

        if (wayPointIndex == waypoints_.Length)
        {
            wayPointIndex = 0;
        }


    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Only a player whose centre is above the platform's centre is made its child.
            if (collision.transform.position.y>this.transform.position.y)
            {
                collision.transform.parent = transform;
            }        
        }
    }

    private void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.transform.parent = null;
        }
    }
}
