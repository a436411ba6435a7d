// The DiamondsMining scene as its scene file would hold it, built in code: the plank moving up and
// down with the miner (boy) on it, his look (boyLook, mirrored to dig left) carrying the way ahead
// and the hole spot, the sky with the turning rotator for the first round, the progress bar, the
// gem prefab of fourteen kinds and the score board (a row of ones and tens per kind, and next).
using System.Linq;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using static Scene;

public static class DiamondsMiningScene
{
    static readonly string[] Gems = { "ruby", "emerald", "sapphire", "topaz", "amethyst", "opal", "pearl", "jade", "onyx", "garnet", "quartz", "amber", "coral", "diamond" };

    public static MainGameScript Build()
    {
        Engine.Reset();
        var game = Make("SCRIPT").AddComponent<DiamondsMining>();
        game.clickFX = Clip("dig");
        game.goodFX = Clip("gem");
        game.goodEffectPrefab = Effect("goodEffect");
        game.miningEffectPrefab = Effect("dust", 0.3f);
        game.sky = Make("sky", 0, 4);
        Sprite(game.sky, "sky");
        game.upperBg = Make("upperBg", 0, 4);
        Sprite(game.upperBg, "grass");
        game.upperBg.SetActive(false);
        game.rotatorController = Make("rotator", -7, 4, game.sky).AddComponent<MiningRotatorController>();
        Sprite(game.rotatorController.gameObject, "windmill");
        game.plank = Make("plank", 0, 3).transform;
        Sprite(game.plank.gameObject, "plank");
        game.plankEndPoint = Make("plankEnd", 0, -3).transform;
        var boy = Make("boy", 0, 3, game.plank.gameObject);
        Box(boy, 0.8f, 0.8f, true);
        game.boyTransform = boy.transform;
        var look = Make("boyLook", 0, 3, boy);
        Sprite(look, "miner");
        game.boyAnimator = look.AddComponent<Animator>();
        game.boyAnimator.Play("idle_boy");
        game.boyWalkWay = Make("walkWay", 0.4f, 3, look).transform;
        game.holeSpawnTransform = Make("holeSpawn", 0.2f, 3, look).transform;
        game.progressBar = Make("progressBar", 0, -4.5f);
        Sprite(game.progressBar, "barFrame");
        game.progressBarGrey = Make("progressBarGrey", 0, -4.5f, game.progressBar).transform;
        Sprite(game.progressBarGrey.gameObject, "barFill");
        game.progressBar.SetActive(false);
        game.leftHolePrefab = Hole("leftHole");
        game.rightHolePrefab = Hole("rightHole");
        var gem = Sequence("gem", 0, 0, null, Gems).gameObject;
        gem.tag = "gem";
        Box(gem, 0.8f, 0.8f, true);
        game.gemPrefab = Prefab(gem);
        game.gemMinXSpawnCoord = -9.5f;
        game.gemMaxXSpawnCoord = 9.5f;
        game.gemMinYSpawnCoord = -3.5f;
        game.gemMaxYSpawnCoord = 3.5f;
        game.scoreBoard = Make("scoreBoard");
        var board = game.scoreBoard.AddComponent<MiningScoreBoardController>();
        game.scoreBoardController = board;
        board.mainScript = game;
        board.numbers = Gems.Select((name, i) =>
        {
            float x = -6 + i % 7 * 2, y = i < 7 ? 2 : -1;
            var row = Make(name, x, y, game.scoreBoard);
            Sprite(row, name);
            var tens = Digit("tens", x + 0.5f, y, row);
            tens.gameObject.SetActive(false);
            return new MultiDimensionalSpriteArray { elements = new[] { Digit("ones", x + 1, y, row), tens } };
        }).ToArray();
        board.nextLevelButton = Make("next", 7, -3, game.scoreBoard);
        Sprite(board.nextLevelButton, "nextButton");
        Box(board.nextLevelButton, 1.5f, 1);
        game.scoreBoard.SetActive(false);
        return game;
    }

    static GameObject Hole(string name)
    {
        var hole = Make(name);
        Sprite(hole, "hole");
        return Prefab(hole);
    }
}
