/*
 * Shows the per-gem counts after each dig and forwards the next-level click to
 * DiamondsMining.NextLevel, then hides itself; HideNextLevelButton turns the button off after the
 * last round.
 */
using UnityEngine;
using EduUtils.Visual;
using EduUtils.Events;

public class MiningScoreBoardController : MonoBehaviour
{
    public DiamondsMining mainScript;
    public GameObject nextLevelButton;
    public MultiDimensionalSpriteArray[] numbers;


    // Start is called before the first frame update
    void Start()
    {
        nextLevelButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += NextLevelButtonClicked;
    }

    private void NextLevelButtonClicked(GameObject target, MouseEventType type)
    {
        // The click is ignored while canClick is false, which EndMining sets after the last round.
        if (type == MouseEventType.MOUSEUP && mainScript.canClick)
        {
            mainScript.NextLevel();
            gameObject.SetActive(false);
        }
    }

    public void HideNextLevelButton()
    {
        // Detaches the handler before hiding, so the button does nothing afterward.
        nextLevelButton.GetComponent<MouseEventSystem>().MouseEvent -= NextLevelButtonClicked;
        nextLevelButton.SetActive(false);
    }

    public void UpdateScore(int[] collectedGems)
    {
        // numbers must have an entry for every counter; counters at zero keep whatever digits they
        // already show.
        for(int i = 0; i < collectedGems.Length; i++)
        {
            if(collectedGems[i] > 0)
            {
                // One-digit counts set only the ones digit; from 10 up the tens digit is shown as
                // well, so 23 sets the digits 3 and 2.
                if (collectedGems[i] < 10) {
                    numbers[i][0].setCurrentChildIndex(collectedGems[i]);
                } else {
                    numbers[i][0].setCurrentChildIndex(collectedGems[i] % 10);
                    if (!numbers[i][1].gameObject.activeSelf) {
                        numbers[i][1].gameObject.SetActive(true);
                    }
                    numbers[i][1].setCurrentChildIndex(collectedGems[i] / 10);
                }
            }
        }
    }
}
