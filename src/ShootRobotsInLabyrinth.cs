/*
 * Runs a shooter in which the camera follows the mouse and clicking a robot removes it. When every
 * robot in the list is gone, the game waits for a final particle effect to finish, restores the
 * cursor and calls die(1).
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Common;
using EduUtils.Events;

public class ShootRobotsInLabyrinth : MainGameScript
{
    public float cameraMoveSpeed = 2f;
    public AudioClip clickFX;
    public ParticleSystemCleaner goodEffectPrefab;
    public ParticleSystemCleaner poofEffectPrefab;
    public Texture2D cursorTexture2D;
    public GameObject[] robots;
    public bool canClick = false;
    int robotsShot = 0;
    SoundManager sManager;
    SoundClip clickFXClip;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        clickFXClip = sManager.addSound(clickFX, "SFX");

        // The hotspot is the centre of the texture, so a 64×64 cursor aims at (32, 32).
        Cursor.SetCursor(cursorTexture2D,
            new Vector2(cursorTexture2D.width / 2,
        cursorTexture2D.height / 2), CursorMode.ForceSoftware);

        foreach (GameObject robot in robots)
        {
            robot.GetOrAddComponent<MouseEventSystem>().MouseEvent += RobotClicked;
        }
        putQ();
    }

    void RobotClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSEUP)
        {
            if (canClick)
            {
                sManager.Play(clickFXClip);
                Instantiate(poofEffectPrefab, target.transform.position, Quaternion.identity);
                // Stops the robot's tweens before destroying it so they do not run on a removed
                // object.
                target.transform.DOKill();
                Destroy(target);
                robotsShot++;
                // Unity delays Destroy until the end of the frame, so the target's position can
                // still be read here.
                CheckForWin(target.transform.position);
            }
        }
    }

    private void CheckForWin(Vector3 targetPosition)
    {
        if (robotsShot >= robots.Length)
        {
            canClick = false;
            // The game ends only when the effect reports that it has finished, not at once.
            Instantiate(goodEffectPrefab, targetPosition, Quaternion.identity).ParticleSystemDone += EndGame;
        }
    }

    void EndGame(ParticleSystemEvent target)
    {
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);

        Debug.Log("END GAME GOOD");
        die(1);
    }

    void putQ()
    {
        canClick = true;
    }

    private void Update()
    {
        if (!canClick)
        {
            return;
        }
        Camera attachedCamera = EDUCam.Instance.attachedCamera;
        Vector3 cameraTargetPos = attachedCamera.ScreenToWorldPoint(EDUCam.Instance.mousePosition);
        cameraTargetPos.z = 0f;
        // Limits the camera to x from 0 to 19.23 and y from 0 to 10.77, keeping its own z.
        Vector3 newCameraPos = new Vector3(Mathf.Clamp(cameraTargetPos.x, 0f, 19.23f), Mathf.Clamp(cameraTargetPos.y, 0f, 10.77f), attachedCamera.transform.position.z);
        // Moves a fraction cameraMoveSpeed × deltaTime of the gap each frame; at 60 fps with 2
        // that is about 0.033.
        attachedCamera.transform.position = Vector3.Lerp(attachedCamera.transform.position, newCameraPos, cameraMoveSpeed * Time.deltaTime);
    }

    private void OnDestroy()
    {
        // Puts back the system cursor if the scene is unloaded before EndGame runs.
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }
}
