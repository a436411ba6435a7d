using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class CameleonLakeCleanerTests : Play
{
    static CameleonLakeCleaner Start()
    {
        var game = (CameleonLakeCleaner)CameleonLakeCleanerScene.Build();
        Wait(0.5f);
        return game;
    }

    /// <summary>The piece a slot shows.</summary>
    static string Piece(ObjectSequence slot) => slot.CurrentChild.GetComponent<ObjectSequence>().CurrentChild.transform.GetChild(0).name;

    static string BinFor(CameleonLakeCleaner game, string piece) => game.trashCans.First(bin => bin.name.Contains(piece.Split('_')[0])).name;

    [Fact]
    public void EveryPieceInItsBinOrEatenWins()
    {
        var game = Start();
        foreach (var slot in game.trashObjects)
        {
            string piece = Piece(slot);
            Click(BinFor(game, piece));
            Click(piece);
            Wait(2.5f);
            Assert.False(slot.gameObject.activeSelf);
        }
        Won(game, "END GAME GOOD");
    }

    [Fact]
    public void PieceOfAnotherKindCostsALifeAndDropsTheBin()
    {
        var game = Start();
        string piece = Piece(game.trashObjects[0]);
        string wrongBin = game.trashCans.First(bin => !bin.name.Contains(piece.Split('_')[0])).name;
        for (int life = 2; life >= 0; life--)
        {
            Click(wrongBin);
            Click(piece);
            Assert.Equal(life, game.lifeHUD._currentLifes);
            Assert.True(game.cameleonSadFace.activeSelf);
            Assert.Equal(0, game.cameleon.CurrentChildIndex);
            Click(piece);
            Assert.Equal(life, game.lifeHUD._currentLifes);
        }
        Assert.Equal(0, game.gameResult);
    }

    [Fact]
    public void PieceClickedWithNoBinChosenDoesNothing()
    {
        var game = Start();
        Click(Piece(game.trashObjects[0]));
        Wait(1);
        Assert.False(game.cameleonTongue.activeSelf);
        Assert.True(game.trashObjects[0].transform.parent == null);
        Assert.True(game.canClick);
        Assert.Equal(3, game.lifeHUD._currentLifes);
    }
}
