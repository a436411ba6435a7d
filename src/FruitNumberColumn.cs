/*
 * A single digit column from 0 to 9, changed by clicks on the up and down arrows. Each change
 * tweens numberHolder to a local y of 1.07 times the value. It finds the FruitCounterGame on the
 * object named "SCRIPT" to use its sound manager and click clip.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;

public class FruitNumberColumn : MonoBehaviour
{
  public GameObject upArrow;
  public GameObject downArrow;
  public GameObject numberHolder;
  [ReadOnly]
  [SerializeField]
  private int currentValue;
  public float step = -1.07f;
  public bool canClickArrows = true;
  private TimeCalculator tCalc;
  private FruitCounterGame mainScript;

  public int Value
  {
    get => this.currentValue;
    set
    {
      // Out-of-range values are dropped, so pressing down at 0 or up at 9 changes nothing and
      // starts no tween.
      if (value < 0 || value >= 10)
        return;
      this.currentValue = value;
      this.DoValueChange();
    }
  }

  private void Awake()
  {
    this.tCalc = new TimeCalculator(1f, 0.2f);
    this.upArrow.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(this.doUpClick);
    this.downArrow.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(this.doDownClick);
    this.mainScript = GameObject.Find("SCRIPT").GetComponent<FruitCounterGame>();
  }

  private void doDownClick(GameObject target, MouseEventType type)
  {
    if (!this.canClickArrows || type != MouseEventType.CLICK)
      return;
    this.mainScript.sManager.Play(this.mainScript.clickFXClip);
    --this.Value;
  }

  private void doUpClick(GameObject target, MouseEventType type)
  {
    if (!this.canClickArrows || type != MouseEventType.CLICK)
      return;
    this.mainScript.sManager.Play(this.mainScript.clickFXClip);
    ++this.Value;
  }

  private void DoValueChange()
  {
    // Killing the running tween first lets fast clicks retarget from wherever the holder currently
    // is; for example, a value of 4 aims at y 4.28.
    this.numberHolder.transform.DOKill();
    Vector3 position = new Vector3(this.numberHolder.transform.localPosition.x, 1.07f * (float) this.currentValue, 0.0f);
    float time = this.tCalc.calcTime(this.numberHolder.transform.localPosition, position);
    this.numberHolder.transform.DOLocalMove(position, time).SetEase<Tweener>(Ease.Linear);
  }
}
