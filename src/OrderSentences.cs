/*
 * Sets up the life display and the good and bad sound clips. SentenceCorrections reads these
 * public fields to play feedback and end the game.
 */
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.GameUtil;
using UnityEngine;

public class OrderSentences : MainGameScript {

    public LifeHUD lifeHUD;
    public AudioClip goodFX;
    public AudioClip badFX;
    [HideInInspector]
    public SoundManager sManager;

    [HideInInspector]
    public SoundClip goodFXClip;
    [HideInInspector]
    public SoundClip badFXClip;

    /// <summary>
    /// Resets the sound manager before adding the two effect clips.
    /// </summary>
    void Start () {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
    }
}
