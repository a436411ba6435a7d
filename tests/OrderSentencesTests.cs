/*
 * Plays the sentence game by clicking words in the sentence that the "sentences" sequence
 * currently shows. A word counts as wrong from its sprite and alpha, not from any flag. One test
 * fixes every wrong word in four sentences and expects a win with 3 lives. The other clicks words
 * that were already right and expects a loss.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class OrderSentencesTests : Play
{
    static OrderSentences Start()
    {
        var game = (OrderSentences)OrderSentencesScene.Build();
        Wait(0.5f);
        return game;
    }

    static SentenceCorrections Current() => GameObject.Find("sentences").GetComponent<ObjectSequence>().CurrentChild.GetComponent<SentenceCorrections>();

    /// <summary>The words shown wrong: a sprite other than the word's own, or faded out.</summary>
    static GameObject[] WrongWords(SentenceCorrections sentence) => sentence.goodWordsSequence.Where((word, i) =>
    {
        var look = word.GetComponent<SpriteRenderer>();
        return look.sprite != sentence.goodWords[i] || look.color.a < 1;
    }).ToArray();

    [Fact]
    public void PuttingEveryWrongWordRightWins()
    {
        var game = Start();
        for (int s = 0; s < 4; s++)
        {
            var wrong = WrongWords(Current());
            // The number of wrongly shown words must equal the sentence's maxWordsIndex.
            Assert.Equal(Current().maxWordsIndex, wrong.Length);
            foreach (var word in wrong) Click(word.name);
            Assert.Empty(WrongWords(Current()));
            // Lives are still checked as 3 below, so this click on an already right word in the
            // last sentence must not cost a life.
            if (s == 3) Click(Current().goodWordsSequence.Except(wrong).First().name);
            Wait(1.2f);
        }
        Assert.Equal(3, game.lifeHUD._currentLifes);
        Won(game, "END GAME GOOD");
    }

    [Fact]
    public void ClickingRightWordsLoses()
    {
        var game = Start();
        var wrong = WrongWords(Current());
        // The right words are those not in the wrong list; this test needs at least three of them.
        var right = Current().goodWordsSequence.Except(wrong).ToArray();
        Click(right[0].name);
        Click(right[0].name);
        Assert.Equal(2, game.lifeHUD._currentLifes);
        // After the drop to 2, the two further distinct right words are expected to end the game
        // lost.
        Click(right[1].name);
        Click(right[2].name);
        Lost(game, "END GAME BAD");
    }
}
