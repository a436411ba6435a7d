/*
 * Plays the robot shooter by moving, hovering and clicking through the engine's input calls. It
 * checks that the game's cursor texture shows except over the xButton and that the camera follows
 * the mouse to the scene's corners. It also checks that clicking every robot wins, and that a
 * robot walks its points in order with the matching sprite and facing.
 */
using UnityEngine;
using Xunit;

public class ShootRobotsInLabyrinthTests : Play
{
    static ShootRobotsInLabyrinth Start()
    {
        var game = (ShootRobotsInLabyrinth)ShootRobotsInLabyrinthScene.Build();
        Wait(0.5f);
        return game;
    }

    static void Hover(string name)
    {
        Engine.Hover(GameObject.Find(name));
        Engine.Step();
    }

    [Fact]
    public void ShootingEveryRobotWinsWithCameraAndCursorFollowing()
    {
        var game = Start();
        Assert.Same(game.cursorTexture2D, Cursor.current);
        Hover("xButton");
        Assert.Null(Cursor.current);
        Hover("robot1");
        Assert.Same(game.cursorTexture2D, Cursor.current);
        var camera = GameObject.Find("camera").transform;
        Engine.MoveMouse(1920, 1080);
        Wait(10);
        // With the mouse held at the 1920 by 1080 corner, ten seconds must bring the camera to
        // about (19.23, 10.77) while z stays at -10.
        Assert.True(Vector3.Distance(new Vector3(19.23f, 10.77f, -10), camera.position) < 0.01f);
        Engine.MoveMouse(0, 0);
        Wait(10);
        Assert.True(Vector3.Distance(new Vector3(0, 0, -10), camera.position) < 0.01f);
        foreach (var robot in game.robots) Click(robot.name);
        // A destroyed Unity object compares equal to null through Unity's == operator, while the
        // C# reference itself stays set.
        Assert.All(game.robots, robot => Assert.True(robot == null));
        // The win is not set right after the last shot; only after the 1.2 second wait is the
        // cursor cleared and the game won.
        Assert.False(game.gameIsDead);
        Wait(1.2f);
        Assert.Null(Cursor.current);
        Won(game, "END GAME GOOD");
    }

    [Fact]
    public void RobotWalksItsPointsRoundWithTheirSpriteAndFacing()
    {
        ShootRobotsInLabyrinthScene.Build();
        Engine.Step();
        var robot = GameObject.Find("robot2").GetComponent<RobotController>();
        for (int lap = 0; lap < 2; lap++)
            for (int i = 0; i < robot.walkPoints.Length; i++)
            {
                // Before walking to point i, the robot's sequence child and x scale must match
                // entry i; two laps also check the wrap back to point 0.
                Assert.Equal(robot.sequenceChanges[i], robot.thisSequence.CurrentChildIndex);
                Assert.Equal(robot.xLocalScales[i], robot.thisSequence.transform.localScale.x);
                Wait(robot.walkSpeed);
                Assert.True(Vector3.Distance(robot.walkPoints[i].position, robot.transform.position) < 0.1f);
            }
    }
}
