/*
 * Shows an integer with one ObjectSequence per digit position. Each visible renderer is set to the
 * child matching its digit, and leading positions are hidden.
 */
using EduUtils.Visual;
using UnityEngine;

public class NumberDisplay : MonoBehaviour {

    [SerializeField]
    [ReadOnly]
    int number;
    public int Number
    {
        get { return number; }
    }

    public ObjectSequence[] numberRenderer;

    public void setNumber(int number)
    {
        this.number = number;
        string newNumber = number.ToString();
        if (newNumber.Length > numberRenderer.Length)
        {
            Debug.LogError("Number to high for this display");
            return;
        }
        // Left-pads with zeros to one character per renderer. For example, with three renderers, 7
        // becomes "007".
        while(newNumber.Length < numberRenderer.Length)
        {
            newNumber = "0" + newNumber;
        }
        char[] numbArr = newNumber.ToCharArray();
        bool started = false;
        for (int i = 0; i < numbArr.Length; i++)
        {
            // Zeros are hidden only until the first nonzero digit. "007" shows only the last
            // renderer, set to child 7, while the zero in "105" stays visible.
            if(numbArr[i] == '0' && !started)
            {
                numberRenderer[i].gameObject.SetActive(false);
            }
            else
            {
                numberRenderer[i].gameObject.SetActive(true);
                started = true;
                numberRenderer[i].setCurrentChildIndex(int.Parse(numbArr[i].ToString()));
            }
        }
    }
}
