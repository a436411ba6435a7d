/*
 * Plays a scene where clicking the satellite switches its laser on and off while a dish moves
 * below it and a cloud drifts by. Tests step the engine until the dish or the cloud reaches a
 * chosen place, then click. Hitting the cloud or bare Earth costs a life; keeping the laser on the
 * dish leads to the win.
 */
using System;
using UnityEngine;
using Xunit;

public class EnergizeEarthTests : Play
{
    static EnergizeEarth Start()
    {
        var game = (EnergizeEarth)EnergizeEarthScene.Build();
        Wait(0.5f);
        return game;
    }

    static void StepUntil(Func<bool> done)
    {
        // Stops after 3600 steps even if done never turns true, so a condition that never comes
        // true ends the loop instead of hanging the test.
        for (int frame = 0; frame < 60 * 60 && !done(); frame++) Engine.Step();
    }

    [Fact]
    public void LaserOnTheDishWhileItFacesUpWins()
    {
        var game = Start();
        var dish = GameObject.Find("dish").transform;
        while (!game.gameIsDead && Time.time < 300)
        {
            // Fires only when the dish is just right of centre and above y -2, and the cloud is
            // more than 3 units from the centre line. The laser is switched off again once the
            // dish passes x -0.25.
            StepUntil(() => dish.position.x > 0 && dish.position.x < 0.3f && dish.position.y > -2 && Math.Abs(game.cloudTransform.position.x) > 3);
            Click("satellite");
            Assert.True(game.laserLineRenderer.enabled);
            StepUntil(() => dish.position.x < -0.25f || game.gameIsDead);
            if (game.gameIsDead) break;
            Click("satellite");
            Assert.False(game.laserLineRenderer.enabled);
        }
        Assert.Equal(3, game.lifeHUD._currentLifes);
        Won(game, "END GAME GOOD");
    }

    [Fact]
    public void LaserOnTheCloudOrTheBareEarthLoses()
    {
        var game = Start();
        var dish = GameObject.Find("dish").transform;
        StepUntil(() => Math.Abs(game.cloudTransform.position.x) < 0.5f);
        Click("satellite");
        Assert.Contains("Cloud Hit", Printed);
        Assert.True(game.cloudEffect.activeSelf);
        Assert.False(game.laserLineRenderer.enabled);
        // The cloud hit leaves 2 lives, so the two bare-Earth shots bring them to 1 and then 0.
        for (int life = 1; life >= 0; life--)
        {
            StepUntil(() => dish.position.y < -4);
            Click("satellite");
            Assert.Equal(life, game.lifeHUD._currentLifes);
            Assert.False(game.laserLineRenderer.enabled);
        }
        Lost(game, "END GAME BAD!!!");
    }

    [Fact]
    public void LaserAimsAtItsEndPointAndMayHitNothing()
    {
        var game = Start();
        var dish = GameObject.Find("dish").transform;
        game.laserStartPoint.position = new Vector3(1, 3.2f, 0);
        game.laserEndPositionOnEarth.position = new Vector3(6, -1.5f, 0);
        Click("satellite");
        Wait(0.5f);
        Assert.True(game.laserLineRenderer.enabled);
        Assert.Equal(3, game.lifeHUD._currentLifes);
        Assert.Equal(0, Engine.ErrorCount);
        Click("satellite");
        game.laserEndPositionOnEarth.position = new Vector3(1, -1.5f, 0);
        StepUntil(() => dish.position.y < -4);
        Click("satellite");
        Assert.Contains("Earth Hit", Printed);
        Assert.Equal(2, game.lifeHUD._currentLifes);
        Assert.Equal(0, Engine.ErrorCount);
    }
}
