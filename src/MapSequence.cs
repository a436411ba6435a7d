/*
 * Handles door clicks on a maze map. Choosing goodDoorIndex moves the level index forward, lights
 * the map's lamps one by one and then shows the next level, or wins once the level index reaches
 * the number of levels. A wrong door turns off that door's collider and costs a life; with no
 * lives left the game ends with die(0).
 */
using System.Collections;
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;

public class MapSequence : MonoBehaviour
{
    public LabirintManager mainScript;
    public Labirint level;
    public ParticleSystemCleaner starsEffect;
    public GameObject mapLight;
    public Sprite OnLight;
    public GameObject[] Doors;
    public int goodDoorIndex;
    public bool canClick = true;

    void Start()
    {
        foreach(GameObject door in Doors)
        {
            door.GetOrAddComponent<MouseEventSystem>().MouseEvent += ClickedDoor;
        }
    }

    private void ClickedDoor(GameObject target, MouseEventType type) 
    {
        if (type == MouseEventType.MOUSEUP)
        {
            if (canClick) { 
                // Finds which door was released by its position in Doors, the same index that
                // goodDoorIndex refers to.
                int doorIndex = System.Array.IndexOf(Doors, target);
                
                if(doorIndex == goodDoorIndex)
                {
                    // Blocks further clicks until showLight has finished and putQ re-enables them.
                    canClick = false;
                    Instantiate(starsEffect, transform.parent.position, transform.rotation);
                    Debug.Log("Good Click");
                    mainScript.sManager.Play(mainScript.goodClickClip);
                    level.levelIndex++;
                    StartCoroutine(showLight());
                }
                else
                {
                    // Turning off the collider keeps the same wrong door from costing a second
                    // life.
                    Doors[doorIndex].GetComponent<BoxCollider2D>().enabled = false;
                    Debug.Log("Bad Click");
                    mainScript.sManager.Play(mainScript.badClickClip);
                    // The life count returned after the decrease decides whether the game ends
                    // here.
                    if (mainScript.lifeHUD.decreaseLifes() <= 0) {
                        canClick = false;
                        CancelInvoke();
                        StopAllCoroutines();
                        Debug.Log("END GAME BAD");
                        mainScript.die(0);
                    }
                }
            }
        }
    }

    IEnumerator showLight()
    {
        // Waits 0.5 s, lights each lamp 0.1 s apart, then waits 1 s before moving on; with 5 lamps
        // that is about 2 s in total.
        yield return new WaitForSeconds(.5f);
        for (int i = 0; i < mapLight.transform.childCount; i++)
        {
            mainScript.sManager.Play(mainScript.clickFXClip);
            mapLight.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = OnLight;
            yield return new WaitForSeconds(.1f);
        }
        yield return new WaitForSeconds(1f);
        putQ();
    }

    private void putQ() 
    {
        // levelIndex was already increased on the good click, so it passes childCount only after
        // the final level.
        if (level.levelIndex >= level.transform.childCount)
        {
            canClick = false;

            Debug.Log("END GAME GOOD!!!");
            mainScript.die(1);
        }
        else
        {
            level.putQ();
            canClick = true;
        }
    }
}
