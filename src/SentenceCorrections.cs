/*
 * Runs a find-the-wrong-word game on the current sentence. DoStart hooks every child's mouse
 * events to DetectBadWord and marks maxWordsIndex words as wrong. It does this by hiding word 0 or
 * by swapping a word's sprite for its badWords entry, and it records each index in badWordsToList.
 * Each correct click restores that word's good sprite. Once Asked reaches maxWordsIndex, the game
 * moves to the next sentence or ends after one second. Wrong clicks cost lives through
 * mainScript's lifeHUD and can end the game with die(0).
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Events;
using DG.Tweening;
using System.Collections.Generic;
using EduUtils.Visual;

public class SentenceCorrections : MonoBehaviour
{
    public OrderSentences mainScript;
    public ParticleSystemCleaner goodEffect;
    public SentenceSequence sentence;
    public int Asked;

    private bool canClick;
    public float distance;
    private int lastWord = -1;
    public int maxWordsIndex;

    public float delay;
    public GameObject[] goodWordsSequence;
    public GameObject[] Words;
    public Sprite[] badWords;
    public Sprite[] goodWords;
    /// <summary>
    /// Holds the indices into goodWordsSequence of the words shown as wrong. DetectBadWord counts a
    /// click as correct only for these.
    /// </summary>
    List<int> badWordsToList = new List<int>();



    private Randomizer wordRnd;

    void Start()
    {
        canClick = true;
        Asked = 0;
        wordRnd = new Randomizer(0, goodWordsSequence.Length - 1);
        DoStart();
    }
    void DoStart()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Sends each child's clicks to DetectBadWord, which looks the child up in
            // goodWordsSequence.
            transform.GetChild(i).gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(DetectBadWord);
        }    
        for (int i = 0; i < maxWordsIndex; i++)
        {
            int j;
            // Rerolls until the index differs from the one picked just before.
            do
            {
                j = wordRnd.getRandom();
            } while (j == lastWord);
            lastWord = j;           

            if (j == 0)
            {
                // Word 0 is made wrong by fading it to transparent at once instead of swapping its
                // sprite.
                goodWordsSequence[j].GetComponent<SpriteRenderer>().DOFade(0f, 0f);
                badWordsToList.Add(j);
            }
            else 
            {
                // Sentence 0, word 1 and sentence 3, words 2 and 4 are also shifted when swapped.
                // DetectBadWord shifts them back on a correct click.
                if (sentence.index == 0 && j == 1)
                {
                    Vector3 pos = new Vector3 (goodWordsSequence[j].transform.position.x -0.2f, goodWordsSequence[j].transform.position.y);
                    goodWordsSequence[j].transform.position = pos;
                    goodWordsSequence[j].GetComponent<SpriteRenderer>().sprite = badWords[j];
                    badWordsToList.Add(j);
                }
                if (sentence.index == 3)
                {
                    if(j == 2 || j == 4)
                    {
                        Vector3 pos = new Vector3(goodWordsSequence[j].transform.position.x, goodWordsSequence[j].transform.position.y + 0.05f);
                        goodWordsSequence[j].transform.position = pos;
                        goodWordsSequence[j].GetComponent<SpriteRenderer>().sprite = badWords[j];
                        badWordsToList.Add(j);
                    }
                }
                goodWordsSequence[j].GetComponent<SpriteRenderer>().sprite = badWords[j];
                badWordsToList.Add(j);
            }
        }      
    }

    void DetectBadWord(GameObject target, MouseEventType type)
    {
        
        if (type == MouseEventType.DOWN && canClick)
        {
            // IndexOf returns -1 for a child not in goodWordsSequence. -1 is never in
            // badWordsToList, so such clicks count as wrong.
            var x = System.Array.IndexOf(goodWordsSequence, target);            
                if (badWordsToList.Contains(x))
                {
                    Debug.Log("Good Click");
                    Asked++;
                    mainScript.sManager.Play(mainScript.goodFXClip);


                    if (sentence.index == 0 && x == 1)
                    {
                        Vector3 pos = new Vector3(goodWordsSequence[x].transform.position.x + 0.1f, goodWordsSequence[x].transform.position.y);
                        goodWordsSequence[x].transform.position = pos;

                    }
                    if (sentence.index == 3)
                    {
                        if (x == 2 || x == 4)
                        {
                           Vector3 pos = new Vector3(goodWordsSequence[x].transform.position.x, goodWordsSequence[x].transform.position.y - 0.03f);
                           goodWordsSequence[x].transform.position = pos;
                        }
                    }
                    Instantiate(goodEffect, goodWordsSequence[x].transform.position, Quaternion.identity);
                    // Disabling the collider stops the same word from being counted again.
                    target.GetComponent<BoxCollider2D>().enabled = false;
                    // Fades the word back in to full opacity, which undoes the hiding of word 0.
                    goodWordsSequence[x].GetComponent<SpriteRenderer>().DOFade(1f, 0f);
                    goodWordsSequence[x].GetComponent<SpriteRenderer>().sprite = goodWords[x];
                    if (Asked >= maxWordsIndex)
                    {
                        // sentence.index counts from 0, so the last sentence sits at childCount −
                        // 1 of the sentence object.
                        if (sentence.index >= sentence.transform.childCount - 1)
                        {
                            canClick = false;
                            Invoke("EndGame", 1f);
                        }
                        else
                        {
                            canClick = false;
                            // The one second delay leaves time for the good effect to show before
                            // the sentence changes.
                            Invoke("GetNextSentence", 1f);
                        }
                    }
                }
                else
                {
                    Debug.Log("bad click");
                    mainScript.sManager.Play(mainScript.badFXClip);
                    // A wrong word loses its collider, so each wrong word costs at most one life.
                    target.GetComponent<BoxCollider2D>().enabled = false;
                    if (mainScript.lifeHUD.decreaseLifes() <= 0)
                    {
                        canClick = false;
                        // Cancels a pending EndGame or GetNextSentence, so nothing runs after the
                        // loss.
                        CancelInvoke();
                        StopAllCoroutines();
                        Debug.Log("END GAME BAD");
                        mainScript.die(0);
                    }
                }      
        }
    }
    void GetNextSentence()
    {
        sentence.index++;
        // Calls Start directly to show the child for the new index.
        sentence.Start();
    }

    void EndGame()
    {
        Debug.Log("END GAME GOOD");
        canClick = false;
        mainScript.die(1);
    }
}
