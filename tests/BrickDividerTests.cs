/*
 * Plays the brick-division scene through the Play helpers. Each test builds the scene, waits a
 * second, then clicks answer buttons named by digit strings and reads the game's fields. The right
 * answer is worked out from the first two bottom numbers by integer division, so it is never read
 * from the screen. Lives are read from lifeHUD._currentLifes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BrickDividerTests : Play
{
    static BrickDivider Start()
    {
        var game = (BrickDivider)BrickDividerScene.Build();
        Wait(1);
        return game;
    }

    static int Quotient(BrickDivider game) => game.bottomNumbers[0].Number / game.bottomNumbers[1].Number;

    [Fact]
    public void RightAnswersToAskTimesWin()
    {
        var game = Start();
        for (int i = 0; i < game.toAsk; i++)
        {
            Assert.False(game.gameIsDead);
            Click(Quotient(game).ToString());
            Wait(1);
        }
        Won(game, "end game good!");
    }

    [Fact]
    public void WrongAnswersCostOneLifeEachUntilLost()
    {
        var game = Start();
        // These are the nine digits other than the quotient. Clicking wrong[0] twice still leaves
        // 2 lives, so a repeated wrong answer costs nothing. wrong[1] and wrong[2] then take the
        // remaining lives.
        var wrong = Enumerable.Range(0, 10).Where(d => d != Quotient(game)).Select(d => d.ToString()).ToArray();
        Click(wrong[0]);
        Click(wrong[0]);
        Assert.Equal(2, game.lifeHUD._currentLifes);
        Click(wrong[1]);
        Assert.False(game.gameIsDead);
        Click(wrong[2]);
        Lost(game, "END GAME BAD!!!");
    }

    [Fact]
    public void NumberDisplayHidesLeadingZerosAndRefusesTooManyDigits()
    {
        var game = Start();
        var display = game.topDisplay;
        display.setNumber(7);
        Assert.False(display.numberRenderer[0].gameObject.activeSelf);
        Assert.Equal(7, display.numberRenderer[1].CurrentChildIndex);
        display.setNumber(0);
        Assert.All(display.numberRenderer, digit => Assert.False(digit.gameObject.activeSelf));
        display.setNumber(123);
        Assert.Equal(123, display.Number);
        Assert.Contains("Number to high for this display", Printed);
    }
}
