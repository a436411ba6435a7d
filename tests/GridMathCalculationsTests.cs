/*
 * Plays the grid-multiplication scene. Each card shows two factors and belongs on the cell named
 * r{left}c{right}; clicking a card and then a cell places it. A wrong cell costs a life and is
 * then disabled. The last test reads moving bodies' positions from the Engine.Show scene dump.
 */
using System;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class GridMathCalculationsTests : Play
{
    static GridMathCalculations Start()
    {
        var game = (GridMathCalculations)GridMathCalculationsScene.Build();
        Wait(1);
        return game;
    }

    /// <summary>The left and right factors a card shows.</summary>
    static (int left, int right) Factors(GameObject card)
    {
        var digits = card.GetComponentsInChildren<ObjectSequence>();
        return (digits[0].CurrentChildIndex, digits[1].CurrentChildIndex);
    }

    [Fact]
    public void EachCardOnItsCellWins()
    {
        var game = Start();
        foreach (var card in game.frameOperations)
        {
            var (left, right) = Factors(card);
            Click(card.name);
            Click($"r{left}c{right}");
            Assert.False(card.activeSelf);
        }
        Wait(1.5f);
        Won(game, "END GAME GOOD");
    }

    [Fact]
    public void TransposedAndWrongCellsCostLivesOnceEachUntilLost()
    {
        var game = Start();
        var (left, right) = Factors(game.frameOperations[0]);
        Click("card1");
        // Picks a different cell for the same card: card 7×4 gives r4c7. Equal factors use a
        // neighbouring column instead: 3×3 gives r3c2, and 1×1 gives r1c2.
        string transposed = left != right ? $"r{right}c{left}" : $"r{left}c{(right > 1 ? right - 1 : 2)}";
        Click(transposed);
        Click(transposed);
        Assert.Equal(2, game.lifeHUD._currentLifes);
        Assert.False(GameObject.Find(transposed).GetComponent<BoxCollider2D>().enabled);
        // Takes two of the three corner cells that are neither the card's cell nor the one already
        // tried, so each click costs a fresh life.
        foreach (var wrong in new[] { "r9c9", "r8c9", "r9c8" }.Where(c => c != $"r{left}c{right}" && c != transposed).Take(2))
            Click(wrong);
        Lost(game, "END GAME BAD");
    }

    [Fact]
    public void CardsFormAChainOfDistinctNeighbouringCellsOffTheHeaders()
    {
        var cells = Start().frameOperations.Select(Factors).ToList();
        Assert.Equal(6, cells.Distinct().Count());
        Assert.All(cells, c => Assert.True(c.left >= 1 && c.right >= 1));
        for (int i = 1; i < cells.Count; i++)
            Assert.Equal(1, Math.Abs(cells[i].left - cells[i - 1].left) + Math.Abs(cells[i].right - cells[i - 1].right));
    }

    [Fact]
    public void SpawnerNeverRepeatsABodyAndBodiesGoPastTwelve()
    {
        Start();
        var spawner = GameObject.Find("spawner").GetComponent<GeometricBodiesSpawner>();
        string last = null;
        for (int i = 0; i < 12; i++)
        {
            Wait(spawner.spawnTime);
            var bodies = Engine.Show().Split('\n').Where(l => l.Contains("(Clone) (")).ToList();
            // The leftmost body is taken as the newest, and its name is the text before the first
            // space.
            var newest = bodies.OrderBy(X).First();
            Assert.NotEqual(last, newest.Split(' ')[0]);
            last = newest.Split(' ')[0];
            Assert.All(bodies, l => Assert.True(X(l) < 12.1f));
        }
        var body = UnityEngine.Object.Instantiate(spawner.bodies[0], new Vector3(11.9f, 0, 0), Quaternion.identity);
        Wait(0.2f);
        Assert.True(body == null);
    }

    /// <summary>
    /// For a line such as cube(Clone) (3.5, 0, 0), the text after the second '(' up to the comma
    /// gives 3.5.
    /// </summary>
    static float X(string line) => float.Parse(line.Split('(')[2].Split(',')[0], System.Globalization.CultureInfo.InvariantCulture);
}
