/*
 * Plays one rocket-hopping level. A click or Space launches the rocket off its planet through
 * Geom.launchObj toward rocketLaunchPoint, and the trigger contacts that follow decide the
 * outcome. Landing on a new "asteroid" parents the rocket to it, advances the camera limit and
 * re-enables launching; if the object's name contains "end", it plays an effect instead and then
 * raises LevelDone(1). A "wall" contact returns the rocket to the last planet, and the "sun"
 * tweens the rocket onto sunLandPosition before raising LevelDone. DoSound sends 0 for a miss, 1
 * for a good landing and 2 for a launch.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class JumpOnPlanets : MonoBehaviour
{
  public GameObject[] walls;
  public Transform sunLandPosition;
  public ParticleSystemCleaner goodEffectPrefab;
  public CameraFollowRocket cameraFollowRocket;
  public GameObject rocket;
  public Transform rocketTransform;
  public Rigidbody2D rocketRigidbody2D;
  public Transform rocketLaunchPoint;
  public GameObject rocketFire;
  public bool canClick;
  public float cameraMaxX = 57.25f;
  public float rocketLaunchSpeed = 100f;
  public float rocketLandTime = 0.5f;
  private Transform lastLandedPlanet;
  private float lastCameraMaxDist;
  [HideInInspector]
  public bool endGame;
  private ColliderEventSystem shipColliderEventSystem;

  public event UnityAction<int> LevelDone;

  public event UnityAction<int> DoSound;

  private void Start()
  {
    // The camera follows this level's rocket and can't pass cameraMaxX.
    this.cameraFollowRocket.maxX = this.cameraMaxX;
    this.cameraFollowRocket.target = this.rocketTransform;
    // The first planet counts as the last one landed on, so touching it again right after launch
    // is ignored.
    this.lastLandedPlanet = this.rocketTransform.parent;
    this.lastCameraMaxDist = 0.0f;
    this.shipColliderEventSystem = this.rocket.GetOrAddComponent<ColliderEventSystem>();
    this.shipColliderEventSystem.TriggerEntered += new ColliderEventSystem.ColliderDelegate(this.RocketTriggerEntered);
    this.putQ();
  }

  private void StopRocket()
  {
    this.rocketFire.SetActive(false);
    // With the body kinematic and its velocities zeroed, physics no longer moves it, so it can
    // ride a rotating parent and be tweened.
    this.rocketRigidbody2D.isKinematic = true;
    this.rocketRigidbody2D.velocity = Vector2.zero;
    this.rocketRigidbody2D.angularVelocity = 0.0f;
  }

  private void RocketTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
  {
    if (other.tag == "wall")
    {
      // Contacts are ignored until CanClick subscribes again, 0.1 seconds after the reset.
      this.shipColliderEventSystem.TriggerEntered -= new ColliderEventSystem.ColliderDelegate(this.RocketTriggerEntered);
      this.ResetRocket();
    }
    else if (other.tag == "sun")
    {
      this.canClick = false;
      this.rocket.GetComponent<ColliderEventSystem>().TriggerEntered -= new ColliderEventSystem.ColliderDelegate(this.RocketTriggerEntered);
      this.rocketRigidbody2D.isKinematic = true;
      this.rocketRigidbody2D.velocity = Vector2.zero;
      this.rocketRigidbody2D.angularVelocity = 0.0f;
      this.rocketTransform.DORotate(new Vector3(0.0f, 0.0f, -90f), 0.1f).SetEase<Tweener>(Ease.Linear);
      this.rocketTransform.DOMove(this.sunLandPosition.position, 2f).SetEase<Tweener>(Ease.Linear).OnComplete((TweenCallback) (() =>
      {
        this.endGame = true;
        if (this.LevelDone == null)
          return;
        this.LevelDone(1);
      }));
    }
    else
    {
      if (other.tag != "asteroid")
        return;
      // Touching the planet the rocket last landed on does nothing.
      if (!((UnityEngine.Object) other.transform != (UnityEngine.Object) this.lastLandedPlanet))
        return;
      this.StopRocket();
      this.rocketTransform.parent = other.transform;
      this.lastLandedPlanet = other.transform;
      // The camera limit moves to the planet's x and is saved so that a miss can return the camera
      // there.
      this.cameraFollowRocket.maxDist = this.lastLandedPlanet.position.x;
      this.lastCameraMaxDist = this.cameraFollowRocket.maxDist;
      this.rocketTransform.DOLocalRotate(Vector3.zero, this.rocketLandTime).SetEase<Tweener>(Ease.Linear);
      // Every landable object needs a PlanetRotator to supply its surface height.
      float yPos = other.gameObject.GetComponent<PlanetRotator>().localYSurface;
      // Both tweens run in local space, so the rocket settles upright on the surface while turning
      // with the planet.
      this.rocketTransform.DOLocalMove(new Vector3(0.0f, yPos, 0.0f), this.rocketLandTime).SetEase<Tweener>(Ease.Linear).OnComplete((TweenCallback) (() =>
      {
        if (other.name.Contains("end"))
        {
          if (this.DoSound != null)
            this.DoSound(1);
          Object.Instantiate<ParticleSystemCleaner>(this.goodEffectPrefab, this.rocketTransform.position, Quaternion.identity).ParticleSystemDone += new ParticleSystemEvent.ParticlySystemDoneDelegate(this.GoodEffectDone);
        }
        else
          this.canClick = true;
      }));
    }
  }

  private void GoodEffectDone(ParticleSystemEvent target)
  {
    if (!this.endGame)
    {
      // When the game isn't over, the camera returns to the origin and maxDist is set to -1 so
      // following can start again from there.
      this.cameraFollowRocket.maxDist = -1f;
      this.cameraFollowRocket.transform.position = new Vector3(0.0f, 0.0f, this.cameraFollowRocket.transform.position.z);
    }
    if (this.LevelDone == null)
      return;
    this.LevelDone(1);
  }

  private void putQ() => this.canClick = true;

  private void Update()
  {
    if (this.endGame || !this.canClick)
      return;
    if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space))
    {
      // Launching stays blocked during flight until a landing or a reset restores canClick.
      this.canClick = false;
      // The rocket is detached from the planet before physics takes over, so the launch starts
      // free of the planet's rotation.
      this.rocketTransform.parent = (Transform) null;
      this.rocketRigidbody2D.isKinematic = false;
      if (this.DoSound != null)
        this.DoSound(2);
      Geom.launchObj(this.rocketRigidbody2D, this.rocketTransform.position, this.rocketLaunchPoint.position, this.rocketLaunchSpeed);
      this.rocketFire.SetActive(true);
    }
    else
      return;
  }

  private void ResetRocket()
  {
    Debug.Log((object) "ROCKET OUT OF SCREEN");
    if (this.DoSound != null)
      this.DoSound(0);
    // The miss is reported, and with it the life loss, even when endGame is set; only the camera
    // and rocket reset is skipped.
    if (this.endGame)
      return;
    // The camera snaps back to the x saved at the last landing.
    this.cameraFollowRocket.maxDist = this.lastCameraMaxDist;
    this.cameraFollowRocket.thisTransform.position = new Vector3(this.lastCameraMaxDist, this.cameraFollowRocket.thisTransform.position.y, this.cameraFollowRocket.thisTransform.position.z);
    this.rocketTransform.DOKill();
    this.StopRocket();
    this.rocketTransform.parent = this.lastLandedPlanet;
    this.rocketTransform.localRotation = Quaternion.identity;
    float localYplanet = this.lastLandedPlanet.gameObject.GetComponent<PlanetRotator>().localYSurface;
    this.rocketTransform.localPosition = new Vector3(0.0f, localYplanet, 0.0f);
    this.Invoke("CanClick", 0.1f);
  }

  private void CanClick()
  {
    this.shipColliderEventSystem.TriggerEntered += new ColliderEventSystem.ColliderDelegate(this.RocketTriggerEntered);
    this.canClick = true;
  }
}
