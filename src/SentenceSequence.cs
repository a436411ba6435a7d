/*
 * Shows the ObjectSequence child at index; Start is public so it can rerun.
 */
using UnityEngine;
using EduUtils.Visual;

public class SentenceSequence : MonoBehaviour {
    public int index;
    public void Start()
    {
        GetComponent<ObjectSequence>().setCurrentChildIndex(index);
    }
}
