/*
 * Plays the diamond-mining scene with arrow keys. Each round the boy steps left or right and digs
 * down; then a score board appears, and next starts the following round. Gems are counted from the
 * Engine.Show scene dump, so the gems collected in a round are those that left the scene during
 * it.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class DiamondsMiningTests : Play
{
    static DiamondsMining Start()
    {
        var game = (DiamondsMining)DiamondsMiningScene.Build();
        Wait(1);
        return game;
    }

    static int GemsInScene() => Engine.Show().Split('\n').Count(l => l.StartsWith("gem(Clone)"));

    /// <summary>
    /// Joins the ones digit with the tens digit when the tens digit is shown: ones 3 and a visible
    /// tens 2 give 23.
    /// </summary>
    static int Shown(MultiDimensionalSpriteArray row) =>
        row[0].CurrentChildIndex + (row[1].gameObject.activeSelf ? 10 * row[1].CurrentChildIndex : 0);

    [Fact]
    public void DiggingToAskRoundsCountsGemsAndWins()
    {
        // A fixed seed gives the same random gem layout on every run.
        UnityEngine.Random.InitState(1);
        var game = Start();
        int collected = 0;
        for (int round = 1; round <= game.toAsk; round++)
        {
            int before = GemsInScene();
            Key(round % 2 == 0 ? KeyCode.RightArrow : KeyCode.LeftArrow);
            Key(KeyCode.DownArrow);
            Wait(5.5f);
            collected += before - GemsInScene();
            Assert.True(game.scoreBoard.activeSelf);
            Assert.Equal(collected, game.scoreBoardController.numbers.Sum(Shown));
            if (round < game.toAsk) Click("next");
        }
        Assert.True(collected > 0);
        Assert.Null(GameObject.Find("next"));
        Assert.False(game.gameIsDead);
        Wait(3.1f);
        Won(game, "END GAME GOOD");
    }

    [Fact]
    public void ScoreBoardShowsOnesAndTens()
    {
        var board = Start().scoreBoardController;
        var counts = new int[14];
        counts[0] = 23;
        counts[1] = 7;
        board.UpdateScore(counts);
        Assert.Equal(3, board.numbers[0][0].CurrentChildIndex);
        Assert.True(board.numbers[0][1].gameObject.activeSelf);
        Assert.Equal(2, board.numbers[0][1].CurrentChildIndex);
        Assert.Equal(7, board.numbers[1][0].CurrentChildIndex);
        Assert.False(board.numbers[1][1].gameObject.activeSelf);
    }

    [Fact]
    public void OneDigARound()
    {
        var game = Start();
        Key(KeyCode.LeftArrow);
        Wait(0.5f);
        Key(KeyCode.RightArrow);
        Wait(0.5f);
        // The right arrow, pressed 0.5 s after the left one, does not turn the boy back, so he is
        // still left of -1.5.
        Assert.True(game.boyTransform.position.x < -1.5f);
        Wait(5);
        float end = game.boyTransform.position.x;
        // Once the round is over, keys no longer move him and he stays idle.
        Key(KeyCode.LeftArrow);
        Key(KeyCode.RightArrow);
        Wait(1);
        Assert.Equal(end, game.boyTransform.position.x);
        Assert.Equal("idle_boy", game.boyAnimator.state);
    }
}
