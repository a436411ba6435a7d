// The EnergizeEarth scene as its scene file would hold it, built in code: the satellite above the
// turning earth, the dish on the earth's rim, the laser pointing straight down from below the
// satellite, and the cloud that starts crossing the laser's path after ten seconds.
using EduUtils.Interface;
using UnityEngine;
using static Scene;

public static class EnergizeEarthScene
{
    public static MainGameScript Build()
    {
        Engine.Reset();
        var game = Make("SCRIPT").AddComponent<EnergizeEarth>();
        game.clickFX = Clip("click");
        game.goodClick = Clip("charging");
        game.badClick = Clip("bad");
        game.lifeHUD = Lives(3);
        game.goodEffectPrefab = Effect("goodEffect");
        game.satelite = Make("satellite", 0, 4);
        Sprite(game.satelite, "satellite");
        Box(game.satelite);
        game.laser = Make("laser", 0, 3.2f);
        game.laserLineRenderer = game.laser.AddComponent<LineRenderer>();
        game.laserLineRenderer.enabled = false;
        game.laserStartPoint = Make("laserStart", 0, 3.2f).transform;
        // The ray aims at it from laserStart: straight down.
        game.laserEndPositionOnEarth = Make("laserEnd", 0, -1.5f).transform;
        var earth = Make("earth", 0, -3.5f);
        earth.tag = "earth";
        Sprite(earth, "earth");
        Box(earth, 4, 4);
        earth.AddComponent<EarthRotator>().rotateSpeed = 20;
        var dish = Make("dish", 0, -1.4f, earth);
        dish.tag = "parabola";
        Sprite(dish, "dish");
        Box(dish, 0.8f, 0.4f);
        var cloud = Make("cloud", 8, 1.5f);
        cloud.tag = "cloud";
        Sprite(cloud, "cloud");
        Box(cloud, 2, 1);
        game.cloudTransform = cloud.transform;
        game.cloudEffect = Make("cloudEffect", 0, 1.5f);
        Sprite(game.cloudEffect, "lightning");
        game.cloudEffect.SetActive(false);
        game.progressBar = Make("energyBar", 7, 0).transform;
        Sprite(game.progressBar.gameObject, "energyBar");
        game.energyIncreaseRate = 0.01f;
        return game;
    }
}
