/*
 * Plays the chameleon fruit scene. A catch is a press on the Leon object held for 0.6 s, then a
 * release and another 0.6 s. The win test catches only while no mark is active and the chameleon
 * accepts clicks. The other tests check the lives lost when catching while a mark shows, and that
 * the three marks take turns and put everything back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CameleonFruitCollectTests : Play
{
    static TongueController Start()
    {
        var game = (TongueController)CameleonFruitCollectScene.Build();
        Wait(0.5f);
        return game;
    }

    static void Catch()
    {
        Engine.MouseDown(GameObject.Find("Leon"));
        Wait(0.6f);
        Engine.MouseUp();
        Wait(0.6f);
    }

    [Fact]
    public void TenFruitsCaughtUnseenWin()
    {
        var game = Start();
        for (int fruit = 0; fruit < 10; fruit++)
        {
            while (game.mark.MarksIsActive || !game.cameleon.canClick) Wait(0.5f);
            Catch();
        }
        Assert.Equal(1, game.barr.transform.localScale.x, 3);
        Wait(1.1f);
        Won(game, "END GAME GOOD!!!");
    }

    [Fact]
    public void CatchingWhileSeenLoses()
    {
        var game = Start();
        Wait(2.6f);
        Assert.True(game.mark.MarksIsActive);
        Catch();
        Assert.Equal(2, game.lifeHUD._currentLifes);
        Catch();
        Catch();
        Lost(game, "END GAME BAD!!!");
    }

    [Fact]
    public void MarksPlayInTurnNeverTheSameTwiceAndAllIsPutBack()
    {
        var game = Start();
        var mark = game.mark;
        Vector3 owl = mark.Bufnita.transform.position;
        int last = -1;
        Wait(2.6f);
        for (int round = 0; round < 6; round++)
        {
            var playing = Enumerable.Range(0, 3).Where(i => mark.Marks[i].GetComponent<Animator>().enabled).ToList();
            Assert.Single(playing);
            Assert.NotEqual(last, playing[0]);
            last = playing[0];
            Wait(5.1f);
            Assert.False(mark.MarksIsActive);
            Assert.All(mark.Marks, m => Assert.False(m.GetComponent<Animator>().enabled));
            Assert.Equal(0, mark.Ada.CurrentChildIndex);
            Assert.Equal(owl, mark.Bufnita.transform.position);
            // Each round spans timeRate seconds. By 5.1 s after a mark starts, everything has been
            // reset, so the rest of the round is waited out before the next mark is checked.
            Wait(mark.timeRate - 5.1f);
        }
    }
}
