/*
 * Moves its object up and down between minY and maxY forever. Each DOTween move eases in and out
 * over moveSpeed seconds, so a larger value is slower, and its completion flips moveUp and starts
 * the move toward the other bound.
 */
using DG.Tweening;
using UnityEngine;

public class MovePlanetsUpAndDown : MonoBehaviour
{
  public bool moveUp;
  public float moveSpeed = 5f;
  public float minY = -4f;
  public float maxY = 4f;
  private Transform thisTransform;

  private void Start()
  {
    this.thisTransform = this.transform;
    this.MovePlanet();
  }

  private void MovePlanet()
  {
    Vector3 endValue = !this.moveUp ? new Vector3(this.thisTransform.position.x, this.minY, this.thisTransform.position.z) : new Vector3(this.thisTransform.position.x, this.maxY, this.thisTransform.position.z);
    this.thisTransform.DOMoveY(endValue.y, this.moveSpeed).SetEase<Tweener>(Ease.InOutQuad).OnComplete((TweenCallback) (() =>
    {
      this.moveUp = !this.moveUp;
      this.MovePlanet();
    }));
  }
}
