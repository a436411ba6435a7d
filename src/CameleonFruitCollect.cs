/*
 * Stretches the tongue along x to 7 over half a second while Leon is pressed, and shrinks it back
 * to 0.64 on release.
 */
using DG.Tweening;
using EduUtils.Events;
using UnityEngine;



public class CameleonFruitCollect : MonoBehaviour {
    public GameObject Leon;
    public GameObject tongue;
    public GameObject tongueHead;    
    public bool canClick = true;
    void Start () {
        Leon.GetOrAddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(CameleonTongueStretch);       
    }
    void CameleonTongueStretch(GameObject target,MouseEventType type)
    {
        // canClick only gates the stretch, so a release always retracts the tongue.
        if (type == MouseEventType.DOWN && canClick == true)
        {
            tongue.transform.DOScaleX(7f, 0.5f).SetEase(Ease.Linear);
        }
        else if(type == MouseEventType.UP)
        {
            tongue.transform.DOScaleX(0.64f, 0.5f).SetEase(Ease.Linear);
        }
    }
}
