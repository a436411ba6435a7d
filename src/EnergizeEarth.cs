/*
 * Runs a mini-game where clicking the satellite switches a laser on and off. While the laser is
 * on, Update raycasts each frame from laserStartPoint toward the earth point. A hit on a
 * "parabola" collider shrinks progressBar's y scale by energyIncreaseRate per frame, and the game
 * ends as a win when that scale reaches zero. A hit on "cloud" or "earth" turns the laser off and
 * costs a life, and the game ends as a loss at zero lives. The cloud starts an endless tween loop
 * after startMovingCloudDelay seconds.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class EnergizeEarth : MainGameScript
{
  public LifeHUD lifeHUD;
  public AudioClip clickFX;
  public AudioClip goodClick;
  public AudioClip badClick;
  public ParticleSystemCleaner goodEffectPrefab;
  public GameObject satelite;
  public GameObject laser;
  public LineRenderer laserLineRenderer;
  public Transform laserStartPoint;
  public Transform laserEndPositionOnEarth;
  public Transform cloudTransform;
  public GameObject cloudEffect;
  public Transform progressBar;
  public bool canClick;
  public float cloudMoveSpeed = 10f;
  public float startMovingCloudDelay = 10f;
  public float energyIncreaseRate = 0.0001f;
  private float cloudInitialX;
  private SoundManager sManager;
  private SoundClip clickFXClip;
  private SoundClip goodFXClip;
  private SoundClip badFXClip;

  private void Start()
  {
    SoundManager.reset();
    this.sManager = SoundManager.getInstance();
    this.clickFXClip = this.sManager.addSound(this.clickFX, "SFX");
    this.goodFXClip = this.sManager.addSound(this.goodClick, "SFX");
    this.badFXClip = this.sManager.addSound(this.badClick, "SFX");
    // Clicks only take effect while canClick is true, and putQ is what sets it.
    this.satelite.GetOrAddComponent<MouseEventSystem>().MouseEvent += new GenericMouseEvent<GameObject>.MouseDelegate(this.SateliteClicked);
    this.cloudInitialX = this.cloudTransform.position.x;
    // The drawn line starts at the satellite's position, while the raycast in Update starts at
    // laserStartPoint.
    this.laserLineRenderer.SetPosition(0, this.satelite.transform.position);
    this.laserLineRenderer.SetPosition(1, this.laserEndPositionOnEarth.position);
    this.putQ();
  }

  private void SateliteClicked(GameObject target, MouseEventType type)
  {
    if (!this.canClick)
      return;
    if (type == MouseEventType.CLICK)
    {
      this.sManager.Play(this.clickFXClip);
      // Each click flips the laser. Turning it on loops the good sound, and turning it off stops
      // every playing sound.
      this.laserLineRenderer.enabled = !this.laserLineRenderer.enabled;
      if (this.laserLineRenderer.enabled)
        this.sManager.Play(this.goodFXClip).loop = true;
      else
        this.sManager.StopAll();
    }
  }

  private void putQ()
  {
    // Invoke finds the method by its name, so this string must match MoveCloud.
    this.Invoke("MoveCloud", this.startMovingCloudDelay);
    this.canClick = true;
  }

  private void MoveCloud()
  {
    // Tweens the cloud to the mirror of its starting x (a start of 8 goes to -8) over
    // cloudMoveSpeed seconds, so a larger value means slower movement. On completion the cloud
    // snaps back to its start x with z set to 0 and the method calls itself, so the loop runs
    // until DOKill stops it.
    this.cloudTransform.DOMoveX(-1f * this.cloudInitialX, this.cloudMoveSpeed).SetEase<Tweener>(Ease.Linear).OnComplete((TweenCallback) (() =>
    {
      this.cloudTransform.position = new Vector3(this.cloudInitialX, this.cloudTransform.position.y, 0.0f);
      this.MoveCloud();
    }));
  }

  private void Update()
  {
    if (!this.canClick || !this.laserLineRenderer.enabled)
      return;
    // The ray goes from the start point toward the end point on the earth.
    RaycastHit2D raycastHit2D = Physics2D.Raycast((Vector2) this.laserStartPoint.position, (Vector2) (this.laserEndPositionOnEarth.position - this.laserStartPoint.position));
    // The collider's tag decides what happens; a ray that hits nothing keeps the laser on.
    if (raycastHit2D.collider == null)
      this.laserLineRenderer.SetPosition(1, this.laserEndPositionOnEarth.position);
    else if (raycastHit2D.collider.tag == "cloud")
    {
      this.laserLineRenderer.SetPosition(1, this.laserEndPositionOnEarth.position);
      this.laserLineRenderer.enabled = false;
      this.cloudEffect.SetActive(true);
      Debug.Log((object) "Cloud Hit");
      this.sManager.StopAll();
      this.sManager.Play(this.badFXClip);
      // The life count returned by decreaseLifes decides game over; otherwise the cloud effect is
      // hidden again after one second.
      if ((double) this.lifeHUD.decreaseLifes() <= 0.0)
      {
        this.canClick = false;
        // Killing the tween is what stops the loop, because MoveCloud builds a new tween on every
        // completion.
        this.cloudTransform.DOKill();
        this.StopAllCoroutines();
        Debug.Log((object) "END GAME BAD!!!");
        this.die(0);
      }
      else
        this.Invoke("StopCloudEffect", 1f);
    }
    else if (raycastHit2D.collider.tag == "earth")
    {
      this.laserLineRenderer.SetPosition(1, this.laserEndPositionOnEarth.position);
      this.laserLineRenderer.enabled = false;
      Debug.Log((object) "Earth Hit");
      this.sManager.StopAll();
      this.sManager.Play(this.badFXClip);
      if ((double) this.lifeHUD.decreaseLifes() > 0.0)
        return;
      this.canClick = false;
      this.cloudTransform.DOKill();
      this.StopAllCoroutines();
      Debug.Log((object) "END GAME BAD!!!");
      this.die(0);
    }
    else if (raycastHit2D.collider.tag == "parabola")
    {
      // Only in this case does the line end at the actual hit point, so the beam visibly stops on
      // the parabola.
      this.laserLineRenderer.SetPosition(1, raycastHit2D.point);
      // Example: a scale of 0.5 with a rate of 0.0001 needs 5000 frames of contact to reach zero,
      // so the time needed depends on frame rate.
      float y = this.progressBar.localScale.y - this.energyIncreaseRate;
      if ((double) y <= 0.0)
      {
        this.canClick = false;
        this.cloudTransform.DOKill();
        Debug.Log((object) "END GAME GOOD");
        this.die(1);
      }
      else
        this.progressBar.localScale = new Vector3(1f, y, 1f);
    }
    else
      this.laserLineRenderer.SetPosition(1, this.laserEndPositionOnEarth.position);
  }

  private void StopCloudEffect() => this.cloudEffect.SetActive(false);
}
