/*
 * Checks the splash's timing, the menu's Quit and Play, the background's scale, the camera's
 * following, the enemy's patrol and the Looper's scroll against numbers worked out from the
 * scenes' settings. Each test loads the scene it needs through Scenes.Load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
    [Fact]
    public void SplashLoadsTheMenuEightSecondsAfterItStarts()
    {
        Scenes.Load("intro");
        // Load leaves Time.time at 0.04 s, when the splash's scripts started; 399 more frames
        // reach 8.02 s, still short of eight seconds on, and the next two frames pass it.
        Engine.Run(7.98f);
        Assert.Equal("intro", Engine.loadedScene);
        Engine.Run(0.04f);
        Assert.Equal("menu", Engine.loadedScene);
    }

    [Fact]
    public void MenuQuitsAndPlaysTheSceneItNames()
    {
        Scenes.Load("menu");
        Scenes.menu.Quit();
        Assert.True(Engine.quit);
        Scenes.menu.Play("nivel1");
        Engine.Frame();
        Assert.Equal("nivel1", Engine.loadedScene);
    }

    [Fact]
    public void BackgroundFillsTheScreen()
    {
        Screen.width = 1920;
        Screen.height = 1080;
        Scenes.Load("intro");
        Vector3 scale = Scenes.background.transform.localScale;
        // The two scales keep the screen's 1920 by 1080 ratio: 12.5 × 1920 / 1080 ≈ 22.22.
        Assert.Equal(22.22, scale.x, 2);
        Assert.Equal(12.5, scale.y, 3);
        Assert.Equal(0, scale.z);
    }

    [Fact]
    public void CameraFollowsThePlayerUntilTold()
    {
        Scenes.Load("nivel1");
        Transform camera = Scenes.cameraFollow.transform;
        Scenes.hero.transform.position = new Vector3(3, 1, 0);
        Engine.Frame();
        Assert.Equal(new Vector3(3, 3.5f, -10), camera.position);
        Scenes.cameraFollow.followPlayer = false;
        Scenes.hero.transform.position = new Vector3(6, 1, 0);
        Engine.Frame();
        Assert.Equal(new Vector3(3, 3.5f, -10), camera.position);
    }

    [Fact]
    public void EnemyWalksItsWaypointsInALoop()
    {
        Scenes.Load("disparos");
        Transform enemy = Scenes.enemy.transform;
        Assert.Equal(new Vector3(2, 3, 0), enemy.position);
        // Fifty frames at moveSpeed 2 × 0.02 s move it 2 units, from x 2 to 4.
        Engine.Run(1);
        Assert.Equal(4, enemy.position.x, 3);
        // Reaches (6, 3) within 0.2 after another 0.9 s, then heads back.
        Engine.Run(1.5f);
        Assert.InRange(enemy.position.x, 4.5f, 4.8f);
    }

    [Fact]
    public void LooperScrollsTheTextureAlongItsAxis()
    {
        var cases = new[]
        {
            (axis: Looper.Axis.X, forward: true, expected: new Vector2(0.1f, 0)),
            (axis: Looper.Axis.X, forward: false, expected: new Vector2(-0.1f, 0)),
            (axis: Looper.Axis.y, forward: true, expected: new Vector2(0, 0.1f)),
            (axis: Looper.Axis.y, forward: false, expected: new Vector2(0, -0.1f)),
        };
        var materials = cases.Select(c =>
        {
            var background = new GameObject();
            var looper = background.AddComponent<Looper>();
            looper.speedX = 0.1f;
            looper.axis = c.axis;
            looper.moveForward = c.forward;
            return background.AddComponent<Renderer>().material;
        }).ToList();
        // Fifty frames of 0.02 s: at speedX 0.1, each offset reaches 0.1, with the sign and axis
        // of its case.
        Engine.Run(1);
        for (int i = 0; i < cases.Length; i++)
        {
            Vector2 offset = materials[i].GetTextureOffset("_MainTex");
            Assert.Equal(cases[i].expected.x, offset.x, 3);
            Assert.Equal(cases[i].expected.y, offset.y, 3);
        }
    }
}
