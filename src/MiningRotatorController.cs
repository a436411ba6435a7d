using UnityEngine;

/// <summary>
/// Spins this object about z at rotatorSpeed degrees per second. The sign of roationDirection picks
/// the way.
/// </summary>
public class MiningRotatorController : MonoBehaviour
{
    public bool isRotating = false;

    public float rotatorSpeed = 50f;
    public float roationDirection = 1f;
    Transform thisTransform;

    // Start is called before the first frame update
    void Start()
    {
        thisTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isRotating) {
            return;
        }
        thisTransform.Rotate(0f, 0f, roationDirection * rotatorSpeed * Time.deltaTime);
    }

    public void ChangeRotationToRight()
    {
        roationDirection = 1f;
    }

    public void ChangeRotationToLeft()
    {
        roationDirection = -1f;
    }
}
