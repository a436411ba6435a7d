// The CameleonFruitCollect scene as its scene file would hold it, built in code: the chameleon
// Leon (hold the mouse on it to stretch the tongue), the tongue tip that catches fruit, twelve
// fruits fruit1..fruit12 in the tongue's reach, the bar, and the mark scene (Ada, the owl Bufnita,
// the bear Urs and three marks whose animator is on while the chameleon is watched).
using EduUtils.Interface;
using UnityEngine;
using static Scene;

public static class CameleonFruitCollectScene
{
    public static MainGameScript Build()
    {
        Engine.Reset();
        var cameleon = Make("cameleon", -6, -1).AddComponent<CameleonFruitCollect>();
        cameleon.Leon = Make("Leon", -6, -1, cameleon.gameObject);
        Sprite(cameleon.Leon, "leon");
        Box(cameleon.Leon, 1.5f, 1.5f);
        var animator = cameleon.Leon.AddComponent<Animator>();
        animator.Play("idle_leon");
        cameleon.tongue = Make("tongue", -5.5f, -1, cameleon.gameObject);
        Sprite(cameleon.tongue, "tongue");
        var tongueEnd = Make("tongueEnd", -4.5f, -1, cameleon.tongue);
        cameleon.tongue.transform.localScale = new Vector3(0.64f, 1, 1);
        var tip = Make("tongueTip", -4.86f, -1);
        cameleon.tongueHead = tip;
        Sprite(tip, "tongueTip");
        Box(tip, 0.3f, 0.3f, true);
        var game = tip.AddComponent<TongueController>();
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.lifeHUD = Lives(3);
        game.goodSmiley = Effect("goodSmiley");
        game.cameleon = cameleon;
        game.cameleonAnimator = animator;
        game.tongueToStretch = cameleon.tongue.transform;
        game.pointToFollow = tongueEnd.transform;
        game.barr = Make("bar", 0, 4.5f);
        Sprite(game.barr, "energyBar");
        game.barr.transform.localScale = new Vector3(0, 1, 1);
        for (int i = 0; i < 12; i++)
        {
            var fruit = Make("fruit" + (i + 1), -4.2f + i * 0.5f, -1);
            fruit.tag = "fruit";
            Sprite(fruit, i % 2 == 0 ? "fly" : "berry");
            Box(fruit, 0.4f, 0.4f, true);
        }
        var mark = Make("markScene").AddComponent<AttentionToTheExclamationMark>();
        mark.Ada = Sequence("Ada", 3, 2, mark.gameObject, "adaCalm", "adaLooking");
        mark.Bufnita = Make("Bufnita", 6, 3, mark.gameObject);
        Sprite(mark.Bufnita, "owl");
        mark.Urs = Make("Urs", 11, -2, mark.gameObject);
        Sprite(mark.Urs, "bear");
        mark.Marks = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            mark.Marks[i] = Make("mark" + (i + 1), 3 + i * 3, 3.8f, mark.gameObject);
            Sprite(mark.Marks[i], "exclamationMark").color = new Color(1, 1, 1, 0);
            mark.Marks[i].AddComponent<Animator>().enabled = false;
        }
        game.mark = mark;
        mark.time = 3;
        mark.timeRate = 8;
        return game;
    }
}
