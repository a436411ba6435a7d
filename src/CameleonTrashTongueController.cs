/*
 * Keeps this grabbing point on pointToFollow every frame and, when its trigger meets a collider
 * tagged trash, carries that litter slot along and calls CameleonLakeCleaner.TrashCollected once
 * tongueToStretch has shrunk back.
 */
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;
using DG.Tweening;

public class CameleonTrashTongueController : MonoBehaviour
{
    public CameleonLakeCleaner mainScript;

    public Transform tongueToStretch;
    public Transform pointToFollow;

    Transform thisTransform;
    // Start is called before the first frame update
    void Start()
    {
        thisTransform = transform;

        var collisionEventSystem = gameObject.GetOrAddComponent<ColliderEventSystem>();
        collisionEventSystem.TriggerEntered += TongueTriggerEntered;
    }

    private void TongueTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        if(other.tag != "trash")
            return;

        // Three levels up from the collider, through variation and type, is the litter slot that
        // GameWon tracks.
        var trashParent = other.transform.parent.parent.parent;
        trashParent.transform.DOKill();
        tongueToStretch.DOKill();

        // Disabling it keeps the carried piece from triggering again.
        other.enabled = false;
        trashParent.transform.parent = thisTransform;

        GameObject trashObj = trashParent.gameObject;

        ObjectSequence trashContainerSequence = trashObj.GetComponent<ObjectSequence>();
        ObjectSequence trashObjectSequence = trashContainerSequence.CurrentChild.GetComponent<ObjectSequence>();

        ObjectSequence trashVariationSequence = trashObjectSequence.CurrentChild.GetComponent<ObjectSequence>();

        // Child 1 of the variation is shown while carried, and its sprite is moved to the
        // foreground5 sorting layer.
        trashVariationSequence.setCurrentChildIndex(1);

        SpriteRenderer trashSpriteRenderer = trashVariationSequence.CurrentChild.GetComponent<SpriteRenderer>();

        trashSpriteRenderer.sortingLayerName = "foreground5";

        tongueToStretch.DOScaleY(0.1f, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            mainScript.TrashCollected(trashObj, other.gameObject.GetComponent<MouseEventSystem>());
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (thisTransform.position != pointToFollow.position)
            thisTransform.position = pointToFollow.position;
    }
}
