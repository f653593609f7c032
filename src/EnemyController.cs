/*
 * Moves the object around a loop of waypoint transforms at moveSpeed. It starts on the first
 * waypoint and wraps back to it after the last. Awake stores the newest instance in a static
 * field.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    private bool isDead;

    public Transform[] waypoints;
    public float moveSpeed;
    private int wayPointIndex;



    public static EnemyController Instance;
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        transform.position = waypoints[wayPointIndex].transform.position;
    }
    // Update is called once per frame
    void Update()
    {
        if (!isDead)
        {
            Move();
        }
    }

    void Move()
    {
        transform.position = Vector2.MoveTowards(transform.position, waypoints[wayPointIndex].transform.position, moveSpeed * Time.deltaTime);

        // Within 0.2 units the target counts as reached and the next waypoint is chosen.
        if (Vector2.Distance(transform.position, waypoints[wayPointIndex].transform.position) < 0.2f)
        {
            wayPointIndex++;
        }

        if (wayPointIndex == waypoints.Length)
        {
            wayPointIndex = 0;
        }

    }
}
