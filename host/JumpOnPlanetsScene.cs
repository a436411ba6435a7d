// The JumpOnPlanets scene as its scene file would hold it, built in code: the camera following the
// rocket, the level manager and two level prefabs. In each level the rocket stands on planet1; its
// nose is its y axis (z 270 points right, toward the next planet). Level 1 ends on planet3_end,
// level 2, whose planet2 moves up and down, at the sun. Walls close each level in.
using EduUtils.Interface;
using UnityEngine;
using static Scene;

public static class JumpOnPlanetsScene
{
    public static MainGameScript Build()
    {
        Engine.Reset();
        var camera = Make("camera");
        // At z -10 the camera looks along +z at the scene drawn at z 0.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CameraFollowRocket>();
        follow.followOnX = true;
        // minX 0 is planet1's x.
        follow.minX = 0;
        var game = Make("SCRIPT").AddComponent<JumpOnPlanetsLevelmanager>();
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.clickFX = Clip("launch");
        game.lifeHUD = Lives(3);
        // One effect is shared by both levels.
        var goodEffect = Effect("goodEffect");
        game.levels = new[] { Level("level1", follow, goodEffect, false), Level("level2", follow, goodEffect, true) };
        // The camera starts on level 1's rocket, levels[0].
        follow.target = game.levels[0].rocketTransform;
        return game;
    }

    /// <summary>
    /// sun picks the ending: false adds planet3_end, true makes planet2 move and adds the sun.
    /// </summary>
    static JumpOnPlanets Level(string name, CameraFollowRocket follow, EduUtils.Visual.ParticleSystemCleaner goodEffect, bool sun)
    {
        var root = Make(name);
        var level = root.AddComponent<JumpOnPlanets>();
        level.cameraFollowRocket = follow;
        level.goodEffectPrefab = goodEffect;
        level.cameraMaxX = 8;
        level.rocketLaunchSpeed = 250;
        // Planets sit 5 apart, at x 0 and 5; the last stop is planet3_end at 10 or the sun at
        // 10.5.
        var first = Planet("planet1", 0, 0, root);
        var second = Planet("planet2", 5, 0, root);
        if (sun)
        {
            var move = second.AddComponent<MovePlanetsUpAndDown>();
            (move.minY, move.maxY, move.moveSpeed) = (-1, 1, 3);
            var theSun = Make("sun", 10.5f, 0, root);
            theSun.tag = "sun";
            Sprite(theSun, "sun");
            Box(theSun, 2.5f, 2.5f);
            // Placed at x 8.9, on the sun's side facing planet2.
            level.sunLandPosition = Make("sunLandPosition", 8.9f, 0, theSun).transform;
        }
        else Planet("planet3_end", 10, 0, root);
        // At y 1 the rocket sits on top of planet1, whose box is 2 tall and whose localYSurface is
        // 1.
        level.rocket = Make("rocket", 0, 1, first);
        Sprite(level.rocket, "rocket");
        Box(level.rocket, 0.4f, 0.8f, true);
        level.rocketTransform = level.rocket.transform;
        level.rocketRigidbody2D = level.rocket.AddComponent<Rigidbody2D>();
        // Kinematic with no gravity, so forces and gravity don't move the rocket.
        level.rocketRigidbody2D.gravityScale = 0;
        level.rocketRigidbody2D.isKinematic = true;
        // The nose is 0.6 above the rocket's centre, past the top of its 0.8-tall box.
        level.rocketLaunchPoint = Make("nose", 0, 1.6f, level.rocket).transform;
        level.rocketFire = Make("fire", 0, 0.5f, level.rocket);
        Sprite(level.rocketFire, "fire");
        level.rocketFire.SetActive(false);
        (string wall, float x, float y, float width, float height)[] walls =
            { ("wallTop", 6, 5.5f, 24, 0.5f), ("wallBottom", 6, -5.5f, 24, 0.5f), ("wallLeft", -4, 0, 0.5f, 11), ("wallRight", 16, 0, 0.5f, 11) };
        level.walls = new GameObject[walls.Length];
        for (int i = 0; i < walls.Length; i++)
        {
            level.walls[i] = Make(walls[i].wall, walls[i].x, walls[i].y, root);
            level.walls[i].tag = "wall";
            Box(level.walls[i], walls[i].width, walls[i].height);
        }
        Prefab(root);
        return level;
    }

    static GameObject Planet(string name, float x, float y, GameObject level)
    {
        var planet = Make(name, x, y, level);
        // Every planet is tagged asteroid.
        planet.tag = "asteroid";
        Sprite(planet, "planet");
        Box(planet, 2, 2);
        // localYSurface 1 is half the planet's 2-unit box.
        planet.AddComponent<PlanetRotator>().localYSurface = 1;
        return planet;
    }
}
