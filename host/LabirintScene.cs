// The Labirint scene as its scene file would hold it, built in code: three mazes in one sequence,
// each with doors door1..door3 (a door's path child shows whether it leads to the lights) and a
// row of five lights, plus a decoration that picks one of its looks.
using System.Linq;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using static Scene;

public static class LabirintScene
{
    public static MainGameScript Build()
    {
        Engine.Reset();
        var game = Make("SCRIPT").AddComponent<LabirintManager>();
        game.clickFX = Clip("click");
        game.goodClick = Clip("good");
        game.badClick = Clip("bad");
        game.lifeHUD = Lives(3);
        var mazes = Make("mazes");
        var level = mazes.AddComponent<Labirint>();
        var stars = Effect("starsEffect");
        var onLight = new Sprite { name = "OnLight" };
        int[] goodDoors = { 1, 2, 0 };
        for (int m = 0; m < goodDoors.Length; m++)
        {
            var maze = Make("maze" + (m + 1), 0, 0, mazes);
            Sprite(maze, "maze" + (m + 1));
            var map = maze.AddComponent<MapSequence>();
            map.mainScript = game;
            map.level = level;
            map.starsEffect = stars;
            map.OnLight = onLight;
            map.goodDoorIndex = goodDoors[m];
            map.Doors = Enumerable.Range(0, 3).Select(d =>
            {
                var door = Make("door" + (d + 1), -4 + d * 4, -3, maze);
                Sprite(door, "door");
                Box(door, 1.5f, 1.5f);
                Sprite(Make("path", -4 + d * 4, -1.5f, door), d == goodDoors[m] ? "pathToLights" : "deadEnd");
                return door;
            }).ToArray();
            map.mapLight = Make("lights", 0, 3.5f, maze);
            for (int l = 0; l < 5; l++) Sprite(Make("light" + (l + 1), -4 + l * 2, 3.5f, map.mapLight), "OffLight");
            maze.SetActive(m == 0);
        }
        mazes.AddComponent<ObjectSequence>();
        Sequence("decoration", 7, -4, null, "tree", "rock", "flower").gameObject.AddComponent<MapRandomSequence>();
        return game;
    }
}
