/*
 * Handles the chameleon's tongue catching fruit. Each frame the tongue object follows
 * pointToFollow. When a "fruit"-tagged collider enters its trigger, it grabs the fruit and
 * stretches the tongue, then plays the eating animation, spawns a smiley, destroys the fruit and
 * grows barr's x scale. A catch while mark.MarksIsActive costs a life and ends the game as a loss
 * at zero lives; otherwise the catch still goes ahead. Once barr's x scale reaches 1, the game
 * ends as a win a second later.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class TongueController : MainGameScript
{
  public bool fruitDetected = true;
  public LifeHUD lifeHUD;
  public AudioClip goodFX;
  public AudioClip badFX;
  public ParticleSystemCleaner goodSmiley;
  public AttentionToTheExclamationMark mark;
  public CameleonFruitCollect cameleon;
  public Animator cameleonAnimator;
  public Transform tongueToStretch;
  public Transform pointToFollow;
  public GameObject barr;
  private float barrScaleIndex = 0.1f;
  private Transform thisTransform;
  private SoundManager sManager;
  private SoundClip goodFXClip;
  private SoundClip badFXClip;

  private void Start()
  {
    SoundManager.reset();
    this.sManager = SoundManager.getInstance();
    this.goodFXClip = this.sManager.addSound(this.goodFX, "SFX");
    this.badFXClip = this.sManager.addSound(this.badFX, "SFX");
    this.thisTransform = this.transform;
    this.gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += new ColliderEventSystem.ColliderDelegate(this.TongueTriggerEntered);
  }

  private void TongueTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
  {
    // fruitDetected acts as a lock, so only one fruit is handled until the stretch tween
    // completes.
    if (!(other.tag == "fruit") || !this.fruitDetected)
      return;
    if (this.mark.MarksIsActive)
    {
      this.sManager.Play(this.badFXClip);
      Debug.Log((object) "You are seen!!!");
      if ((double)this.lifeHUD.decreaseLifes() <= 0.0)
      {
        this.gameObject.GetComponent<ColliderEventSystem>().TriggerEntered -= new ColliderEventSystem.ColliderDelegate(this.TongueTriggerEntered);
        this.CancelInvoke();
        this.StopAllCoroutines();
        Debug.Log((object) "END GAME BAD!!!");
        this.die(0);
        return;
      }
    }
    this.fruitDetected = false;
    this.cameleon.canClick = false;
    this.tongueToStretch.transform.DOKill();
    // The fruit becomes a child at the tongue's origin so it travels with the tongue.
    other.transform.parent = this.transform;
    other.transform.localPosition = Vector3.zero;
    this.tongueToStretch.transform.DOScaleX(0.64f, 0.5f).OnComplete((TweenCallback) (() =>
    {
      this.cameleonAnimator.Play("eating_leon", 0);
      this.Invoke("StopEating", 1f);
      // While the mark is active, the good sound plays only if the tongue still has children.
      if (!this.mark.MarksIsActive || this.cameleon.tongue.transform.childCount != 0)
        this.sManager.Play(this.goodFXClip);
      Object.Instantiate<ParticleSystemCleaner>(this.goodSmiley, this.cameleon.Leon.transform.position, Quaternion.identity);
      this.fruitDetected = true;
      Object.Destroy((Object) other.gameObject);
      this.cameleon.canClick = true;
      // Each catch adds 0.1 to the x scale, so from 0 about ten catches reach 1; the Vector2 cast
      // sets the z scale to 0.
      this.barr.transform.localScale = (Vector3) new Vector2(this.barr.transform.localScale.x + this.barrScaleIndex, this.barr.transform.localScale.y);
      if ((double) this.barr.transform.localScale.x < 1.0)
        return;
      // Input stays locked while DoEndGame waits its one second.
      this.cameleon.canClick = false;
      this.Invoke("DoEndGame", 1f);
    }));
  }

  private void StopEating() => this.cameleonAnimator.Play("idle_leon", 0);

  private void DoEndGame()
  {
    this.CancelInvoke();
    this.StopAllCoroutines();
    Debug.Log((object) "END GAME GOOD!!!");
    this.die(1);
  }

  private void Update()
  {
    if (!(this.thisTransform.position != this.pointToFollow.position))
      return;
    this.thisTransform.position = this.pointToFollow.position;
  }
}
