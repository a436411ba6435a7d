/*
 * Plays the maze game through the shared click and wait helpers, reading the good door from
 * whichever maze the "mazes" sequence currently shows. One test clicks the good door in three
 * mazes and expects a win; the other checks that lives, the level index and the bad ending follow
 * wrong clicks.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class LabirintTests : Play
{
    static LabirintManager Start()
    {
        var game = (LabirintManager)LabirintScene.Build();
        Wait(0.5f);
        return game;
    }

    static MapSequence CurrentMaze() => GameObject.Find("mazes").GetComponent<ObjectSequence>().CurrentChild.GetComponent<MapSequence>();

    /// <summary>
    /// Door names count from 1 while goodDoorIndex counts from 0, so index 0 gives "door1".
    /// </summary>
    static string GoodDoor() => "door" + (CurrentMaze().goodDoorIndex + 1);

    [Fact]
    public void RightDoorInEveryMazeWins()
    {
        var game = Start();
        for (int maze = 0; maze < 3; maze++)
        {
            Click(GoodDoor());
            Wait(2.1f);
        }
        Won(game, "END GAME GOOD!!!");
    }

    [Fact]
    public void WrongDoorCostsOneLifeOnlyOnceUntilLost()
    {
        var game = Start();
        var wrong = Enumerable.Range(1, 3).Select(d => "door" + d).Where(d => d != GoodDoor()).ToArray();
        Click(wrong[0]);
        Click(wrong[0]);
        Assert.Equal(2, game.lifeHUD._currentLifes);
        Click(wrong[1]);
        Click(GoodDoor());
        Wait(2.1f);
        Assert.Equal(1, GameObject.Find("mazes").GetComponent<Labirint>().levelIndex);
        // This always picks a wrong door: good index 0 gives door2, 1 gives door3, 2 gives door1.
        Click("door" + ((CurrentMaze().goodDoorIndex + 1) % 3 + 1));
        Lost(game, "END GAME BAD");
    }
}

