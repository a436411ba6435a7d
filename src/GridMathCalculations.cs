/*
 * Runs a multiplication-grid round. Start picks a random chain of six adjacent cells and shows
 * each chain cell's row and column as the two operands of a frame, while a coroutine animates the
 * grid in. The player selects a frame, which stores the product of its operands, then clicks the
 * cell whose row times column gives that product and whose row equals the first operand. A correct
 * cell hides frame and cell and leaves a Square; a wrong one disables that cell and costs a life.
 * The round is won once the correct answers reach the number of frames.
 */
using EduUtils.GameUtil;
using System.Collections;
using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;
using System;
using System.Drawing;
using System.Collections.Generic;
using EduUtils.Sound;
using EduUtils.Interface;
using EduUtils.Data;
using EduUtils;
using DG.Tweening;

public class GridMathCalculations : MainGameScript
{
    public LifeHUD lifeHUD;

    public AudioClip clickFX;

    public AudioClip goodFX;

    public AudioClip badFX;

    public GridRep grid;

    public GameObject[] frameOperations;

    public GameObject Square;

    Randomizer getNumberRnd;

    /// <summary>
    /// Rows (X) and columns (Y) of the chain points in chain order; putQ reads them through k and
    /// m.
    /// </summary>
    List<int> leftNumber = new List<int>();

    List<int> rightNumber = new List<int>();

    int frameSumm;

    int gridSumm;

    /// <summary>
    /// Frame picked before the current one, starting at 0.
    /// </summary>
    int lastTargetIndex;

    /// <summary>
    /// True only between selecting a frame and a correct answer.
    /// </summary>
    bool gridClick;

    int targetIndex;

    [ReadOnly]
    public int Asked;

    int k;

    int m;

    SoundManager sManager;
    SoundClip clickFXClip;
    SoundClip goodFXClip;
    SoundClip badFXClip;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        clickFXClip = sManager.addSound(clickFX, "SFX");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        // The coroutine runs until its first wait, so cell handlers attach only after 0.5 s, while
        // putQ wires the frames at once.
        StartCoroutine(showGridNumbers());

        // Must run before putQ, which indexes the lists filled here.
        findNeighboursCells();
        putQ();
    }

    IEnumerator showGridNumbers()
    {
        yield return new WaitForSeconds(0.5f);
        
        // Row 0 and column 0 get no handler or coordinates; every other cell must already carry a
        // CellCoordonates component.
        for (int i = 1;i<grid.Length;i++)
        {
            for (int j = 1;j<grid[i].elements.Length;j++)
            {
                grid[i][j].transform.DOScale(1, 0.1f);

                var thisGridCellMouseEvent = grid[i][j].GetOrAddComponent<MouseEventSystem>();

                thisGridCellMouseEvent.MouseEvent += ClickedCell;

                var coordinatesContainer = grid[i][j].GetComponent<CellCoordonates>();

                coordinatesContainer.i = i;
                coordinatesContainer.j = j;
            }
            yield return new WaitForSeconds(0.02f);
        }

        for (int i = 0; i < frameOperations.Length; i++)
        {
            frameOperations[i].transform.DOScale(1, 0.3f).SetEase(Ease.OutBack);
        }
    }

    void putQ()
    {
        for (int i = 0;i<frameOperations.Length ;i++)
        {
            GameObject currentFrameOperation = frameOperations[i];

            var currentFrameOperationMouseEvent = currentFrameOperation.GetOrAddComponent<MouseEventSystem>();
            currentFrameOperationMouseEvent.MouseEvent += SelectedFrame;

            var currentFrameObjectSequences = currentFrameOperation.GetComponentsInChildren<ObjectSequence>();

            // Child indices serve as the operand values; SelectedFrame multiplies these same
            // indices, and frames beyond the six chain points would run past the lists.
            currentFrameObjectSequences[0].setCurrentChildIndex(leftNumber[k]);

            currentFrameObjectSequences[1].setCurrentChildIndex(rightNumber[m]);

            k++;
            m++;
        }
    }

    void findNeighboursCells()
    {
        // Int Range excludes the maximum: with 10 rows the start row is 2 to 6.
        int randomX = UnityEngine.Random.Range(2, grid.Length - 3);
        int randomY = UnityEngine.Random.Range(2, grid[randomX].elements.Length - 3);

        Point start = new Point(randomX, randomY);

        List<Point> chain = BuildChainOfSix(start);

        foreach (Point point in chain)
        {
            leftNumber.Add(point.X);
            rightNumber.Add(point.Y);
        }
    }

    /// <summary>
    /// Random walk of five orthogonal steps, each to an unvisited cell with both indices at least 1
    /// and inside the grid, giving six distinct points.
    /// </summary>
    List<Point> BuildChainOfSix(Point firstPoint)
    {
        List<Point> chain = new List<Point>();
        chain.Add(firstPoint);

        for(int i = 0;i<5;i++)
        {
                Point nextPoint = new Point();
                // -1000 marks that no move was picked; the loop retries until a new neighbour is
                // found, and Point compares by value so Contains catches revisits.
                nextPoint.X = -1000;
                nextPoint.Y = -1000;
            do
            {
                float rnd = UnityEngine.Random.value;

                // Each quarter of rnd picks row-1, column+1, row+1 or column-1; a move that leaves
                // the grid keeps the old candidate and retries.
                if (rnd < 0.25f)
                {
                    if (firstPoint.X - 1 >= 1)
                    {
                        nextPoint.X = firstPoint.X - 1;
                        nextPoint.Y = firstPoint.Y;
                    }
                    
                }
                else if (rnd >= 0.25f && rnd < 0.5f)
                {
                    if (firstPoint.Y + 1 < grid[firstPoint.X].elements.Length)
                    {
                        nextPoint.X = firstPoint.X;
                        nextPoint.Y = firstPoint.Y + 1;
                    }
                }
                else if (rnd >= 0.5f && rnd < 0.75f)
                {
                    if (firstPoint.X + 1 < grid.Length)
                    {
                        nextPoint.X = firstPoint.X + 1;
                        nextPoint.Y = firstPoint.Y;
                    }
                    
                }
                else if (rnd >= 0.75f && firstPoint.Y - 1 >= 1)
                {
                    nextPoint.X = firstPoint.X;
                    nextPoint.Y = firstPoint.Y - 1;
                }

            } while (nextPoint.X == -1000 || nextPoint.Y == -1000 || chain.Contains(nextPoint));

            firstPoint = nextPoint;
            chain.Add(nextPoint);
        }

        return chain;
    }

    void SelectedFrame(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.OnClick)
        {
            sManager.Play(clickFXClip);
            for (int i = 1; i < grid.Length; i++)
            {
                for (int j = 1; j < grid[i].elements.Length; j++)
                {
                    // Re-enables cells turned off by wrong clicks, so all can be tried for the new
                    // frame.
                    grid[i][j].GetComponent<BoxCollider2D>().enabled = true;
                }
            }

            targetIndex = Array.IndexOf(frameOperations, target);
            gridClick = true;

            frameOperations[targetIndex].transform.DOScale(1.4f, 0.2f).SetEase(Ease.Linear);
            // Grows the selection and disables its collider so it can't be reselected until
            // another frame is picked.
            frameOperations[targetIndex].GetComponent<PolygonCollider2D>().enabled = false;   

            var currentSequences = frameOperations[targetIndex].GetComponentsInChildren<ObjectSequence>();

            // E.g. operands 3 and 4 give frameSumm 12.
            frameSumm = (int)(currentSequences[0].CurrentChildIndex * currentSequences[1].CurrentChildIndex);

            Debug.Log("Cauta rezultatul " + frameSumm + " de pe rindul " + currentSequences[0].CurrentChildIndex);

            // On the first selection of another frame this restores frame 0.
            if (targetIndex != lastTargetIndex)
            {
                frameOperations[lastTargetIndex].transform.DOScale(1f, 0.2f).SetEase(Ease.Linear);
                frameOperations[lastTargetIndex].GetComponent<PolygonCollider2D>().enabled = true;
            }
            lastTargetIndex = targetIndex;
        }
    }

    void ClickedCell(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.OnClick && gridClick)
        {
            CellCoordonates coordonates = target.GetComponent<CellCoordonates>();
            int i = coordonates.i;
            int j = coordonates.j;

            gridSumm = i * j;

            var currentSequences = frameOperations[targetIndex].GetComponentsInChildren<ObjectSequence>();

            int rightNumber = (int)currentSequences[0].CurrentChildIndex;

            // For 3 × 4, cell (3,4) passes, while (4,3) and (2,6) give 12 but fail the row check;
            // the local rightNumber holds the first operand.
            if (gridSumm == frameSumm && i == rightNumber)
            {
                sManager.Play(goodFXClip);

                Asked++;
                // Another frame must be selected before the next cell click counts.
                gridClick = false;
                Debug.Log("Good Click");

                frameOperations[targetIndex].SetActive(false);
                target.SetActive(false);

                Instantiate(Square, target.transform.position, Quaternion.identity);

                // The win check runs 1 s later through Invoke by name, so StopGame must keep that
                // name.
                Invoke("StopGame", 1);
            }
            else
            {
                sManager.Play(badFXClip);
                Debug.Log("Bad Click");

                // Stays off only until the next SelectedFrame re-enables every cell.
                target.GetComponent<BoxCollider2D>().enabled = false;

                if (lifeHUD.decreaseLifes() <= 0)
                {
                    gridClick = false;
                    CancelInvoke();
                    StopAllCoroutines();
                    Debug.Log("END GAME BAD");
                    die(0);
                }
            }
        }
    }

    void StopGame()
    {
        // Asked counts correct answers; each frame answered once wins the round.
        if (Asked >= frameOperations.Length)
        {
            Debug.Log("END GAME GOOD");
            gridClick = false;
            die(1);
        }
    }
}
