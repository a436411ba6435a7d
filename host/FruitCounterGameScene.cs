// The FruitCounterGame scene as its scene file would hold it, built in code: two levels of fruit
// piles, eight columns (one per fruit type, with up and down arrows) and the check button.
// A column's number is its digits strip's height: y = 1.07 x value.
using System.Linq;
using EduUtils.Interface;
using UnityEngine;
using static Scene;

public static class FruitCounterGameScene
{
    static readonly string[] Types = { "apple", "pear", "plum", "cherry", "grape", "lemon", "orange", "banana" };

    public static MainGameScript Build()
    {
        Engine.Reset();
        var game = Make("SCRIPT").AddComponent<FruitCounterGame>();
        game.clickFX = Clip("click");
        game.goodClick = Clip("good");
        game.badClick = Clip("bad");
        game.lifeHUD = Lives(3);
        // Piles as (fruit type, pile shown); a pile of kind k holds k + 1 fruits.
        game.Levels = new[]
        {
            Level("level1", (0, 1), (0, 2), (2, 0), (3, 2), (5, 1), (7, 0)),
            Level("level2", (1, 2), (1, 1), (4, 0), (4, 2), (6, 1), (2, 2), (0, 0)),
        };
        game.colums = Enumerable.Range(0, 8).Select(Column).ToArray();
        game.checkButton = Make("check", 8, -3);
        Sprite(game.checkButton, "check");
        Box(game.checkButton, 1.5f, 1);
        game.goodEffectPrefab = Effect("goodEffect");
        return game;
    }

    static GameObject Level(string name, params (int type, int pile)[] piles)
    {
        var level = Make(name);
        for (int i = 0; i < piles.Length; i++)
        {
            var element = Make("pile" + (i + 1), -7 + i * 2, 3.5f, level).AddComponent<FoodCounterElement>();
            element.FruitType = piles[i].type;
            element.fruitValues = new float[] { 1, 2, 3 };
            element.fruits = element.fruitValues.Select(v => Make(Types[element.FruitType] + v, -7 + i * 2, 3.5f, element.gameObject)).ToArray();
            foreach (var fruit in element.fruits) Sprite(fruit, fruit.name);
            element.currentFruitIndex = piles[i].pile;
        }
        return level;
    }

    static FruitNumberColumn Column(int type)
    {
        float x = -7 + type * 2;
        var column = Make(Types[type] + "Column", x, 0).AddComponent<FruitNumberColumn>();
        column.numberHolder = Make(Types[type] + "Digits", x, 0, column.gameObject);
        for (int d = 0; d < 10; d++) Sprite(Make("d" + d, x, -1.07f * d, column.numberHolder), "d" + d);
        column.upArrow = Arrow(Types[type] + "Up", x, 1.5f, column.gameObject);
        column.downArrow = Arrow(Types[type] + "Down", x, -1.5f, column.gameObject);
        return column;
    }

    static GameObject Arrow(string name, float x, float y, GameObject parent)
    {
        var arrow = Make(name, x, y, parent);
        Sprite(arrow, "arrow");
        Box(arrow);
        return arrow;
    }
}
