// The BrickDivider scene as its scene file would hold it, built in code: the question slides in from
// above with the dividend, divisor and the hidden quotient; ten buttons named 0..9 answer it.
using System.Linq;
using EduUtils.Interface;
using UnityEngine;
using static Scene;

public static class BrickDividerScene
{
    public static MainGameScript Build()
    {
        Engine.Reset();
        var game = Make("SCRIPT").AddComponent<BrickDivider>();
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.lifeHUD = Lives(3);
        game.numberButtons = Enumerable.Range(0, 10).Select(d =>
        {
            var button = Make(d.ToString(), -6.75f + d * 1.5f, -4f);
            Sprite(button, "button" + d);
            Box(button, 1.2f, 1.2f);
            return button;
        }).ToArray();
        game.topDisplay = Number("topDisplay", 0, 1.5f, null, 2);
        game.questionHolder = Make("questionHolder", 0, 6.88f);
        game.bottomNumbers = new[]
        {
            Number("dividend", -2.5f, 6.88f, game.questionHolder, 2),
            Number("divisor", 0, 6.88f, game.questionHolder, 1),
            Number("quotient", 2.5f, 6.88f, game.questionHolder, 1),
        };
        game.santiers = Enumerable.Range(2, 8).Select(d =>
        {
            var site = Make(d.ToString(), 0, -1.5f);
            Sprite(site, "site" + d);
            return site;
        }).ToArray();
        // One material per question: the material randomizer does not refill, so it needs toAsk (up to 9) children.
        game.buildingMaterial = Sequence("buildingMaterial", 5, -1.5f, null, "brick", "stone", "wood", "glass", "tile", "beam", "sand", "clay", "steel");
        game.goodEffectPrefab = Effect("goodEffect");
        return game;
    }

    static NumberDisplay Number(string name, float x, float y, GameObject parent, int digits)
    {
        var display = Make(name, x, y, parent).AddComponent<NumberDisplay>();
        display.numberRenderer = Enumerable.Range(0, digits)
            .Select(i => Digit(digits == 1 ? "ones" : i == 0 ? "tens" : "ones", x + (i - digits + 1) * 0.6f, y, display.gameObject)).ToArray();
        return display;
    }
}
