/*
 * Holds a grid cell's row i and column j, set by GridMathCalculations.
 */
using EduUtils.Events;
using UnityEngine;

public class CellCoordonates : MonoBehaviour
{
    public int i;
    public int j;
}
