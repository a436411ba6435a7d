// The CameleonLakeCleaner scene as its scene file would hold it, built in code: four bins named
// after their kind (plasticBin, paperBin, glassBin and foodBowl, the chameleon's food), six litter
// slots in the lake, each showing one piece named <kind>_<slot> (its sprite shows the variation),
// and the chameleon with a pose for each bin and a head with the tongue below it.
using System.Linq;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using static Scene;

/// <summary>
/// Kinds and Looks drive Slot; the bins, poses and slots are built in one pass, and each sequence
/// picks its first child only once its children exist.
/// </summary>
public static class CameleonLakeCleanerScene
{
    /// <summary>
    /// Same order as the bins and the face poses, so index k names one kind in all three: 2 is
    /// glass, glassBin and faceGlass.
    /// </summary>
    static readonly string[] Kinds = { "plastic", "paper", "glass", "food" };
    /// <summary>
    /// Looks[k] are the variations of Kinds[k]; each look names the piece's sprite, and the look
    /// plus Caught names its caught sprite.
    /// </summary>
    static readonly string[][] Looks = { new[] { "bottle", "bag" }, new[] { "newspaper", "box" }, new[] { "jar", "shard" }, new[] { "fly", "worm" } };

    public static MainGameScript Build()
    {
        Engine.Reset();
        var game = Make("SCRIPT").AddComponent<CameleonLakeCleaner>();
        game.clickFX = Clip("click");
        game.goodFX = Clip("good");
        game.eatFX = Clip("eat");
        game.badFX = Clip("bad");
        game.lifeHUD = Lives(3);
        game.goodEffectPrefabs = new[] { Effect("goodEffect") };
        string[] bins = { "plasticBin", "paperBin", "glassBin", "foodBowl" };
        // The extra 4 for the last two bins leaves a gap around the chameleon at x 0: the bins
        // land at x -7, -4.5, 2 and 4.5.
        game.trashCans = bins.Select((bin, i) => Sequence(bin, -7 + i * 2.5f + (i > 1 ? 4 : 0), -4, null, "closed", "open")).ToArray();
        foreach (var bin in game.trashCans) Box(bin.gameObject, 1.5f, 1.5f);
        game.trashCanShadows = game.trashCans.Select((bin, i) =>
        {
            var shadow = Make("shadow" + (i + 1), bin.transform.position.x, -4.8f);
            Sprite(shadow, "binShadow");
            shadow.SetActive(false);
            return shadow;
        }).ToArray();
        (float x, float y)[] slots = { (-6, 3), (-3.5f, 1.5f), (-1, 3.5f), (1.5f, 1.5f), (4, 3), (6.5f, 1.5f) };
        // Select's index is zero-based, so slots are numbered from 1 and their pieces are named
        // plastic_1 up to food_6.
        game.trashObjects = slots.Select((at, s) => Slot(s + 1, at.x, at.y)).ToArray();
        game.cameleon = Make("cameleon", 0, -2.5f).AddComponent<ObjectSequence>();
        foreach (var pose in new[] { "idle", "facePlastic", "facePaper", "faceGlass", "faceFood" })
            Sequence(pose, 0, -2.5f, game.cameleon.gameObject, "still", "tongueOut", "chewing");
        // Called after the five poses are added, so child 0, idle, exists to be chosen.
        game.cameleon.setCurrentChildIndex(0);
        game.cameleonTongue = Make("tongue", 0, -2.5f);
        Sprite(game.cameleonTongue, "tongue");
        var tongueEnd = Make("tongueEnd", 0, -3.5f, game.cameleonTongue);
        // The tongue starts squashed to a tenth of its height; tongueEnd, as its child, follows
        // that scale.
        game.cameleonTongue.transform.localScale = new Vector3(1, 0.1f, 1);
        game.cameleonTongue.SetActive(false);
        // The tip is not a child of the tongue; its controller is handed the tongue to stretch and
        // tongueEnd as the point to follow.
        game.cameleonTongueEnd = Make("tongueTip", 0, -2.6f);
        Sprite(game.cameleonTongueEnd, "tongueTip");
        Box(game.cameleonTongueEnd, 0.5f, 0.5f, true);
        var tip = game.cameleonTongueEnd.AddComponent<CameleonTrashTongueController>();
        tip.mainScript = game;
        tip.tongueToStretch = game.cameleonTongue.transform;
        tip.pointToFollow = tongueEnd.transform;
        game.cameleonTongueEnd.SetActive(false);
        game.cameleonSadFace = Make("sadFace", 0, -1.2f);
        Sprite(game.cameleonSadFace, "sadFace");
        game.cameleonSadFace.SetActive(false);
        return game;
    }

    /// <summary>A slot: kinds, each of variations, each [0: the clickable piece, 1: the caught look].</summary>
    static ObjectSequence Slot(int number, float x, float y)
    {
        var slot = Make("slot" + number, x, y);
        for (int k = 0; k < Kinds.Length; k++)
        {
            var kind = Make(Kinds[k], x, y, slot);
            foreach (var look in Looks[k])
            {
                var variation = Make(look, x, y, kind);
                // Both looks of a kind in one slot carry this same name, so only the sprite tells
                // them apart.
                var piece = Make(Kinds[k] + "_" + number, x, y, variation);
                piece.tag = "trash";
                Sprite(piece, look);
                Box<PolygonCollider2D>(piece, 1, 1);
                // Added after the piece, so the caught look is the variation's child 1, drawn on
                // the foreground1 layer.
                Sprite(Make("caught", x, y, variation), look + "Caught").sortingLayerName = "foreground1";
                variation.AddComponent<ObjectSequence>().setCurrentChildIndex(0);
            }
            kind.AddComponent<ObjectSequence>().setCurrentChildIndex(0);
        }
        var sequence = slot.AddComponent<ObjectSequence>();
        sequence.setCurrentChildIndex(0);
        return sequence;
    }
}
