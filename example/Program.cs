// Does the part of Unity's player: loads the scenes, runs the frames and plays the game through,
// with the keyboard, the mouse and the physics' contacts given by hand.
using System;
using UnityEngine;

// Plays the game through in one run, printing a line stamped with Time.time after each step: the
// splash hands over to the menu, and Play opens level one, where the hero runs, jumps, wall-jumps,
// teleports, dies, respawns and leaves by the final exit; then come the shooting scene and the
// menu's Quit. Keys stay held from Input.Press to Input.Release, and contacts go in by
// SendMessage. Scenes.Register must run first, since every load looks up its builder.
Scenes.Register();
Screen.width = 1920;
Screen.height = 1080;

Scenes.Load("intro");
Say($"loaded intro; background scaled to {Scenes.background.transform.localScale}");
while (Engine.loadedScene == "intro")
{
    Engine.Frame();
}
Say($"the splash loaded {Engine.loadedScene}");

Scenes.menu.Play("nivel1");
// The first frame swaps the scene in at its end; the second runs the new scripts' Awake and Start.
Engine.Frame();
Engine.Frame();
Say($"Play loaded {Engine.loadedScene}");
var hero = Scenes.hero;
var body = hero.GetComponent<Rigidbody2D>();
var animator = hero.GetComponent<Animator>();
var camera = Scenes.cameraFollow.transform;
Hero("stands at the start");

Input.Press(KeyCode.D);
Engine.Run(0.2f);
Hero("runs right");
Input.Release(KeyCode.D);
Input.Press(KeyCode.Space);
Engine.Frame();
Hero("jumps");
Engine.Run(0.4f);
Input.Release(KeyCode.Space);
Engine.Frame();
Hero($"ends the jump, isJumping {hero.isJumping}");

// This puts the hero beside the wall, whose box spans x 9.5 to 10.5: the wall check 0.5 to his
// right sits at 9.55, 0.05 from the face and inside its 0.1 radius.
hero.transform.position = new Vector3(9.05f, 5, 0);
Input.Press(KeyCode.D);
Engine.Frame();
Hero($"clings to the wall, isTouchingWall {hero.isTouchingWall}");
Input.Press(KeyCode.Space);
Engine.Frame();
Hero("wall-jumps");
Input.Release(KeyCode.Space);
Input.Release(KeyCode.D);
Engine.Run(0.4f);

hero.gameObject.SendMessage("OnTriggerEnter2D", Scenes.exit);
Hero("touches the exit and is hidden");
while (!hero.GetComponent<Renderer>().enabled)
{
    Engine.Frame();
}
Hero("arrives at the exit's target");

hero.transform.position = Scenes.damage.transform.position;
hero.gameObject.SendMessage("OnTriggerEnter2D", Scenes.damage);
Engine.Frame();
Hero("touches the damage and dies");
Engine.Run(2);
Hero("respawns");

hero.transform.position = Scenes.exitFinish.transform.position;
hero.gameObject.SendMessage("OnTriggerEnter2D", Scenes.exitFinish);
while (Scenes.cameraFollow.followPlayer)
{
    Engine.Frame();
}
Say($"the camera stops following at {camera.position}");
while (Engine.loadedScene == "nivel1")
{
    Engine.Frame();
}
Say($"loaded {Engine.loadedScene}");

Scenes.Load("disparos");
var shooter = Scenes.shooter.GetComponent<Rigidbody2D>();
Input.Press(KeyCode.W);
Input.Press(KeyCode.D);
Engine.Frame();
Say($"the top-down player walks, velocity {shooter.velocity}");
Input.Release(KeyCode.W);
Input.Release(KeyCode.D);
// Read through ScreenToWorldPoint of the camera at (0, 0, -10) with orthographicSize 5, each pixel
// is 10 / 1080 units from the centre (960, 540), so these clicks map to world x, y (5, 5) and (-5,
// 0).
foreach (var click in new[] { new Vector3(1500, 1080, 0), new Vector3(420, 540, 0) })
{
    Input.mousePosition = click;
    Input.Press(KeyCode.Mouse0);
    Engine.Frame();
    Input.Release(KeyCode.Mouse0);
    // Instantiate adds the clone at the end of Engine.objects.
    var bullet = Engine.objects[^1];
    Say($"click at {click}: {bullet.name} at {bullet.transform.position}, velocity {bullet.GetComponent<Rigidbody2D>().velocity}");
}
Engine.Run(1);
Say($"the enemy patrols, at {Scenes.enemy.transform.position}");

Scenes.Load("menu");
Scenes.menu.Quit();
Say($"Quit: the application quits {Engine.quit}");

void Hero(string what) => Say($"the hero {what}: at {hero.transform.position}, velocity {body.velocity}, State {animator.GetInteger("State")}, gravityScale {body.gravityScale:0.##}; camera at {camera.position}");

void Say(string line) => Console.WriteLine($"{Time.time,5:0.00} s  {line}");
