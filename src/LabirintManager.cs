/*
 * Sets up the maze game's sound manager and clips and holds the life counter that MapSequence
 * reads on each door click.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using UnityEngine.UI;
using EduUtils.Visual;

public class LabirintManager : MainGameScript
{
	public LifeHUD lifeHUD;
	public AudioClip clickFX;
	public AudioClip goodClick;
	public AudioClip badClick;

	/// <summary>
	/// Kept public because MapSequence plays these clips through this object.
	/// </summary>
	[HideInInspector]
	public SoundManager sManager;
	[HideInInspector]
	public SoundClip clickFXClip;
	[HideInInspector]
	public SoundClip goodClickClip;
	[HideInInspector]
	public SoundClip badClickClip;


	// Start is called before the first frame update
	void Start()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		clickFXClip = sManager.addSound(clickFX,"SFX");
		goodClickClip = sManager.addSound(goodClick, "SFX");
		badClickClip = sManager.addSound(badClick, "SFX");
	}
}
