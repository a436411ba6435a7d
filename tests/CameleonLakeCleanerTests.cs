/*
 * Plays the lake-cleaning scene: a bin is clicked first, then a piece, and the chameleon's tongue
 * takes the piece. Piece digs the shown piece's name out of nested ObjectSequence children, and
 * BinFor matches that name to a bin. The tests cover sorting every piece, a wrong bin, a piece out
 * of the tongue's reach and a piece clicked with no bin chosen.
 */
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

    /// <summary>
    /// Bins are matched by the text before the first underscore: a piece named food_1 gives food,
    /// and the first bin whose name contains food is chosen.
    /// </summary>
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
            bool chewed = false;
            // Steps frame by frame instead of waiting, so a brief chewing state is still seen.
            // Only pieces whose names start with food must be chewed.
            for (int frame = 0; frame < 150; frame++)
            {
                Engine.Step();
                chewed |= game.cameleon.CurrentChild.GetComponent<ObjectSequence>().CurrentChild.name == "chewing";
            }
            Assert.False(slot.gameObject.activeSelf);
            Assert.Equal(piece.StartsWith("food"), chewed);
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
            // A second click on the same piece after the mistake costs no further life.
            Click(piece);
            Assert.Equal(life, game.lifeHUD._currentLifes);
        }
        Lost(game, "END GAME BAD");
    }

    [Fact]
    public void PieceTheTongueMissesCanBeClickedAgain()
    {
        var game = Start();
        var slot = game.trashObjects[0];
        string piece = Piece(slot);
        Vector3 place = slot.transform.position;
        // Lifts the slot to y 30 so the tongue misses it. After 1.2 s clicks are allowed again and
        // the tongue is hidden.
        slot.transform.position = new Vector3(place.x, 30, 0);
        Click(BinFor(game, piece));
        Click(piece);
        Wait(1.2f);
        Assert.True(game.canClick);
        Assert.False(game.cameleonTongue.activeSelf);
        slot.transform.position = place;
        Click(piece);
        Wait(2.5f);
        Assert.False(slot.gameObject.activeSelf);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void PieceClickedWithNoBinChosenDoesNothing()
    {
        var game = Start();
        string piece = Piece(game.trashObjects[0]);
        Click(piece);
        Wait(1);
        Assert.False(game.cameleonTongue.activeSelf);
        Assert.True(game.canClick);
        Assert.Equal(3, game.lifeHUD._currentLifes);
        Assert.Equal(0, Engine.ErrorCount);
        Click(BinFor(game, piece));
        Click(piece);
        Assert.Contains("Good click", Printed);
    }
}
