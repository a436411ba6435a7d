/*
 * Runs a division quiz: each question shows a product and a divisor, and the player clicks the
 * button for the quotient. putQ builds a question, and doNrBtnClick checks the click against the
 * hidden third bottom display. On a correct answer, doQuestionHide slides the panel away and then
 * asks again or ends the game. asked and askedCald carry progress across questions. A wrong button
 * costs one life, and the game ends with die(0) when lives run out or with die(1) after toAsk
 * questions.
 */
using EduUtils.GameUtil;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Sound;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BrickDivider : MainGameScript
{
    [Range(4, 9)]
    public int toAsk = 6;
    public AudioClip goodFX;
    public AudioClip badFX;
    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    public LifeHUD lifeHUD;

    public NumberDisplay topDisplay;
    public GameObject questionHolder;
    public NumberDisplay[] bottomNumbers;
    public GameObject[] numberButtons;
    public GameObject[] santiers;
    public EduUtils.Visual.ObjectSequence buildingMaterial;
    public EduUtils.Visual.ParticleSystemCleaner goodEffectPrefab;

    [ReadOnly]
    public int asked;
    private Randomizer nrRandom = new Randomizer(1, 9, false);
    private int nr1;
    private int nr2;
    private int result;
    /// <summary>
    /// Holds the text of every question asked so far, such as "12:3=4", so that no question repeats
    /// within a game.
    /// </summary>
    private List<string> askedCald = new List<string>();

    private Randomizer materialRandom;
    private bool canClick = true;
    /// <summary>
    /// Holds the wrong buttons already pressed for the current question, so pressing one again
    /// costs no further life. putQ resets it.
    /// </summary>
    private List<GameObject> badClicks;

    public void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        foreach (GameObject targetGO in numberButtons)
        {
            MouseEventSystem mouse = targetGO.AddComponent<MouseEventSystem>();
            mouse.MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(doNrBtnClick);
        }        
        materialRandom = new Randomizer(buildingMaterial.children, false);        
        putQ();
    }

    void putQ()
    {
        questionHolder.transform.DOMoveY(4.26f, 0.5f).SetEase(Ease.Linear);
        bottomNumbers[2].gameObject.SetActive(false);
        bool done = false;
        string calc = "";
        while (!done)
        {
            // The division is built backwards from the divisor and quotient, so it always comes
            // out exact. For example, nr2 3 and result 4 give nr1 12 and the text "12:3=4".
            nr2 = nrRandom.getRandom(true);
            result = nrRandom.getRandom(true);
            nr1 = nr2 * result;
            calc = nr1 + ":" + nr2 + "=" + result;
            // Rejects 1 as divisor or quotient and rejects any question already asked this game.
            if(result < 10 && nr2 != 1 && result != 1 && !askedCald.Contains(calc) && nr2 < 10) {
                done = true;
            }
        }
        askedCald.Add(calc);
        Debug.Log(calc);
        buildingMaterial.setCurrentChildIndex(materialRandom.getRandom());

        // Holds the three values in display order, so bottomNumbers must have no more than three
        // entries.
        int[] arr = { nr1, nr2, result };
        topDisplay.setNumber(nr1);
        for (int i = 0; i < bottomNumbers.Length; i++)
        {
            bottomNumbers[i].setNumber(arr[i]);
        }
        foreach (GameObject go in santiers)
        {
            go.SetActive(false);
            // Only the santier whose name is the divisor's digits stays active. For nr2 3, that
            // object must be named "3".
            if(go.name == nr2.ToString())
            {
                go.SetActive(true);
            }
        }
        badClicks = new List<GameObject>();
        canClick = true;
        asked++;
    }

    void doNrBtnClick(GameObject target,MouseEventType type)
    {
        if(type == MouseEventType.DOWN && canClick)
        {
            // A button's position in numberButtons is the digit it stands for. For a quotient of
            // 4, only numberButtons[4] is correct.
            if (System.Array.IndexOf(numberButtons, target) == bottomNumbers[2].Number)
            {
                Debug.Log("good click");
                sManager.Play(goodFXClip);
                canClick = false;
                bottomNumbers[2].gameObject.SetActive(true);
                Instantiate(goodEffectPrefab, bottomNumbers[2].transform.position, Quaternion.identity);
                // canClick stays false until the next putQ, so clicks made while the panel hides
                // do not count.
                StartCoroutine(doQuestionHide());
            }
            else if(!badClicks.Contains(target))
            {
                badClicks.Add(target);
                Debug.Log("bad click");
                sManager.Play(badFXClip);
                if(lifeHUD.decreaseLifes() <= 0)    {
                    canClick = false;
                    // Stops a pending doQuestionHide, so no new question or win follows the loss.
                    StopAllCoroutines();
                    Debug.Log("END GAME BAD!!!");
                    die(0);
                }
            }
        }
    }

    IEnumerator doQuestionHide()
    {
        questionHolder.transform.DOMoveY(6.88f, 0.5f).SetEase(Ease.Linear);        
        // Waits for the 0.5 second slide to finish before building the next question.
        yield return new WaitForSeconds(0.5f);
        if (asked < toAsk) { 
            putQ();        
        }
        else
        {
            Debug.Log("end game good!");
            die(1);
        }
    }
}
