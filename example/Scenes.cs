/*
 * Builds each scene in code. Register maps every scene name to a builder, and Engine runs that
 * builder when a load takes effect. The builder creates the objects, attaches the scripts, sets
 * their fields and keeps the driven ones in static fields. A field is replaced only when its own
 * scene is built again, so after another load it still holds a destroyed object, which tests as
 * false.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's scenes, built in code with the scripts attached and their fields set as the editor
/// would. The objects that the play-through and the tests drive are kept here.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Every Box goes on this layer, and whatIsGround is 1 &lt;&lt; 8 = 256, so the hero's ground
    /// and wall checks find boxes and never the triggers, which stay on layer 0.
    /// </summary>
    const int groundLayer = 8;
    public static BgScaler background;
    public static MenuController menu;
    public static CameraFollow cameraFollow;
    public static GorditoController hero;
    public static Collider2D exit;
    public static Collider2D damage;
    public static Collider2D exitFinish;
    public static MovingPlatform platform;
    public static MovingPlatform enemyPlatform;
    public static PlayerController shooter;
    public static EnemyController enemy;

    public static void Register()
    {
        Engine.scenes["intro"] = Intro;
        Engine.scenes["menu"] = () => menu = new GameObject("menu").AddComponent<MenuController>();
        Engine.scenes["nivel1"] = Nivel1;
        // Empty, but registered so that LoadScene accepts the name; an unregistered name is only
        // logged.
        Engine.scenes["creditos"] = () => { };
        Engine.scenes["disparos"] = Disparos;
    }

    // Loads the scene at the end of one frame and starts it in the next.
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    static void Intro()
    {
        MainCamera();
        var backgroundObject = new GameObject("background");
        backgroundObject.AddComponent<Renderer>();
        background = backgroundObject.AddComponent<BgScaler>();
        var looper = backgroundObject.AddComponent<Looper>();
        looper.speedX = 0.1f;
        new GameObject("splash").AddComponent<AutoLoadScene>().nameMenu = "menu";
    }

    static void Nivel1()
    {
        cameraFollow = MainCamera().gameObject.AddComponent<CameraFollow>();
        // The top face is at y -0.5: the hero starts at the origin, so his ground checks, 0.5
        // below him, touch it.
        Box("ground", 0, -1, 80, 1);
        Box("wall", 10, 5, 1, 6);

        var body = new GameObject("Gordito") { tag = "Player" };
        body.AddComponent<Animator>();
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Renderer>();
        hero = body.AddComponent<GorditoController>();
        hero.particle_ = body.AddComponent<ParticleSystem>();
        // Point sets the position before the parent, and setting a parent keeps the world
        // position, so these offsets hold only because the body sits at the origin; as children
        // they then move with it.
        hero.groundCheck1 = Point(-0.25f, -0.5f, body.transform);
        hero.groundCheck2 = Point(0.25f, -0.5f, body.transform);
        hero.wallCheck = Point(0.5f, 0, body.transform);
        hero.wallCheck2 = Point(-0.5f, 0, body.transform);
        hero.groundRadius = hero.wallRadius = 0.1f;
        hero.teleportParticle = Point(0, 0, body.transform).gameObject;
        hero.bloodParticle = Point(0, 0, body.transform).gameObject;
        hero.whatIsGround = 1 << groundLayer;
        hero.moveForce = 5;
        hero.jumpForce = 5;
        hero.jumpTime = 0.35f;
        cameraFollow.player = body;

        exit = Trigger("exit", 3);
        exit.gameObject.AddComponent<TeleportPos>().teleportPos = Point(14, 0);
        damage = Trigger("damage", 17);
        exitFinish = Trigger("exitFinish", 20);
        exitFinish.gameObject.AddComponent<TeleportPos>().teleportPos = Point(30, 0);

        platform = Box("platform", 4, 2, 2, 0.5f).gameObject.AddComponent<MovingPlatform>();
        platform.moveSpeed = 2;
        // The waypoints ride on the platform, as the editor often leaves them.
        platform.waypoints = new[] { Point(4, 2, platform.transform), Point(7, 2, platform.transform) };

        // Tagged "damage" like the one at x 17, but the damage field keeps only that one; this
        // trigger rides its platform between x -8 and -3.
        enemyPlatform = Trigger("damage", -5).gameObject.AddComponent<MovingPlatform>();
        enemyPlatform.enemy = true;
        enemyPlatform.moveSpeed = 1.5f;
        enemyPlatform.waypoints = new[] { Point(-8, 0), Point(-3, 0) };
    }

    static void Disparos()
    {
        MainCamera();
        // The GameObject constructor puts the prefab in Engine.objects, which is why it is removed
        // below: no frame runs its scripts, no scene change destroys it, and only its Instantiated
        // copies join the scene.
        var bullet = new GameObject("bullet");
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<BulletController>();
        // A prefab is an asset, not an object of the scene.
        Engine.objects.Remove(bullet);

        var player = new GameObject("player") { tag = "Player" };
        player.AddComponent<Rigidbody2D>();
        shooter = player.AddComponent<PlayerController>();
        shooter.moveForce = 6;
        shooter.bulletSpeed = 10;
        shooter.bulletObj = bullet;

        enemy = new GameObject("enemy").AddComponent<EnemyController>();
        enemy.moveSpeed = 2;
        enemy.waypoints = new[] { Point(2, 3), Point(6, 3) };
    }

    static Camera MainCamera()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        return camera.AddComponent<Camera>();
    }

    static Transform Point(float x, float y, Transform parent = null)
    {
        var point = new GameObject("point").transform;
        point.position = new Vector3(x, y, 0);
        point.parent = parent;
        return point;
    }

    static BoxCollider2D Box(string name, float x, float y, float width, float height)
    {
        var box = new GameObject(name) { layer = groundLayer };
        box.transform.position = new Vector3(x, y, 0);
        var collider = box.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        return collider;
    }

    static Collider2D Trigger(string tag, float x)
    {
        // Name and tag are both the argument; the box keeps the default size of 1 by 1 and layer
        // 0.
        var trigger = new GameObject(tag) { tag = tag };
        trigger.transform.position = new Vector3(x, 0, 0);
        return trigger.AddComponent<BoxCollider2D>();
    }
}
