// The GridMathCalculations scene as its scene file would hold it, built in code: a 10 x 10 grid
// whose row and column 0 are the headers, cells named r<row>c<column> (scaled to 0 until shown),
// six cards named card1..card6 showing two factors, and the spawner of drifting bodies.
using System.Linq;
using EduUtils.Data;
using EduUtils.Interface;
using UnityEngine;
using static Scene;

public static class GridMathCalculationsScene
{
    public static MainGameScript Build()
    {
        Engine.Reset();
        var game = Make("SCRIPT").AddComponent<GridMathCalculations>();
        game.clickFX = Clip("click");
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.lifeHUD = Lives(3);
        var grid = Make("grid");
        // Row i, element j: index 0 on either axis is a header, so the inner cells run 1 to 9 on
        // both axes.
        game.grid = new GridRep
        {
            grid = Enumerable.Range(0, 10).Select(i => new GridRow
            {
                elements = Enumerable.Range(0, 10).Select(j => Cell(i, j, grid)).ToArray()
            }).ToArray()
        };
        game.frameOperations = Enumerable.Range(1, 6).Select(n =>
        {
            // Cards step down 1.3 each: card1 at y 3.2, card6 at y -3.3; each starts scaled to
            // zero.
            var card = Make("card" + n, 7.5f, 4.5f - n * 1.3f);
            Sprite(card, "card");
            Box<PolygonCollider2D>(card, 2, 1);
            Digit("left", 7, card.transform.position.y, card);
            Digit("right", 8, card.transform.position.y, card);
            card.transform.localScale = Vector3.zero;
            return card;
        }).ToArray();
        var square = Make("Square");
        Sprite(square, "square");
        game.Square = Prefab(square);
        // The spawner sits at x -11, left of the grid's first column at -8.5.
        var spawner = Make("spawner", -11, -4.5f).AddComponent<GeometricBodiesSpawner>();
        spawner.bodies = new[] { Body("triangle"), Body("circle"), Body("cube") };
        return game;
    }

    static GameObject Cell(int i, int j, GameObject grid)
    {
        // A header's name and number use i + j, which is its non-zero index; the corner is h0.
        // Cell (3, 5) is r3c5 at x -4, y 1.5.
        var cell = Make(i == 0 || j == 0 ? "h" + (i + j) : "r" + i + "c" + j, -8.5f + j * 0.9f, 4.2f - i * 0.9f, grid);
        Sprite(cell, i == 0 || j == 0 ? "number" + (i + j) : "cell");
        // Only inner cells get CellCoordonates, a collider and zero scale; headers stay visible
        // without a box.
        if (i > 0 && j > 0)
        {
            cell.AddComponent<CellCoordonates>();
            Box(cell, 0.9f, 0.9f);
            cell.transform.localScale = Vector3.zero;
        }
        return cell;
    }

    static GameObject Body(string shape)
    {
        var body = Make(shape);
        Sprite(body, shape);
        // Each of the three body prefabs drifts left at speed 2.
        var drift = body.AddComponent<SpawnedBodiesGO>();
        drift.speed = 2;
        drift.moveLeft = true;
        return Prefab(body);
    }
}
