/*
 * Runs a mining round: a plank tweens up and down until the player presses Left or Right, then the
 * miner digs step by step in that direction, leaving holes and picking up any gem it touches.
 * Start sets up sounds, WASD-to-arrow keys and the miner's trigger, then putQ spawns gems and
 * starts the plank. moveLeft and moveRight lock the plank and call StartMovingMiner, which calls
 * itself after each step's tween until the fuel is used, then EndMining shows the score board. Its
 * next button calls NextLevel, which clears the round and calls putQ again until toAsk rounds have
 * run, after which die(1) ends the game.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Visual;
using EduUtils.Interface;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;

public class DiamondsMining : MainGameScript
{
    public AudioClip clickFX;
    public AudioClip goodFX;
    public ParticleSystemCleaner goodEffectPrefab;
    public ParticleSystemCleaner miningEffectPrefab;
    public GameObject upperBg;
    public GameObject sky;
    public Transform plank;
    public Transform plankEndPoint;
    public MiningRotatorController rotatorController;
    public Transform boyTransform;
    public Transform boyWalkWay;
    public GameObject progressBar;
    public Transform progressBarGrey;
    public Animator boyAnimator;
    public GameObject leftHolePrefab;
    public GameObject rightHolePrefab;
    public Transform holeSpawnTransform;
    public GameObject scoreBoard;
    public MiningScoreBoardController scoreBoardController;
    public GameObject gemPrefab;
    /// <summary>
    /// Gates Update and the score board's next-level button; putQ sets it and EndMining clears it
    /// after the last round.
    /// </summary>
    public bool canClick = false;
    public float plankSpeed = 5f;
    public float boySpeed = .2f;
    /// <summary>
    /// Fuel budget compared with miningFuelUsed, which grows by boySpeed per step; with 5 and .2 a
    /// dig lasts about 25 steps of 0.2 seconds each.
    /// </summary>
    public float miningFuel = 5f;
    /// <summary>
    /// Tilt in degrees applied once per Up or Down press, at the start of the next dig step.
    /// </summary>
    public float rotateAmount = 5f;
    public int numberOfGems = 10;
    public float gemMinXSpawnCoord = -20f;
    public float gemMaxXSpawnCoord = 20f;
    public float gemMinYSpawnCoord = -20f;
    public float gemMaxYSpawnCoord = 20f;
    /// <summary>
    /// Compared with a squared distance, so the real minimum gap is its square root: 5 gives about
    /// 2.24 units.
    /// </summary>
    public float distanceBetweenGems = 5f;
    public int toAsk = 5;

    float plankInitialYCoord = 0f;
    float plankMoveYCoord = 0f;
    /// <summary>
    /// Cleared on the first Left or Right press and set again only by NextLevel, so each round digs
    /// in a single direction.
    /// </summary>
    bool canMoveSideWays = true;
    bool minerIsMoving = false;
    float miningFuelUsed = 0f;
    bool canMoveRight = true;
    /// <summary>
    /// Tilt queued by moveUp or moveDown; zero means nothing is pending, and StartMovingMiner
    /// resets it to zero after applying it.
    /// </summary>
    float tmpRotateAmount = 0f;
    List<GameObject> holes;
    List<GameObject> gems;
    Randomizer rndGem;
    /// <summary>
    /// Per-gem-type counts indexed by each gem's sequence child index; NextLevel does not reset
    /// them, so the score board shows totals across rounds.
    /// </summary>
    int[] collectedGems;
    Vector3 plankInitialPosition;
    int asked;
    float progressBarXScale;
    private SoundManager sManager;
    private SoundClip clickFXClip;
    private SoundClip goodFXClip;
    private KeyboardEventSystem keyboard;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        clickFXClip = sManager.addSound(clickFX, "SFX");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        keyboard = gameObject.AddComponent<KeyboardEventSystem>();
        keyboard.addKey(KeyCode.UpArrow);
        keyboard.addKey(KeyCode.DownArrow);
        keyboard.addKey(KeyCode.RightArrow);
        keyboard.addKey(KeyCode.LeftArrow);
        keyboard.addMap(KeyCode.W, KeyCode.UpArrow);
        keyboard.addMap(KeyCode.S, KeyCode.DownArrow);
        keyboard.addMap(KeyCode.D, KeyCode.RightArrow);
        keyboard.addMap(KeyCode.A, KeyCode.LeftArrow);
        keyboard.KeyBoardEvent += Keyboard_KeyBoardEvent;

        // Saved because moveLeft mirrors the bar by negating its scale, and every dig rebuilds the
        // scale from this value.
        progressBarXScale = progressBar.transform.localScale.x;
        holes = new List<GameObject>();
        gems = new List<GameObject>();
        plankInitialPosition = plank.position;
        rndGem = new Randomizer(0, 13);
        collectedGems = new int[14];
        // Used both as the plank's resting height and as MovePlank's test for which end the plank
        // is heading toward.
        plankInitialYCoord = plank.position.y;
        plankMoveYCoord = plankInitialYCoord;
        // Gems are picked up through trigger contacts on the miner, not through clicks.
        boyTransform.gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += BoyColliderEntered;
        putQ();

    }

    private void BoyColliderEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.tag != "gem") {
            return;
        }
        // The gem's visual index, set in GenerateGems, chooses which counter goes up.
        collectedGems[(int)other.gameObject.GetComponent<ObjectSequence>().CurrentChildIndex]++;
        sManager.Play(goodFXClip);
        Instantiate(goodEffectPrefab, other.transform.position, Quaternion.identity);
        // Removing the gem from the list keeps NextLevel from destroying it a second time and
        // GetNewGemPos from spacing against it.
        if (gems.Contains(other.gameObject)) {
            gems.Remove(other.gameObject);
        }
        Destroy(other.gameObject);
    }
    
    private void Keyboard_KeyBoardEvent(KeyboardEventType keyboardEventType, KeyCode keyCode)
    {
        // Only presses count; Left and Right are honoured only while canMoveSideWays is still set,
        // and Up or Down only while digging.
        if (keyboardEventType == KeyboardEventType.PRESSED) {
            if(keyCode == KeyCode.LeftArrow) {
                if (canMoveSideWays) {
                    canMoveSideWays = false;
                    moveLeft();
                }
            } else if(keyCode == KeyCode.RightArrow)
            {
                if (canMoveSideWays)
                {
                    canMoveSideWays = false;
                    moveRight();
                }
            }
            else if(keyCode == KeyCode.DownArrow)
            {
                moveDown();
            }
            else if(keyCode == KeyCode.UpArrow)
            {
                moveUp();
            }
        }
    }

    public void moveLeft()
    {
        // Guards against starting a second recursive dig chain while one is running.
        if (minerIsMoving) {
            return;
        }
        rotatorController.isRotating = false;
        minerIsMoving = true;
        // Stops the plank's endless MovePlank tween so it stays where it was when the dig began.
        plank.DOKill();
        // A negative x scale mirrors the miner; moveUp, moveDown and StartMovingMiner read its
        // sign as the facing direction.
        boyAnimator.transform.localScale = new Vector3(-1f,1f,1f);
        boyAnimator.Play("walking_boy");
        // Empties the grey fill; Update grows it again as fuel is used.
        progressBarGrey.localScale = new Vector3(1f, 0f, 1f);
        progressBar.transform.localScale = new Vector3(progressBarXScale, -1f * progressBarXScale, progressBarXScale);
        progressBar.SetActive(true);
        StartMovingMiner(leftHolePrefab);
    }

    public void moveRight()
    {
        if (minerIsMoving) {
            return;
        }
        rotatorController.isRotating = false;
        minerIsMoving = true;
        plank.DOKill();
        boyAnimator.Play("walking_boy");
        progressBarGrey.localScale = new Vector3(1f, 0f, 1f);
        progressBar.transform.localScale = new Vector3(progressBarXScale, progressBarXScale, progressBarXScale);
        progressBar.SetActive(true);
        StartMovingMiner(rightHolePrefab);
    }

    public void moveUp()
    {
        if (!minerIsMoving) {
            return;
        }
        // Near the surface Up does not queue a tilt and instead straightens the miner.
        if (boyTransform.position.y > .5f) {
            if (boyTransform.rotation != Quaternion.identity) {
                boyTransform.rotation = Quaternion.identity;
            }
            return;
        }
        // Queues at most one tilt per step; for a miner facing left the sign is flipped so Up
        // still turns it upward on screen.
        if (tmpRotateAmount == 0f) {
            if (boyAnimator.transform.localScale.x < 0f) {
                tmpRotateAmount = -1f * rotateAmount;
            }
            else {
                tmpRotateAmount = rotateAmount;
            }
        }
    }

    public void moveDown()
    {
        if (!minerIsMoving) {
            return;
        }
        // Mirror of moveUp: facing right, Down queues -rotateAmount; facing left, it queues
        // +rotateAmount.
        if (tmpRotateAmount == 0f) {
            if (boyAnimator.transform.localScale.x < 0f) {
                tmpRotateAmount = rotateAmount;
            }
            else {
                tmpRotateAmount = -1f * rotateAmount;
            }
        }
    }

    void StartMovingMiner(GameObject holePrefab)
    {
        // Fuel is counted before the step, so the last step also runs once the total reaches
        // miningFuel.
        miningFuelUsed += boySpeed;
        if (tmpRotateAmount != 0f) {
            boyTransform.Rotate(new Vector3(0f, 0f, tmpRotateAmount));
            tmpRotateAmount = 0f;
        }
        // Each hole takes the miner's current tilt, so the tunnel follows the steering.
        GameObject hole = Instantiate(holePrefab, holeSpawnTransform.position, boyTransform.rotation);
        // The dust effect is placed 0.7 units ahead of the hole on the side the miner faces.
        float effectXSpawnCoord = boyAnimator.transform.localScale.x >= 0f ? holeSpawnTransform.position.x + .7f : holeSpawnTransform.position.x - .7f;
        Vector3 effectPos = new Vector3(effectXSpawnCoord, holeSpawnTransform.position.y, 0f);
        sManager.Play(clickFXClip);
        Instantiate(miningEffectPrefab, effectPos, boyTransform.rotation);
        holes.Add(hole);
        // The tween target is read when the step starts, and each completed step either starts the
        // next one or ends the dig.
        boyTransform.DOMove(boyWalkWay.position, boySpeed).SetEase(Ease.Linear).OnComplete ( () =>
        {
            if (miningFuelUsed < miningFuel) {
                StartMovingMiner(holePrefab);
            }
            else {
                EndMining();
            }
        });
    }

    private void Update()
    {
        if (!canClick) {
            return;
        }
        if (!progressBar.activeSelf)
        {
            return;
        }
        // The fill ratio is capped at 1 because the last step can push used fuel past the budget;
        // 2.4 of 5 gives a fill of 0.48.
        float result = miningFuelUsed / miningFuel;
        if (result > 1f) {
            result = 1f;
        }
        progressBarGrey.localScale = new Vector3(1f, result, 1f);
    }

    private void EndMining()
    {
        progressBar.SetActive(false);
        boyAnimator.Play("idle_boy");
        scoreBoard.SetActive(true);
        scoreBoardController.UpdateScore(collectedGems);
        // asked is increased in putQ, so this holds once the toAsk-th round has finished.
        if (asked >= toAsk) {
            canClick = false;
            scoreBoardController.HideNextLevelButton();
            // Invoked by name after a 3 second delay, so the method name must stay EndGame.
            Invoke("EndGame", 3f);
        }
    }

    private void EndGame()
    {
        Debug.Log("END GAME GOOD");
        die(1);
    }
    public void NextLevel()
    {
        canClick = false;
        foreach (var hole in holes) {
            Destroy(hole);
        }
        holes.Clear();
        foreach (var gem in gems)
        {
            Destroy(gem);
        }
        gems.Clear();
        // After the first round the sky is swapped for the upper background for good, and putQ
        // then leaves the rotator off.
        if (sky.activeSelf) {
            sky.SetActive(false);
            upperBg.SetActive(true);
        }
        plank.position = plankInitialPosition;
        boyTransform.localPosition = Vector3.zero;
        boyTransform.rotation = Quaternion.identity;
        minerIsMoving = false;
        canMoveSideWays = true;
        // Resetting this makes the next MovePlank send the plank toward the end point again.
        plankMoveYCoord = plankInitialYCoord;
        boyAnimator.transform.localScale = new Vector3(1f,1f,1f);
        miningFuelUsed = 0f;
        putQ();
    }

    private void putQ() 
    {
        // Counts rounds started; EndMining compares it with toAsk.
        asked++;
        GenerateGems();
        MovePlank();
        if (sky.activeSelf) {
            rotatorController.isRotating = true;
        }
        canClick = true;
    }

    private void GenerateGems()
    {
        for(int i = 0; i < numberOfGems; i++)
        {
            GameObject newGem = Instantiate(gemPrefab, GetNewGemPos(), Quaternion.identity);
            ObjectSequence sequence = newGem.GetComponent<ObjectSequence>();
            // Refills the random pool whenever it runs out, since a round may need more gems than
            // it holds.
            if (!rndGem.randomRule.hasNumbersLeft()) {
                rndGem.randomRule.Reset();
            }
            sequence.setCurrentChildIndex(rndGem.getRandom());
            gems.Add(newGem);
        }
    }

    private Vector3 GetNewGemPos()
    {
        Vector3 pos = Vector3.zero;
        bool cont = false;
        int i = 0;
        while (true) {
            pos = new Vector3(Random.Range(gemMinXSpawnCoord, gemMaxXSpawnCoord), Random.Range(gemMinYSpawnCoord, gemMaxYSpawnCoord), 0f);
            // Spots inside the strip from x -2 to 2 are thrown away; these retries do not count
            // toward the 1000-try limit.
            if (pos.x >= -2 && pos.x <= 2) {
                continue;
            }

            cont = false;
            foreach (GameObject gem in gems)
            {
                if ((gem.transform.position - pos).sqrMagnitude < distanceBetweenGems)
                {
                    cont = true;
                    break;
                }
            }
            // i counts tries that pass the strip test, including the one accepted.
            i++;
            if (!cont || i >= 1000) {
                break;
            }
        }
        if(i >= 1000)
        {
            Debug.Log("Infinite loop detected, force exited!");
            // After 1000 crowded tries the gem is placed at (-50, -50).
            pos = new Vector3(-50f, -50f, 0f);
        }
        return pos;
    }

    private void MovePlank()
    {
        // Toggles the target height on each call; the first call goes to the end point and sets
        // the rotator to spin left.
        if (plankMoveYCoord == plankInitialYCoord) {
            plankMoveYCoord = plankEndPoint.position.y;
            rotatorController.ChangeRotationToLeft();
        }
        else {
            plankMoveYCoord = plankInitialYCoord;
            rotatorController.ChangeRotationToRight();
        }
        // OnComplete calls MovePlank again, so the plank keeps moving back and forth until a
        // DOKill stops it.
        plank.DOMoveY(plankMoveYCoord, plankSpeed).SetEase(Ease.InOutSine).OnComplete(MovePlank);

    }

}
