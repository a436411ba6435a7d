// The HouseBuilderWheelOfFortune scene as its scene file would hold it, built in code: the arrow at
// the wheel's centre, where each new element appears, and six stacks stack1..stack6 round it, the
// arrow's rotations[i] pointing its tip (its local y axis) at stack i+1. mainStack drops the
// element now; the bar shows the time left.
using System.Linq;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using static Scene;

public static class HouseBuilderWheelOfFortuneScene
{
    public static MainGameScript Build()
    {
        Engine.Reset();
        var game = Make("SCRIPT").AddComponent<HouseBuilderWheelOfFortune>();
        game.clickFX = Clip("click");
        game.goodClick = Clip("good");
        game.badClick = Clip("bad");
        game.lifeHUD = Lives(3);
        game.arrow = Make("arrow").AddComponent<HouseArrow>();
        Sprite(game.arrow.gameObject, "arrow");
        game.arrow.rotations = new float[] { 0, 60, 120, 180, 240, 300 };
        game.colliders = game.arrow.rotations.Select((angle, i) =>
        {
            Vector3 at = Quaternion.Euler(0, 0, angle) * new Vector3(0, 3.5f, 0);
            var stack = Make("stack" + (i + 1), at.x, at.y);
            Sprite(stack, "stackBase");
            Box(stack, 1.5f, 1.5f);
            return stack;
        }).ToArray();
        var element = Sequence("houseElement", 0, 0, null, "foundation", "walls", "roof", "chimney");
        game.houseElementPrefab = Prefab(element.gameObject).GetComponent<ObjectSequence>();
        game.mainStack = Make("mainStack", 6, -3.5f);
        Sprite(game.mainStack, "dropButton");
        Box(game.mainStack, 2, 1);
        game.bar = Make("bar", 6, 4).AddComponent<ScalingBar>();
        Sprite(game.bar.gameObject, "timeBar");
        var highlight = Make("highlight");
        Sprite(highlight, "highlight");
        game.highlightPrefab = Prefab(highlight);
        game.goodEffectPrefab = Effect("goodEffect");
        game.badEffectPrefab = Effect("badEffect");
        return game;
    }
}
