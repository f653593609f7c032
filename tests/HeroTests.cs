/*
 * Runs the hero of level one through running, jumping, wall-clinging, teleporting, dying and the
 * final exit. The constructor loads a fresh nivel1, and xUnit builds a new instance for each test,
 * so every test starts with the hero at the origin. Keys go in through Input and contacts through
 * SendMessage; results are read from velocity, gravityScale, the Animator and the hero's fields.
 */
using UnityEngine;
using Xunit;

public class HeroTests : SceneTest
{
    readonly GorditoController hero;
    readonly Rigidbody2D body;
    readonly Animator animator;

    public HeroTests()
    {
        Scenes.Load("nivel1");
        hero = Scenes.hero;
        body = hero.GetComponent<Rigidbody2D>();
        animator = hero.GetComponent<Animator>();
    }

    /// <summary>
    /// The tests expect 1 while running right, 6 running left, 5 idle after running left, 4 on the
    /// wall and 10 dead.
    /// </summary>
    int State => animator.GetInteger("State");

    void Touch(Collider2D trigger) => hero.gameObject.SendMessage("OnTriggerEnter2D", trigger);

    [Fact]
    public void RunsEasingInAndIdlesFacingTheWayHeRan()
    {
        Input.Press(KeyCode.D);
        // Each frame closes a fifth of the gap to moveForce: 0.2, then 0.2 + 0.8 × 0.2 = 0.36,
        // then 0.36 + 0.64 × 0.2 = 0.488.
        foreach (var share in new[] { 0.2, 0.36, 0.488 })
        {
            Engine.Frame();
            Assert.Equal(share * hero.moveForce, body.velocity.x, 3);
            Assert.Equal(1, State);
        }
        Input.Release(KeyCode.D);
        Input.Press(KeyCode.A);
        Engine.Run(0.5f);
        Assert.Equal(6, State);
        Input.Release(KeyCode.A);
        Engine.Run(0.5f);
        Assert.InRange(body.velocity.x, -0.1f, 0);
        Assert.Equal(5, State);
    }

    [Fact]
    public void JumpLastsJumpTimeWhileSpaceIsHeld()
    {
        Input.Press(KeyCode.Space);
        Engine.Frame();
        Assert.Equal(new Vector2(0, hero.jumpForce), body.velocity);
        // After 16 frames, 0.32 s after the press, he is still inside jumpTime 0.35; five more
        // frames, to 0.42 s, take him past it.
        Engine.Run(0.3f);
        Assert.True(hero.isJumping);
        Engine.Run(0.1f);
        Assert.False(hero.isJumping);

        // The stub's Rigidbody2D moves nothing by its velocity, so the hero is still on the ground
        // and can jump again.
        Input.Release(KeyCode.Space);
        Engine.Frame();
        Input.Press(KeyCode.Space);
        Engine.Run(0.1f);
        Assert.True(hero.isJumping);
        Input.Release(KeyCode.Space);
        Engine.Frame();
        Assert.False(hero.isJumping);
    }

    [Fact]
    public void ClingsToAWallAndJumpsOffIt()
    {
        // The wall check sits at x 9.55, 0.05 from the wall's face at 9.5 and inside its 0.1
        // radius; at y 5 the ground checks are far above the ground.
        hero.transform.position = new Vector3(9.05f, 5, 0);
        Input.Press(KeyCode.D);
        Engine.Frame();
        Assert.True(hero.isTouchingWall);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(hero.gravity / 5, body.gravityScale);
        Assert.True(animator.GetBool("isSlidding"));
        Assert.Equal(4, State);
        // Sliding down, as the physics would have him: the velocity is zeroed on first contact only.
        body.velocity = new Vector2(0, -1);
        Engine.Frame();
        Assert.Equal(-1, body.velocity.y);

        Input.Release(KeyCode.D);
        Engine.Frame();
        Assert.Equal(hero.gravity, body.gravityScale);

        Input.Press(KeyCode.D);
        Engine.Frame();
        Input.Press(KeyCode.Space);
        Engine.Frame();
        // With jumpForce 5 this is (-20, 5), away from the wall on his right.
        Assert.Equal(new Vector2(-4 * hero.jumpForce, hero.jumpForce), body.velocity);
        Input.Release(KeyCode.Space);
        Engine.Run(0.3f);
        Assert.False(hero.direction);
        Assert.Equal(-hero.moveForce, body.velocity.x);
        Engine.Run(0.2f);
        Assert.True(hero.direction);
    }

    [Fact]
    public void TeleportsThroughAnExitWhichBecomesTheRespawnPoint()
    {
        Vector3 target = Scenes.exit.GetComponent<TeleportPos>().teleportPos.position;
        var renderer = hero.GetComponent<Renderer>();
        Touch(Scenes.exit);
        Assert.False(renderer.enabled);
        Assert.False(body.simulated);
        Assert.True(hero.teleportParticle.activeSelf);
        Assert.False(Scenes.exit);
        // One frame carries him 20 × 0.02 = 0.4 units nearer: from (0, 0) to the target (14, 0),
        // the distance goes from 14 to 13.6.
        float distance = Vector3.Distance(hero.transform.position, target);
        Engine.Frame();
        Assert.Equal(distance - 20 * Time.deltaTime, Vector3.Distance(hero.transform.position, target), 3);
        while (Vector3.Distance(hero.transform.position, target) >= 0.3f)
        {
            Assert.False(renderer.enabled);
            Engine.Frame();
        }
        Assert.True(renderer.enabled);
        Assert.True(body.simulated);
        Assert.False(body.isKinematic);
        Assert.False(hero.teleportParticle.activeSelf);

        // Dying now must respawn him at the exit's target, not at the start.
        hero.transform.position = Scenes.damage.transform.position;
        Touch(Scenes.damage);
        Engine.Run(2.02f);
        Assert.Equal(target, hero.transform.position);
    }

    [Fact]
    public void DiesOnDamageAndRespawnsAtTheStartFacingRight()
    {
        Vector3 start = hero.transform.position;
        // He faces left first, so facing right after the respawn shows the reset.
        Input.Press(KeyCode.A);
        Engine.Frame();
        Input.Release(KeyCode.A);
        hero.transform.position = Scenes.damage.transform.position;
        Touch(Scenes.damage);
        body.velocity = new Vector2(3, 3);
        Engine.Frame();
        Assert.Equal(10, State);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(0, body.gravityScale);
        Assert.True(hero.bloodParticle.activeSelf);
        // The frame after the touch plus 98 more make 1.98 s, and he is still dead; two more
        // frames, 2.02 s after the touch, bring the respawn.
        Engine.Run(1.96f);
        Assert.Equal(10, State);
        Engine.Run(0.04f);
        Assert.Equal(start, hero.transform.position);
        Assert.True(hero.direction);
        Assert.Equal(hero.gravity, body.gravityScale);
        Assert.False(hero.bloodParticle.activeSelf);
    }

    [Fact]
    public void FinalExitStopsTheCameraThenLoadsTheCredits()
    {
        Touch(Scenes.exitFinish);
        Assert.False(hero.GetComponent<Renderer>().enabled);
        Assert.False(Scenes.exitFinish);
        Engine.Run(2.98f);
        Assert.True(Scenes.cameraFollow.followPlayer);
        Engine.Run(0.04f);
        Assert.False(Scenes.cameraFollow.followPlayer);
        Engine.Run(1.96f);
        Assert.Equal("nivel1", Engine.loadedScene);
        Engine.Run(0.04f);
        Assert.Equal("creditos", Engine.loadedScene);
    }
}
