/*
 * Runs a matching round in which the player picks a bin, then clicks a piece of litter whose type
 * fits it, and the cameleon's tongue fetches it. Start randomizes which litter each slot shows and
 * wires the click handlers. A wrong litter click costs a life. CameleonTrashTongueController grabs
 * the piece and calls back TrashCollected, which throws it into the selected bin, or has the
 * cameleon chew it when the bin at index 3 is selected. The shared canClick flag blocks input from
 * a good click until that animation ends, and the round is won once no litter slot is active.
 */
using EduUtils.GameUtil;
using System.Collections;
using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.Interface;
using EduUtils.Data;
using EduUtils;
using DG.Tweening;

public class CameleonLakeCleaner : MainGameScript
{
    public LifeHUD lifeHUD;

    public AudioClip clickFX;

    public AudioClip goodFX;

    public AudioClip eatFX;

    public AudioClip badFX;

    public ParticleSystemCleaner[] goodEffectPrefabs;

    public ObjectSequence[] trashCans;

    public GameObject[] trashCanShadows;

    public ObjectSequence[] trashObjects;

    public ObjectSequence cameleon;

    public GameObject cameleonTongue;

    public GameObject cameleonTongueEnd;

    public GameObject cameleonSadFace;

    /// <summary>
    /// Gate for both click handlers; cleared while the tongue or a throw is animating and at game
    /// end.
    /// </summary>
    public bool canClick;

    /// <summary>
    /// Index into trashCans and trashCanShadows of the selected bin, or -1 when none is selected,
    /// both at start and after a wrong litter click.
    /// </summary>
    int currentTrashCanClicked = -1;

    /// <summary>
    /// Head the tongue was attached to in LaunchTongue; TrashCollected reuses it to straighten the
    /// head, so LaunchTongue must have run first.
    /// </summary>
    Transform cameleonHeadTransform;

    SoundManager sManager;
    SoundClip clickFXClip;
    SoundClip goodFXClip;
    SoundClip eatFXClip;
    SoundClip badFXClip;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        clickFXClip = sManager.addSound(clickFX, "SFX");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        eatFXClip = sManager.addSound(eatFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        // Every slot draws its type index from one Randomizer built on slot 0's children, so all
        // slots must list the same types in the same order.
        Randomizer randomTrash = new Randomizer(trashObjects[0].children, false);
        for (int i = 0; i < trashObjects.Length; i++)
        {
            if (!randomTrash.randomRule.hasNumbersLeft())
                randomTrash.randomRule.Reset();
            ObjectSequence thisTrashObjectSequence = trashObjects[i];
            thisTrashObjectSequence.setCurrentChildIndex(randomTrash.getRandom(false));
            
            ObjectSequence thisTrashVariationSequence = thisTrashObjectSequence.CurrentChild.GetComponent<ObjectSequence>();

           int randomVariation = Random.Range(0, thisTrashVariationSequence.children.Length);

            thisTrashVariationSequence.setCurrentChildIndex(randomVariation);

            GameObject thisTrashObject = thisTrashVariationSequence.CurrentChild;

            // Handlers go on child 0 of the chosen variation, the same child whose
            // PolygonCollider2D ActivateOtherTrashColliders toggles and whose name
            // TrashObjectClicked matches.
            var thisTrashMouseEventSystem = thisTrashObject.transform.GetChild(0).gameObject.GetOrAddComponent<MouseEventSystem>();
            thisTrashMouseEventSystem.MouseEvent += TrashObjectClicked;
        }

        for (int i = 0; i < trashCans.Length; i++)
        {
            ObjectSequence thisTrashCanObjectSequence = trashCans[i];
            var thisTrashCanObjectMouseEventSystem = thisTrashCanObjectSequence.gameObject.GetOrAddComponent<SequenceMouseEvent>();
            thisTrashCanObjectMouseEventSystem.MouseEvent += TrashCanClicked;
        }

        putQ();
    }

    private void TrashObjectClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.OnClick && canClick)
        {
            // With no bin selected, a litter click does nothing and costs no life.
            if (currentTrashCanClicked <= -1)
                return;

            // The part of the clicked name before the first underscore must appear in the bin's
            // name, e.g. a target named plastic_2 matches a bin whose name contains plastic; a
            // name with no underscore is compared whole.
            if (trashCans[currentTrashCanClicked].name.Contains(target.name.Split('_')[0]))
            {
                canClick = false;

                Debug.Log("Good click");
                sManager.Play(clickFXClip);

                LaunchTongue(target);
            }
            else
            {
                Debug.Log("Bad click");
                sManager.Play(badFXClip);

                cameleonSadFace.SetActive(true);

                // Child 0 is the pose with no bin selected; TrashCanClicked uses children from 1
                // up.
                cameleon.setCurrentChildIndex(0);

                trashCanShadows[currentTrashCanClicked].SetActive(false);
                currentTrashCanClicked = -1;

                // Invoked by method name, so this string must change along with ResetSadFace.
                Invoke("ResetSadFace", 0.5f);   

                if (lifeHUD.decreaseLifes() <= 0)
                {
                    canClick = false;
                    // Cancelling invokes also drops the pending ResetSadFace, so the sad face
                    // stays shown at the end.
                    CancelInvoke();
                    StopAllCoroutines();
                    Debug.Log("END GAME BAD");
                    die(0);
                }
            }
        }
    }

    void ResetSadFace()
    {
        cameleonSadFace.SetActive(false);
    }

    private void LaunchTongue(GameObject target)
    {
        // Unsubscribing stops further clicks on this piece from relaunching; the retraction
        // callback below subscribes it again.
        target.GetComponent<MouseEventSystem>().MouseEvent -= TrashObjectClicked;
        cameleonTongue.transform.DOKill();

        var cameleonChildSequence = cameleon.CurrentChild.GetComponent<ObjectSequence>();

        // Within the selected-bin pose, child 1 is the head used while the tongue is out; child 0
        // is the resting head and ChewFood sets child 2.
        cameleonChildSequence.setCurrentChildIndex(1);

        cameleonTongue.SetActive(true);
        cameleonTongueEnd.SetActive(true);

        cameleonHeadTransform = cameleonChildSequence.CurrentChild.transform;
        cameleonTongue.transform.parent = cameleonHeadTransform;
        cameleonTongueEnd.transform.parent = cameleonHeadTransform;
        cameleonHeadTransform.LookAt2D(target.transform);

        // Adds a quarter turn on z on top of the aim from LookAt2D, keeping x and y.
        cameleonHeadTransform.eulerAngles = new Vector3(cameleonHeadTransform.eulerAngles.x,
                                                        cameleonHeadTransform.eulerAngles.y,
                                                        cameleonHeadTransform.eulerAngles.z + 90);

        // Other pieces lose their colliders while the tongue is out, so its trigger cannot grab a
        // piece lying on its path.
        ActivateOtherTrashColliders(target, false);

        // Extends to y scale 17 in 0.5 s, then shrinks to 0.1 in another 0.5 s; the inner callback
        // puts head, tongue, colliders and handler back.
        cameleonTongue.transform.DOScaleY(17, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
        {

            cameleonTongue.transform.DOScaleY(0.1f, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
            {
                ActivateOtherTrashColliders(target, true);

                cameleonHeadTransform.rotation = Quaternion.identity;

                cameleonTongue.transform.parent = null;
                cameleonTongueEnd.transform.parent = null;

                cameleonChildSequence.setCurrentChildIndex(0);

                cameleonTongue.SetActive(false);
                cameleonTongueEnd.SetActive(false);

                // The missed litter can be fetched again.
                target.GetComponent<MouseEventSystem>().MouseEvent += TrashObjectClicked;
                canClick = true;

            });
        });
    }

    /// <summary>
    /// Skips targetToSkip and any slot already deactivated by collection.
    /// </summary>
    private void ActivateOtherTrashColliders(GameObject targetToSkip, bool isEnabled)
    {
        foreach (ObjectSequence trash in trashObjects)
        {
            var trashVariation = trash.CurrentChild.GetComponent<ObjectSequence>();

            var trashCollider = trashVariation.CurrentChild.transform.GetChild(0).gameObject;

            if (trash.gameObject.activeSelf && trashCollider != targetToSkip)
                trashCollider.GetComponent<PolygonCollider2D>().enabled = isEnabled;
        }
    }

    /// <summary>
    /// True only when no litter slot is active.
    /// </summary>
    private bool GameWon()
    {
        bool hasWon = true;

        foreach (ObjectSequence trash in trashObjects)
        {
            if (trash.gameObject.activeSelf)
            {
                hasWon = false;
                break;
            }
        }

        return hasWon;
    }

    void TrashCanClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.OnClick && canClick)
        {
            int index = System.Array.IndexOf(trashCans, target);

            if (currentTrashCanClicked > -1)
            {
                trashCanShadows[currentTrashCanClicked].SetActive(false);
            }

            currentTrashCanClicked = index;
            trashCanShadows[currentTrashCanClicked].SetActive(true);

            // The pose index is the bin index plus one, e.g. bin 2 shows child 3; TrashCollected
            // subtracts one to get the bin back.
            cameleon.setCurrentChildIndex(currentTrashCanClicked+1);
        }
    }

    void putQ()
    {
        canClick = true;
    }

    /// <summary>
    /// trashObject is the litter slot that the tongue controller carried, not its collider child.
    /// </summary>
    public void TrashCollected(GameObject trashObject, MouseEventSystem trashSequenceMouseEvent)
    {
        if (trashObject == null)
            return;

        // Pose k+1 means trashCans[k], as set in TrashCanClicked.
        int trashIndex = (int)cameleon.CurrentChildIndex;

        trashSequenceMouseEvent.MouseEvent -= TrashObjectClicked;

        ActivateOtherTrashColliders(trashObject, true);

        cameleonHeadTransform.rotation = Quaternion.identity;

        cameleonTongue.transform.parent = null;
        cameleonTongueEnd.transform.parent = null;

        var cameleonChildSequence = cameleon.CurrentChild.GetComponent<ObjectSequence>();
        cameleonChildSequence.setCurrentChildIndex(0);

        // Detached from the tongue holder, which keeps following its point, and placed at the
        // cameleon before the throw.
        trashObject.transform.parent = null;
        trashObject.transform.position = cameleon.transform.position;

        cameleonTongue.SetActive(false);
        cameleonTongueEnd.SetActive(false);

        // Pose 4, i.e. bin index 3, takes the eating branch; every other pose throws the piece
        // into its bin.
        if (trashIndex != 4)
        {
            // Child 1 is the bin's open state; CloseTrashCan sets child 0 again 0.1 s after
            // landing.
            trashCans[trashIndex - 1].setCurrentChildIndex(1);

            // For pose 2 the piece jumps to 0.5 above trashCans[1] with arc height 1.5 and one
            // hop, shrinking to 0.3 over the same 1 s.
            var jumpPosition = new Vector3(trashCans[trashIndex - 1].transform.position.x, trashCans[trashIndex - 1].transform.position.y + 0.5f, 0f);

            trashObject.transform.DOScale(0.3f,1f).SetEase(Ease.Linear);
            trashObject.transform.DOJump(jumpPosition, 1.5f, 1, 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                sManager.Play(goodFXClip);

                StartCoroutine(CloseTrashCan(trashCans[trashIndex - 1]));

                trashObject.SetActive(false);

                // The check runs after this slot is hidden, so the last piece counts.
                if (GameWon())
                {
                    StopAllCoroutines();
                    CancelInvoke();

                    Debug.Log("END GAME GOOD");
                        die(1);
                }
                else
                    canClick = true;
            });
        }
        else
        {
            // Hidden before chewing, so GameWon in StopChewing already counts it as collected.
            trashObject.SetActive(false);
            StartCoroutine(ChewFood(cameleonChildSequence, trashObject));
        }

        
    }

    private IEnumerator CloseTrashCan(ObjectSequence trashCanSequence)
    {
        yield return new WaitForSeconds(0.1f);
        trashCanSequence.setCurrentChildIndex(0);
    }

    private IEnumerator ChewFood(ObjectSequence cameleonChildSequence, GameObject trashObject)
    {
        sManager.Play(eatFXClip);
        yield return new WaitForSeconds(0.15f);
        cameleonChildSequence.setCurrentChildIndex(2);
        StartCoroutine (StopChewing(cameleonChildSequence, trashObject));
    }

    /// <summary>
    /// On a win the head stays in the chewing pose and clicks stay blocked.
    /// </summary>
    private IEnumerator StopChewing(ObjectSequence cameleonChildSequence, GameObject trashObject)
    {
        yield return new WaitForSeconds(1f);

        if (GameWon())
        {
            Debug.Log("END GAME GOOD");
            die(1);
            yield break;
        }

        cameleonChildSequence.setCurrentChildIndex(0);

        canClick = true;
    }
}
