// The OrderSentences scene as its scene file would hold it, built in code: four sentences in one
// sequence, each word an object named after itself. A wrong word shows its misspelt sprite, or,
// for the first word, is faded out (alpha 0).
using System.Linq;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using static Scene;

public static class OrderSentencesScene
{
    /// <summary>
    /// Each sentence has five words; Misspelt holds the wrong spelling of each, at the same
    /// indexes.
    /// </summary>
    static readonly string[][] Sentences =
    {
        new[] { "the", "cat", "drinks", "warm", "milk" },
        new[] { "my", "dog", "runs", "in", "parks" },
        new[] { "we", "read", "a", "good", "book" },
        new[] { "birds", "sing", "every", "sunny", "morning" },
    };

    static readonly string[][] Misspelt =
    {
        new[] { "teh", "kat", "drinx", "worm", "milc" },
        new[] { "mai", "dogg", "runz", "inn", "parx" },
        new[] { "wee", "reed", "uh", "gud", "buk" },
        new[] { "burds", "sinng", "evry", "suny", "mornin" },
    };

    public static MainGameScript Build()
    {
        Engine.Reset();
        var game = Make("SCRIPT").AddComponent<OrderSentences>();
        game.goodFX = Clip("good");
        game.badFX = Clip("bad");
        game.lifeHUD = Lives(3);
        var sentences = Make("sentences");
        // One SentenceSequence is shared by all four sentences' corrections.
        var sequence = sentences.AddComponent<SentenceSequence>();
        var goodEffect = Effect("goodEffect");
        // Index s pairs Sentences[s] with Misspelt[s] for sentence s + 1.
        for (int s = 0; s < Sentences.Length; s++)
        {
            // Each sentence sits at the origin under sentences; its words are spread along y 0.
            var sentence = Make("sentence" + (s + 1), 0, 0, sentences);
            var corrections = sentence.AddComponent<SentenceCorrections>();
            corrections.mainScript = game;
            corrections.goodEffect = goodEffect;
            corrections.sentence = sequence;
            corrections.maxWordsIndex = 2;
            // The sprites are made in code, carrying only the word as their name.
            corrections.goodWords = Sentences[s].Select(w => new Sprite { name = w }).ToArray();
            // badWords[i] is the misspelt form of goodWords[i].
            corrections.badWords = Misspelt[s].Select(w => new Sprite { name = w }).ToArray();
            corrections.goodWordsSequence = Sentences[s].Select((w, i) =>
            {
                // Words are 3 apart: x -6, -3, 0, 3 and 6.
                var word = Make(w, -6 + i * 3, 0, sentence);
                word.AddComponent<SpriteRenderer>().sprite = corrections.goodWords[i];
                Box(word, 2.5f, 1);
                return word;
            }).ToArray();
            // Words and goodWordsSequence are the same array, not a copy.
            corrections.Words = corrections.goodWordsSequence;
            // Only sentence1 starts active.
            sentence.SetActive(s == 0);
        }
        // Added after the four sentences exist as its children.
        sentences.AddComponent<ObjectSequence>();
        return game;
    }
}
