// The ShootRobotsInLabyrinth scene as its scene file would hold it, built in code: the camera over
// the labyrinth, three robots robot1..robot3 walking their rounds, and the X button xButton.
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using static Scene;

public static class ShootRobotsInLabyrinthScene
{
    public static MainGameScript Build()
    {
        Engine.Reset();
        var camera = Make("camera");
        camera.transform.position = new Vector3(9.6f, 5.4f, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<EDUCam>();
        var game = Make("SCRIPT").AddComponent<ShootRobotsInLabyrinth>();
        game.clickFX = Clip("click");
        game.goodEffectPrefab = Effect("goodEffect");
        game.poofEffectPrefab = Effect("poofEffect", 0.5f);
        game.cursorTexture2D = new Texture2D(64, 64) { name = "crosshair" };
        game.robots = new[]
        {
            Robot("robot1", (3, 2), (9, 2), (9, 6), (3, 6)),
            Robot("robot2", (14, 8), (18, 8), (18, 3)),
            Robot("robot3", (6, 9), (12, 9)),
        };
        var xButton = Make("xButton", 18.5f, 10.2f);
        Sprite(xButton, "closeButton");
        Box(xButton, 0.8f, 0.8f);
        xButton.AddComponent<XButtonController>().cursorTexture2D = game.cursorTexture2D;
        return game;
    }

    /// <summary>A robot walking from point to point, facing and showing the sprite of each leg.</summary>
    static GameObject Robot(string name, params (float x, float y)[] points)
    {
        var robot = Make(name, points[^1].x, points[^1].y);
        Box(robot, 1, 1);
        var walker = robot.AddComponent<RobotController>();
        walker.thisSequence = Sequence("look", points[^1].x, points[^1].y, robot, "walkSide", "walkUp", "walkDown");
        walker.walkPoints = new Transform[points.Length];
        walker.xLocalScales = new float[points.Length];
        walker.sequenceChanges = new int[points.Length];
        var route = Make(name + "Route");
        for (int i = 0; i < points.Length; i++)
        {
            var (from, to) = (points[(i + points.Length - 1) % points.Length], points[i]);
            walker.walkPoints[i] = Make(name + "Point" + (i + 1), to.x, to.y, route).transform;
            walker.sequenceChanges[i] = to.y > from.y ? 1 : to.y < from.y ? 2 : 0;
            walker.xLocalScales[i] = to.x < from.x ? -1 : 1;
        }
        return robot;
    }
}
