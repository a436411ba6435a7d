using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Sound;
using UnityEngine.UI;
using EduUtils.Visual;

/// <summary>
/// levelIndex picks which child maze is shown. MapSequence advances it.
/// </summary>
public class Labirint : MonoBehaviour
{
	public int levelIndex;

	// Start is called before the first frame update
	void Start()
	{
		putQ();
	}

	public void putQ()
	{
		GetComponent<ObjectSequence>().setCurrentChildIndex(levelIndex);
	}
}
