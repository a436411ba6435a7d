/*
 * Plays one of three short attention scenes on a timer and picks each scene at random. Start
 * caches Bufnita's starting position and picks the first scene with putQ. It then schedules
 * SetAnMarkActive by name to run after time seconds and again every timeRate seconds. Each run
 * enables the chosen mark's Animator, starts that scene's tweens and launches
 * ReturnDefaultObjectSetup. After a delay, that coroutine resets every object and calls putQ to
 * choose the next scene. MarkIndex is the state shared between these steps.
 */
using System.Collections;
using EduUtils.Visual;
using DG.Tweening;
using EduUtils.GameUtil;
using UnityEngine;

public class AttentionToTheExclamationMark : MonoBehaviour
{
    public ObjectSequence Ada;
    public GameObject Bufnita;
    public GameObject Urs;    
    public GameObject[] Marks;
    

    /// <summary>
    /// Starts at -1 so the first pick in putQ is never rejected.
    /// </summary>
    private int lastMarkIndex = -1;
    private Randomizer MarkRnd;
    private int MarkIndex;

    public float time;
    public float timeRate;
    private Vector3 bufnitaInitialPosition;
    private Vector3 endValue;
    private float delay;
    public bool MarksIsActive;

    void Start()
    {
        bufnitaInitialPosition = Bufnita.transform.position;
        // The target is 8 units to the right of the start at the same height. The two-argument
        // Vector3 constructor leaves z at zero.
        endValue = new Vector3(Bufnita.transform.position.x + 8f, Bufnita.transform.position.y);
        MarkRnd = new Randomizer(0, Marks.Length - 1);
        putQ();
        InvokeRepeating("SetAnMarkActive", time, timeRate);
    }
    public void putQ()
    {         
        // Rerolls until the index differs from the previous pick, so the same scene never plays
        // twice in a row.
        do
        {
            MarkIndex = MarkRnd.getRandom();         
        } while (MarkIndex == lastMarkIndex);                                    
        lastMarkIndex = MarkIndex;
    }

    void SetAnMarkActive()
    {        
            MarksIsActive = true;            
        if (MarksIsActive)
        {
            if (MarkIndex == 0)
            {
                Ada.setCurrentChildIndex(1);
                Marks[0].GetComponent<Animator>().enabled = true;
                delay = 4f;
                StartCoroutine(ReturnDefaultObjectSetup(delay));
            }
            else if (MarkIndex == 1)
            {
                Marks[1].GetComponent<Animator>().enabled = true;
                Vector3 jumpEndValue = new Vector3(Marks[1].transform.position.x, Marks[1].transform.position.y + 1f);
                // Two chained 2 second tweens move Bufnita up to 1 unit above Marks[1] and then on
                // to endValue. Together they last 4 seconds, which is the delay used here.
                Bufnita.transform.DOMove(jumpEndValue, 2f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    Bufnita.transform.DOMove(endValue, 2f).SetEase(Ease.Linear);
                });
                delay = 4f;
                StartCoroutine(ReturnDefaultObjectSetup(delay));

            }
            else
            {
                Marks[2].GetComponent<Animator>().enabled = true;
                Urs.transform.DOMoveX(9f, 1f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    // Urs moves 1 second out to x 9, waits 3 seconds, then moves 1 second to x 11.
                    // These add up to the 5 second delay below.
                    Urs.transform.DOMoveX(11f, 1f).SetDelay(3f).SetEase(Ease.Linear);

                });
                delay = 5f;
                StartCoroutine(ReturnDefaultObjectSetup(delay));
            }
        }
    }

    IEnumerator ReturnDefaultObjectSetup(float delay)
    {
        yield return new WaitForSeconds(delay);
        Ada.setCurrentChildIndex(0);
        for (int i = 0; i < Marks.Length; i++)
        {
            Marks[i].GetComponent<Animator>().enabled = false;
            // A zero-length fade makes each mark's sprite fully transparent at once.
            Marks[i].GetComponent<SpriteRenderer>().DOFade(0f, 0f);
        }
        Bufnita.transform.position = bufnitaInitialPosition;
        MarksIsActive = false;
        // The next scene is chosen only after the reset, so MarkIndex stays fixed while a scene
        // plays.
        putQ();
    }
}
