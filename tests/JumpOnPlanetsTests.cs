/*
 * Plays the rocket scene: the rocket turns by itself, and Space launches it along its nose.
 * LaunchAt steps the engine until the nose points at a target and then presses Space. The tests
 * hop across two levels, crash into walls and check that the camera only follows forward.
 */
using System;
using UnityEngine;
using Xunit;

public class JumpOnPlanetsTests : Play
{
    static JumpOnPlanetsLevelmanager Start()
    {
        var game = (JumpOnPlanetsLevelmanager)JumpOnPlanetsScene.Build();
        Wait(0.5f);
        return game;
    }

    /// <summary>Waits until the rocket's nose points at the target, then launches it.</summary>
    static void LaunchAt(Vector3 target)
    {
        var rocket = GameObject.Find("rocket").transform;
        var nose = GameObject.Find("nose").transform;
        for (int frame = 0; frame < 60 * 20; frame++)
        {
            Vector3 heading = nose.position - rocket.position, wanted = target - rocket.position;
            // Gets the signed angle from heading to wanted with atan2 of the cross and dot
            // products: heading (1,0) and wanted (0,1) give π/2. The loop breaks once the angle is
            // under 0.03 rad, and the launch happens after 1200 steps in any case.
            double angle = Math.Atan2(heading.x * wanted.y - heading.y * wanted.x, heading.x * wanted.x + heading.y * wanted.y);
            if (Math.Abs(angle) < 0.03) break;
            Engine.Step();
        }
        Key(KeyCode.Space);
    }

    [Fact]
    public void HoppingToTheEndPlanetAndTheSunWins()
    {
        var game = Start();
        var camera = GameObject.Find("camera").transform;
        foreach (var level in new[] { new[] { "planet2", "planet3_end" }, new[] { "planet2", "sun" } })
            foreach (var planet in level)
            {
                LaunchAt(GameObject.Find(planet).transform.position);
                Wait(3);
                Assert.True(camera.position.x <= 8);
            }
        Assert.Equal(3, game.lifeHUD._currentLifes);
        Won(game, "End game good!");
    }

    [Fact]
    public void WallsCostLivesAndPutTheRocketBackUntilLost()
    {
        var game = Start();
        for (int life = 2; life >= 0; life--)
        {
            LaunchAt(new Vector3(0, 10, 0));
            Wait(1.5f);
            Assert.Equal(life, game.lifeHUD._currentLifes);
            if (life > 0) Assert.Equal("planet1", GameObject.Find("rocket").transform.parent.name);
        }
        Lost(game, "END GAME BAD");
    }

    [Fact]
    public void CameraOnlyFollowsForwardUpToMaxX()
    {
        Start();
        var follow = GameObject.Find("camera").GetComponent<CameraFollowRocket>();
        var probe = new GameObject("probe");
        follow.target = probe.transform;
        // Each probe x is shifted by the follow offset, so the expected value is the camera's own
        // x. The camera follows to 3 and 5, stays at 3 when the probe goes back to 1, and stops at
        // 8.
        foreach (var (x, expected) in new[] { (3f, 3f), (1f, 3f), (5f, 5f), (40f, 8f), (6f, 8f) })
        {
            probe.transform.position = new Vector3(x - follow.offset.x, 0, 0);
            Engine.Step();
            Assert.Equal(expected, follow.transform.position.x, 3);
        }
    }
}
