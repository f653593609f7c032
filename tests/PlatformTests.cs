/*
 * Tests check that the waypoint platform loops along its route, keeps its collider off until the
 * hero is above it, and carries the hero only between collision stay and exit messages. They also
 * check that a platform with no waypoints stays put, that an enemy's facing follows its direction
 * flag, and that the top-down player moves and fires toward the mouse.
 */
using UnityEngine;
using Xunit;

public class PlatformTests : SceneTest
{
    [Fact]
    public void PlatformLoopsItsStartRouteIsOneWayAndCarriesThePlayer()
    {
        Scenes.Load("nivel1");
        Transform platform = Scenes.platform.transform;
        Transform hero = Scenes.hero.transform;
        var collider = platform.GetComponent<Collider2D>();
        // From (4, 2) toward (7, 2) at 2 a second; the player stands below it.
        Engine.Run(1);
        // Starting at x 4 and moving at 2 a second, one second gives 4 + 2 = 6. The collider stays
        // off because the hero is below the platform.
        Assert.Equal(6, platform.position.x, 3);
        Assert.False(collider.enabled);
        // Back from 7, though the waypoints, its children, rode along.
        Engine.Run(1);
        Assert.InRange(platform.position.x, 5.5f, 5.7f);

        hero.position = new Vector3(5, 3.5f, 0);
        // The contact message is sent directly, with the hero at y 3.5 above the platform at y 2,
        // so the next frame turns the collider on.
        platform.gameObject.SendMessage("OnCollisionStay2D", new Collision2D(hero.gameObject));
        Engine.Frame();
        Assert.True(collider.enabled);
        Vector3 heroFrom = hero.position;
        Vector3 platformFrom = platform.position;
        Engine.Run(0.5f);
        // The hero's shift matches the platform's shift over the same half second, which shows the
        // hero is carried.
        Assert.Equal(platform.position.x - platformFrom.x, hero.position.x - heroFrom.x, 3);
        Assert.NotEqual(heroFrom, hero.position);

        platform.gameObject.SendMessage("OnCollisionExit2D", new Collision2D(hero.gameObject));
        heroFrom = hero.position;
        Engine.Run(0.5f);
        // After the exit message the hero is no longer moved, so its position stays exactly the
        // same.
        Assert.Equal(heroFrom, hero.position);
    }

    [Fact]
    public void PlatformWithoutWaypointsStaysAndIsOneWay()
    {
        Scenes.Load("nivel1");
        var still = new GameObject("still");
        still.transform.position = new Vector3(-10, 1, 0);
        var collider = still.AddComponent<BoxCollider2D>();
        still.AddComponent<MovingPlatform>().waypoints = new Transform[0];
        Engine.Run(0.5f);
        // The hero is not above this platform at (-10, 1), so its collider stays off.
        Assert.False(collider.enabled);
        Scenes.hero.transform.position = new Vector3(-10, 2.5f, 0);
        Engine.Run(0.5f);
        Assert.True(collider.enabled);
        // An empty waypoint array leaves the platform where it was placed.
        Assert.Equal(new Vector3(-10, 1, 0), still.transform.position);
    }

    [Fact]
    public void EnemyMirrorsByTheLegItIsOn()
    {
        Scenes.Load("nivel1");
        MovingPlatform enemy = Scenes.enemyPlatform;
        Assert.Equal(1, enemy.transform.localScale.x);
        // From (-5, 0) to the first waypoint (-8, 0) at 1.5 a second, then on toward (-3, 0).
        Engine.Run(2.1f);
        Assert.Equal(-1, enemy.transform.localScale.x);
        enemy.direction = false;
        Engine.Frame();
        // Setting the flag alone restores the scale, so facing follows the direction flag rather
        // than the position.
        Assert.Equal(1, enemy.transform.localScale.x);
    }

    [Fact]
    public void TopDownPlayerWalksAndShootsTowardTheClick()
    {
        Scenes.Load("disparos");
        PlayerController player = Scenes.shooter;
        // In units a second, whatever the frame time.
        float speed = player.moveForce;
        Input.Press(KeyCode.W);
        Input.Press(KeyCode.A);
        Engine.Frame();
        Vector2 velocity = player.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(-speed, velocity.x, 3);
        // Pressing W and A together gives each axis the full speed, without normalising the
        // diagonal.
        Assert.Equal(speed, velocity.y, 3);

        player.transform.position = new Vector3(1, 1, 0);
        int count = Engine.objects.Count;
        // The world point (5, 5) on a 1920x1080 screen with orthographicSize 5.
        Input.mousePosition = new Vector3(1500, 1080, 0);
        Input.Press(KeyCode.Mouse0);
        Engine.Frame();
        Assert.Equal(count + 1, Engine.objects.Count);
        // The spawned bullet is the one object added, so it is the last one in the list.
        GameObject bullet = Engine.objects[^1];
        Assert.NotNull(bullet.GetComponent<BulletController>());
        Assert.Equal(player.transform.position, bullet.transform.position);
        velocity = bullet.GetComponent<Rigidbody2D>().velocity;
        speed = player.bulletSpeed;
        // Aiming from (1, 1) to (5, 5) gives the direction (4, 4), so each axis gets speed / √2.
        Assert.Equal(speed / System.MathF.Sqrt(2), velocity.x, 3);
        Assert.Equal(speed / System.MathF.Sqrt(2), velocity.y, 3);
        // The prefab itself is never given a velocity; only the spawned copy moves.
        Assert.Equal(Vector2.zero, player.bulletObj.GetComponent<Rigidbody2D>().velocity);
    }
}
