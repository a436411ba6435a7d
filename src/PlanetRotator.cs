/*
 * Spins its object around z at rotateSpeed degrees per second; rotateRight negates the speed once
 * in Start. JumpOnPlanets reads localYSurface as the local landing height.
 */
using UnityEngine;

public class PlanetRotator : MonoBehaviour
{
  public float rotateSpeed = 50f;
  public float localYSurface = 1.37f;
  public bool rotateRight;
  private Transform thisTransform;

  private void Start()
  {
    this.thisTransform = this.transform;
    if (!this.rotateRight)
      return;
    this.rotateSpeed *= -1f;
  }

  private void Update() => this.thisTransform.Rotate(0.0f, 0.0f, this.rotateSpeed * Time.deltaTime);
}
