/*
 * Moves its object around walkPoints in an endless loop with a linear tween. Before each leg it
 * sets the sprite frame and x scale stored at that leg's index.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;

public class RobotController : MonoBehaviour
{
    public ObjectSequence thisSequence;
    public float walkSpeed = 1f;
    public Transform[] walkPoints;
    public float[] xLocalScales;
    public int[] sequenceChanges;
    Transform thisTransform;
    int currentWalkPointIndex = 0;

    void Start()
    {
        thisTransform = transform;
        Walk();
    }

    /// <summary>
    /// xLocalScales and sequenceChanges need at least as many entries as walkPoints, as they share
    /// the index.
    /// </summary>
    void Walk()
    {
        thisSequence.setCurrentChildIndex(sequenceChanges[currentWalkPointIndex]);
        thisSequence.transform.localScale = new Vector3(xLocalScales[currentWalkPointIndex], 1f, 1f);
        // Each leg takes walkSpeed seconds however long it is; the index wraps to 0 after the last
        // point.
        thisTransform.DOMove(walkPoints[currentWalkPointIndex].position, walkSpeed).SetEase(Ease.Linear).OnComplete ( () =>
        {
            currentWalkPointIndex++;
            if (currentWalkPointIndex >= walkPoints.Length)
            {
                currentWalkPointIndex = 0;
            }
            Walk();
        });
    }
}
