/*
 * Plays the fruit-counting scene: each level shows fruit piles, and one digit column per fruit
 * type is set with up and down arrows before check is clicked. Sums takes the expected totals
 * straight from the active level's FoodCounterElement values, and Set clicks arrows until every
 * column matches.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FruitCounterGameTests : Play
{
    static FruitCounterGame Start()
    {
        var game = (FruitCounterGame)FruitCounterGameScene.Build();
        Wait(0.5f);
        return game;
    }

    /// <summary>The fruit values shown on the current level, summed by type.</summary>
    static int[] Sums(FruitCounterGame game)
    {
        var level = game.Levels.Single(l => l.activeSelf);
        // There are eight slots, one per FruitType index, and piles of the same type add up.
        var sums = new int[8];
        foreach (var pile in level.GetComponentsInChildren<FoodCounterElement>()) sums[pile.FruitType] += (int)pile.value;
        return sums;
    }

    static void Set(FruitCounterGame game, int[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            var column = game.colums[i];
            while (column.Value < values[i]) Click(column.upArrow.name);
            while (column.Value > values[i]) Click(column.downArrow.name);
        }
    }

    [Fact]
    public void RightSumsOnEveryLevelWin()
    {
        var game = Start();
        // Runs once per level; Sums reads whichever level is active when it is called.
        foreach (var level in game.Levels)
        {
            Set(game, Sums(game));
            Click("check");
            Wait(1.5f);
        }
        Won(game, "end game good!");
    }

    [Fact]
    public void NewWrongSumsCostALifeAndARepeatedOneCostsNone()
    {
        var game = Start();
        var wrong = Sums(game);
        wrong[0]++;
        Set(game, wrong);
        Click("check");
        // The second check with the same wrong sums costs nothing, so lives fall only once, to 2.
        Click("check");
        Assert.Equal(2, game.lifeHUD._currentLifes);
        wrong[1]++;
        Set(game, wrong);
        Click("check");
        wrong[2]++;
        Set(game, wrong);
        Click("check");
        Lost(game, "END GAME BAD!!!");
    }

    [Fact]
    public void ColumnStopsAtZeroAndNine()
    {
        var game = Start();
        var column = game.colums[0];
        Click(column.downArrow.name);
        Assert.Equal(0, column.Value);
        column.Value = 9;
        Click(column.upArrow.name);
        Assert.Equal(9, column.Value);
    }
}
