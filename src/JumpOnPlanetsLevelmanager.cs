/*
 * Creates one JumpOnPlanets instance at a time from levels, starting at currentLevelIndex, and
 * listens to its LevelDone and DoSound events. A finished level refills every heart and shows the
 * next level, and finishing the last one ends the game as a win. DoSound maps 1 to the good sound,
 * 0 to the bad sound plus a lost life, and any other value to the click sound.
 */
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using UnityEngine;
using UnityEngine.Events;

public class JumpOnPlanetsLevelmanager : MainGameScript
{
  public LifeHUD lifeHUD;
  public AudioClip goodFX;
  public AudioClip badFX;
  public AudioClip clickFX;
  public JumpOnPlanets[] levels;
  public int currentLevelIndex;
  private SoundManager sManager;
  private SoundClip goodFXClip;
  private SoundClip badFXClip;
  private SoundClip clickFXClip;
  private JumpOnPlanets currentLevel;

  private void Start()
  {
    SoundManager.reset();
    this.sManager = SoundManager.getInstance();
    this.goodFXClip = this.sManager.addSound(this.goodFX, "SFX");
    this.badFXClip = this.sManager.addSound(this.badFX, "SFX");
    this.clickFXClip = this.sManager.addSound(this.clickFX, "SFX");
    this.showLevel();
  }

  private void showLevel()
  {
    if ((UnityEngine.Object) this.currentLevel != (UnityEngine.Object) null)
    {
      // The previous level is destroyed before the next one is created, so only one level exists
      // at a time.
      Object.Destroy((Object) this.currentLevel.gameObject);
      this.currentLevel = (JumpOnPlanets) null;
    }
    this.currentLevel = Object.Instantiate<JumpOnPlanets>(this.levels[this.currentLevelIndex]);
    this.currentLevel.LevelDone += new UnityAction<int>(this.levelDone);
    this.currentLevel.DoSound += new UnityAction<int>(this.DoSound);
    this.currentLevel.gameObject.SetActive(true);
  }

  private void levelDone(int index)
  {
    // Only index 1 advances; any other value rebuilds the same level.
    if (index == 1)
    {
      ++this.currentLevelIndex;
      this.lifeHUD._currentLifes = this.lifeHUD.hearts.Length;
      foreach (SpriteRenderer heart in this.lifeHUD.hearts)
      {
        if (!heart.enabled)
          heart.enabled = true;
      }
    }
    if (this.currentLevelIndex < this.levels.Length)
    {
      this.showLevel();
    }
    else
    {
      Debug.Log((object) "End game good!");
      this.die(1);
    }
  }

  private void DoSound(int soundType)
  {
    if (soundType == 1)
    {
      this.sManager.Play(this.goodFXClip);
    }
    else
    {
      if (soundType == 0)
      {
        this.sManager.Play(this.badFXClip);
        if ((double) this.lifeHUD.decreaseLifes() <= 0.0)
        {
          // Setting endGame on the level stops its input and its rocket resets after the loss.
          this.currentLevel.endGame = true;
          Debug.Log((object) "END GAME BAD");
          this.die(0);
        }
        return;
      }
      this.sManager.Play(this.clickFXClip);
    }
  }
}
