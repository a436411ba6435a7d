/*
 * Moves the camera to the right after a target and never back by itself. Each frame it tries to
 * sit at the target position plus the offset taken in Start, but only moves when that x is beyond
 * maxDist, the furthest x reached so far. It then clamps x to minX..maxX and pins y and z to their
 * starting values. Other scripts write maxDist to move this limit back.
 */
using UnityEngine;

public class CameraFollowRocket : MonoBehaviour
{
  public Transform target;
  [ReadOnly]
  public Vector3 offset;
  public bool followOnX;
  public float minX;
  public float maxX;
  [HideInInspector]
  public float maxDist;
  private Vector3 originalPosition;
  [HideInInspector]
  public Transform thisTransform;

  private void Start()
  {
    this.thisTransform = this.transform;
    this.maxDist = this.thisTransform.position.x;
    this.originalPosition = this.thisTransform.position;
    this.offset = this.thisTransform.position - this.target.position;
  }

  private void Update()
  {
    if (!this.followOnX || this.target == (Object) null)
      return;
    Vector3 position = this.target.position + this.offset;
    // Example: with maxDist 5, a wanted x of 4.8 leaves the camera where it is, while 5.3 moves it
    // to 5.3 and makes 5.3 the new maxDist.
    if ((double) position.x <= (double) this.maxDist)
      return;
    position.y = this.originalPosition.y;
    position.z = this.originalPosition.z;
    this.thisTransform.position = position;
    Vector3 clamped = this.thisTransform.position;
    if (this.followOnX)
      clamped.x = Mathf.Clamp(clamped.x, this.minX, this.maxX);
    clamped.y = this.originalPosition.y;
    clamped.z = this.originalPosition.z;
    this.thisTransform.position = clamped;
    this.maxDist = this.thisTransform.position.x;
  }
}
