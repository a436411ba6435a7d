/*
 * Spins the object to one of the angles in rotations and raises DoneSpin when the spin stops. Kill
 * cancels the spin.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class HouseArrow : MonoBehaviour
{
    public float[] rotations;

    public event UnityAction DoneSpin;

    public void RotateTo(int rotationIndex,float duration = 5f)
    {
        // The spin always ends at the target angle after extra full turns. For example, going from
        // 90 to 45 turns 1395 degrees and ends at 1485, which is 45 plus four turns.
        float to = 360 + rotations[rotationIndex] + 1080 - (transform.eulerAngles.z);
        transform.DORotate(new Vector3(0, 0, to), duration, RotateMode.WorldAxisAdd).SetEase(Ease.OutExpo).OnComplete(doneSpin);
    }

    void doneSpin() {
        if (DoneSpin != null)
        {
            DoneSpin();
        }
    }

    public void Kill() {
        transform.DOKill();
    }
}
