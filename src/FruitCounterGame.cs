/*
 * Runs a counting game level by level. The player sets eight FruitNumberColumn digits, and the
 * check button compares them with the summed value per FruitType of the FoodCounterElement
 * children in the active level. A full match plays a particle effect, and when it finishes the
 * next level is shown, or the game ends as a win after the last level. A mismatch costs a life
 * unless the same digit combination was already tried on this level, and zero lives ends the game
 * as a loss.
 */
using System.Collections.Generic;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class FruitCounterGame : MainGameScript
{
  public LifeHUD lifeHUD;
  public AudioClip clickFX;
  public AudioClip goodClick;
  public AudioClip badClick;
  public GameObject[] Levels;
  public FruitNumberColumn[] colums;
  public GameObject checkButton;
  public ParticleSystemCleaner goodEffectPrefab;
  private int currentLevelIndex;
  private bool canClick;
  [HideInInspector]
  public SoundManager sManager;
  [HideInInspector]
  public SoundClip clickFXClip;
  private SoundClip goodClickClip;
  private SoundClip badClickClip;
  private List<string> badCombos;

  private void Start()
  {
    SoundManager.reset();
    this.sManager = SoundManager.getInstance();
    this.clickFXClip = this.sManager.addSound(this.clickFX, "SFX");
    this.goodClickClip = this.sManager.addSound(this.goodClick, "SFX");
    this.badClickClip = this.sManager.addSound(this.badClick, "SFX");
    this.showLevel();
    this.checkButton.AddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(this.doCheckClick);
  }

  private void doCheckClick(GameObject target, MouseEventType type)
  {
    if (type != MouseEventType.CLICK || !this.canClick)
      return;
    FoodCounterElement[] componentsInChildren = this.Levels[this.currentLevelIndex].GetComponentsInChildren<FoodCounterElement>();
    // There are eight slots indexed by FruitType, whose Range allows 0 to 7, so colums needs at
    // least eight entries for the loop below.
    float[] numArray = new float[8];
    foreach (FoodCounterElement foodCounterElement in componentsInChildren)
      numArray[foodCounterElement.FruitType] += foodCounterElement.value;
    List<int> intList = new List<int>();
    bool flag = true;
    for (int index = 0; index < numArray.Length; ++index)
    {
      intList.Add(this.colums[index].Value);
      // Float totals are compared exactly with the integer digits: for example, 1.5 + 1.5 = 3
      // matches a column set to 3.
      if ((double) numArray[index] != (double) this.colums[index].Value)
        flag = false;
    }
    if (flag)
    {
      Debug.Log((object) "good click");
      this.sManager.Play(this.goodClickClip);
      ++this.currentLevelIndex;
      // canClick stays false until goodEffectDone calls showLevel, which blocks repeat checks
      // while the effect plays.
      this.canClick = false;
      foreach (FruitNumberColumn colum in this.colums)
        colum.Value = 0;
      foreach (GameObject level in this.Levels)
        level.SetActive(false);
      Object.Instantiate<ParticleSystemCleaner>(this.goodEffectPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity).ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate(this.goodEffectDone);
    }
    else
    {
      // The joined column digits form a key. A combination already in badCombos returns with no
      // sound and no life lost.
      string str = ArrayUtils.ArrayToString<int>(intList.ToArray());
      Debug.Log((object) str);
      if (this.badCombos.Contains(str))
        return;
      this.badCombos.Add(str);
      Debug.Log((object) ("Bad click:" + ArrayUtils.ArrayToString<float>(numArray)));
      this.sManager.Play(this.badClickClip);
      if ((double) this.lifeHUD.decreaseLifes() > 0.0)
        return;
      this.canClick = false;
      this.StopAllCoroutines();
      Debug.Log((object) "END GAME BAD!!!");
      this.die(0);
    }
  }

  private void goodEffectDone(ParticleSystemEvent target) => this.showLevel();

  private void showLevel()
  {
    if (this.currentLevelIndex < this.Levels.Length)
    {
      foreach (FruitNumberColumn colum in this.colums)
      {
        colum.Value = 0;
      }
      foreach (GameObject level in this.Levels)
      {
        level.SetActive(false);
      }
      this.Levels[this.currentLevelIndex].SetActive(true);
      this.canClick = true;
      // Each level gets a fresh list, so a combination rejected on one level can cost a life again
      // on the next.
      this.badCombos = new List<string>();
    }
    else
    {
      // Past the last level the arrows are locked before die(1) is called.
      foreach (FruitNumberColumn colum in this.colums)
        colum.canClickArrows = false;
      Debug.Log((object) "end game good!");
      this.die(1);
    }
  }
}
