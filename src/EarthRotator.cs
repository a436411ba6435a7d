/*
 * Spins its object around the z axis at rotateSpeed degrees per second, scaled by frame time.
 */
using UnityEngine;

public class EarthRotator : MonoBehaviour
{
  public float rotateSpeed = 50f;
  private Transform thisTransform;

  private void Start() => this.thisTransform = this.transform;

  private void Update() => this.thisTransform.Rotate(0.0f, 0.0f, this.rotateSpeed * Time.deltaTime);
}
