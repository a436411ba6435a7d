/*
 * Runs in edit mode as well. It shows only the entry of fruits at currentFruitIndex and copies the
 * matching fruitValues entry into value. Work happens only when the index changes, and an
 * out-of-range index falls back to the last accepted one.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FoodCounterElement : MonoBehaviour
{
  [Range(0.0f, 7f)]
  public int FruitType;
  public GameObject[] fruits;
  public float[] fruitValues;
  public int currentFruitIndex;
  [ReadOnly]
  public float value;
  private int oldFruitIndex = -1;

  private void Update()
  {
    // Keeps the loop below from running every frame; nothing changes until the index does.
    if (this.currentFruitIndex == this.oldFruitIndex)
      return;
    if (this.currentFruitIndex > this.fruits.Length - 1 || this.currentFruitIndex < 0)
      this.currentFruitIndex = this.oldFruitIndex;
    this.oldFruitIndex = this.currentFruitIndex;
    foreach (GameObject fruit in this.fruits)
      fruit.SetActive(false);
    this.fruits[this.currentFruitIndex].SetActive(true);
    this.value = this.fruitValues[this.currentFruitIndex];
  }
}
