/*
 * Runs a stacking game. Each round creates a house element of random rank, and the arrow spins to
 * a random stack. When the spin stops, a timer bar runs. Clicking the main stack, or letting the
 * timer run out, drops the element onto that stack through doMoveToStack. That coroutine also
 * clears full stacks, counts them and starts the next round. Between drops the player can move top
 * elements between stacks by clicking an origin and then a target. A stack accepts only a rank
 * higher than its top, failed moves cost lives, and die ends the game on a loss or after toClear
 * stacks are cleared.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HouseBuilderWheelOfFortune : MainGameScript {
    public float timeToAct = 5f;
    public int toClear = 5;

    public LifeHUD lifeHUD;
    public AudioClip clickFX;
    public AudioClip goodClick;
    public AudioClip badClick;
    private SoundManager sManager;
    private SoundClip clickFXClip;
    private SoundClip goodClickClip;
    private SoundClip badClickClip;

    public HouseArrow arrow;
    public ObjectSequence houseElementPrefab;
    /// <summary>
    /// Awake replaces these with six empty stacks. Index i here matches colliders[i].
    /// </summary>
    public HouseElementStack[] stacks;
    public GameObject[] colliders;
    public ScalingBar bar;
    public ParticleSystemCleaner goodEffectPrefab;
    public ParticleSystemCleaner badEffectPrefab;
    public GameObject highlightPrefab;
    public GameObject mainStack;
    private GameObject highlight;

    private ObjectSequence houseElement;
    /// <summary>
    /// Picks the target stack for each element. Its last pick is read back with getLastBlock when
    /// the element is dropped.
    /// </summary>
    private Randomizer positionRandom;
    private Randomizer houseRandom;    
    bool movingBar = false;
    private float startTime;
    private bool canClick = true;
    /// <summary>
    /// Holds the stack picked by the first click of a two-click move, or null when none is
    /// selected.
    /// </summary>
    private HouseElementStack originStack;
    int cleared;

    /// <summary>
    /// True only between the end of a spin and the drop of the element, so the main stack cannot be
    /// clicked during a spin.
    /// </summary>
    bool canClickMain = false;

    void Awake()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        clickFXClip = sManager.addSound(clickFX, "SFX");
        goodClickClip = sManager.addSound(goodClick, "SFX");
        badClickClip = sManager.addSound(badClick, "SFX");
        // Six fresh stacks are made in Awake so that Start can build the position randomizer over
        // them.
        stacks = new HouseElementStack[6] { new HouseElementStack(), new HouseElementStack(), new HouseElementStack(), new HouseElementStack(), new HouseElementStack(), new HouseElementStack() };
    }

    // Use this for initialization
    void Start () {
        positionRandom = Randomizer.CreateRandomizer<EduUtils.GameUtil.RandomizerRules.SemiRandom>(stacks, false);
        houseRandom = Randomizer.CreateRandomizer<EduUtils.GameUtil.RandomizerRules.SemiRandom>(houseElementPrefab.children, false);
        arrow.DoneSpin += Arrow_DoneSpin;
        foreach (GameObject stack in colliders)
        {
            MouseEventSystem mouse = stack.AddComponent<MouseEventSystem>();
            mouse.MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(doStackClick);
        }
        MouseEventSystem mainMouse = mainStack.AddComponent<MouseEventSystem>();
        mainMouse.MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(clickMainStack);
        putQ();
    }

    void clickMainStack(GameObject target,MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClickMain)
        {
            movingBar = false;
            // Drops the current element on the stack the arrow pointed at. askNext is true, so the
            // next round starts afterwards.
            StartCoroutine(doMoveToStack(houseElement, positionRandom.randomRule.getLastBlock(), true));
            canClickMain = false;
        }
    }

    void doStackClick(GameObject target,MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClick)
        {
            Debug.Log("click!");
            sManager.Play(clickFXClip);
            int clickedIndex = System.Array.IndexOf(colliders, target);
            HouseElementStack clicked = stacks[clickedIndex];
            // Handles three cases. Clicking the selected stack again deselects it. Clicking
            // another stack tries to move the selected stack's top onto it. With no selection, the
            // click selects and highlights the stack.
            if (clicked == originStack)
            {
                originStack = null;
                if(highlight != null)
                {
                    Destroy(highlight);
                }
            }
            else if(originStack != null)
            {
                if (originStack.GetTopOfStack() != null)
                {
                    // The rank is checked before removing, so a refused move leaves both stacks
                    // unchanged.
                    if (clicked.CanAdd(originStack.GetTopOfStack()))
                    {
                        // Moves between stacks pass askNext as false, so they never start a new
                        // round.
                        ObjectSequence element = originStack.Remove();
                        StartCoroutine(doMoveToStack(element, clickedIndex));
                    }
                    else {
                        Debug.Log("Bad click");
                        sManager.Play(badClickClip);
                        if (lifeHUD.decreaseLifes() <= 0)
                        {
                            canClick = false;
                            // Stops the spin and the timer, so no element is placed after the loss.
                            arrow.Kill();
                            movingBar = false;
                            canClickMain = false;
                            StopAllCoroutines();
                            Debug.Log("END GAME BAD!!!");
                            die(0);
                            return;
                        }
                    }
                }
                originStack = null;
                if (highlight != null)
                {
                    Destroy(highlight);
                }
            }
            else
            {
                originStack = clicked;
                if (highlight != null)
                {
                    Destroy(highlight);
                }
                highlight = Instantiate(highlightPrefab, colliders[clickedIndex].transform.position, Quaternion.identity);
            }            
        }
    }

    private void Arrow_DoneSpin()
    {
        // The timer starts only when the spin ends, so spin time does not count against the
        // player.
        startTime = Time.time;
        movingBar = true;
        canClickMain = true;
    }

    void putQ()
    {
        houseElement = Instantiate(houseElementPrefab);
        houseElement.transform.position = new Vector3(0, 0, 0);
        int index = houseRandom.getRandom();
        // If the rank is already on a stack, it is drawn again with a 65% chance. The second draw
        // is kept even if it is also on screen.
        if (hasOnScreen(index) && Random.Range(0f, 1f) <= 0.65f)
        {
            Debug.Log("forcing other element!");
            index = houseRandom.getRandom();
        }
        houseElement.setCurrentChildIndex(index);
        arrow.RotateTo(positionRandom.getRandom(),5f);
    }

    bool hasOnScreen(int index)
    {
        foreach(HouseElementStack stack in stacks)
        {
            if (stack.Has(index))
            {
                return true;
            }
        }
        return false;
    }

	void Update ()
    {
		if(movingBar)
        {
            // Each rank adds half a second. With timeToAct 5, rank 2 and 3 seconds gone, the time
            // left is 5 − 3 + 1 = 3 seconds.
            float timeLeft = startTime + timeToAct - Time.time + ((float)houseElement.CurrentChildIndex)*0.5f;
            timeLeft = timeLeft < 0f ? 0f : timeLeft;
            bar.precentage = ScalingBar.calculatePrecentage(timeLeft,timeToAct);
            // The clamp above makes this exact-zero test hit once time runs out.
            if(timeLeft == 0f)
            {
                movingBar = false;
                StartCoroutine(doMoveToStack(houseElement, positionRandom.randomRule.getLastBlock(),true));
                canClickMain = false;
            }
        }
	}

    IEnumerator doMoveToStack(ObjectSequence element,int stackIndex,bool askNext=false)
    {
        element.transform.DOMove(colliders[stackIndex].transform.position, 0.5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.5f);
        // Add refuses the element unless its rank is above the stack's top; for example, rank 1 is
        // refused onto a stack topped by rank 2.
        if (stacks[stackIndex].Add(element))
        {
            Debug.Log("good move");
            sManager.Play(goodClickClip);
        }
        else {
            Instantiate(badEffectPrefab, colliders[stackIndex].transform.position, Quaternion.identity);
            Debug.Log("bad move, take life?");
            sManager.Play(badClickClip);
            if (lifeHUD.decreaseLifes() <= 0){
                canClick = false;
                StopAllCoroutines();
                Debug.Log("END GAME BAD!!!");
                die(0);
                // Once the game is lost, skips destroying the element, clearing stacks and
                // starting a next round.
                yield break;
            }            
            // A refused element is destroyed, so the only lasting cost is the lost life.
            Destroy(element.gameObject);
        }
        // Every full stack is scored and emptied in one pass, so one move can clear more than one
        // stack.
        for (int i = 0; i < stacks.Length; i++)
        {
            HouseElementStack stack = stacks[i];
            if (stack.isComplete())
            {
                Instantiate(goodEffectPrefab, colliders[i].transform.position, Quaternion.identity);
                stack.Clear();
                cleared++;
            }
        }
        if (cleared >= toClear)
        {
            // gameIsDead prevents a win after die has already been called.
            if (!gameIsDead)
            {
                Debug.Log("end game good!");
                canClick = false;
                arrow.Kill();
                movingBar = false;
                canClick = false;
                die(1);
            }
        }
        else if (askNext) {
            putQ();
        }
    }
}

/// <summary>
/// An ordered pile of elements whose ranks, read from CurrentChildIndex, rise strictly from bottom
/// to top.
/// </summary>
[System.Serializable]
public class HouseElementStack
{
    [SerializeField]
    List<ObjectSequence> stack = new List<ObjectSequence>();
    public int LastElementRank
    {
        // Returns -1 for an empty stack, so any element of rank 0 or above can start a pile.
        get { return stack.Count == 0 ? -1 : (int)stack[stack.Count - 1].CurrentChildIndex; }
    }

    public bool Add(ObjectSequence element)
    {
        if(element.CurrentChildIndex > LastElementRank)
        {
            stack.Add(element);
            return true;
        }
        return false;
    }

    public bool CanAdd(ObjectSequence element)
    {
        return element.CurrentChildIndex > LastElementRank;
    }

    public bool isComplete()
    {
        // A stack is full at exactly four elements. Since ranks rise strictly, it needs four
        // distinct ranks.
        return stack.Count == 4;
    }

    public bool Has(int elementValue)
    {
        foreach (ObjectSequence obj in stack)
        {
            if ((int)obj.CurrentChildIndex == elementValue)
            {
                return true;
            }
        }
        return false;
    }

    public ObjectSequence Remove()
    {
        // Returns null on an empty stack instead of indexing the list.
        if (LastElementRank == -1)
        {
            return null;
        }
        else {
            ObjectSequence last = stack[stack.Count - 1];
            stack.RemoveAt(stack.Count - 1);
            return last;
        }
    }

    public ObjectSequence GetTopOfStack()
    {
        if (LastElementRank == -1)
        {
            return null;
        }
        else
        {
            return stack[stack.Count - 1];
        }
    }

    public void Clear()
    {
        foreach(ObjectSequence element in stack)
        {
            // Destroys the elements' GameObjects before dropping the list, so cleared elements
            // leave the scene.
            GameObject.Destroy(element.gameObject);
        }
        stack = new List<ObjectSequence>();
    }
}
