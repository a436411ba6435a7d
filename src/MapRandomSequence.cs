/*
 * On Start picks a random child of its ObjectSequence to show, from 0 to childCount minus 1.
 */
using UnityEngine;
using EduUtils.Visual;

public class MapRandomSequence : MonoBehaviour
{
    private void Start()
    {
        SetChildIndex();
    }

    public void SetChildIndex()
    {
        GetComponent<ObjectSequence>().setCurrentChildIndex(Random.Range(0, transform.childCount));
    }
}
