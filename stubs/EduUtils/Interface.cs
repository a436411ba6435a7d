// Stand-in for the maker's EduUtils library, namespace EduUtils.Interface: the base of each game's
// main script and the lives display, worked out from their callers in src/.
using UnityEngine;

namespace EduUtils.Interface
{
    public class MainGameScript : MonoBehaviour
    {
        public bool gameIsDead;
        /// <summary>The result given to die: 1 won, 0 lost, -1 while the game goes on.</summary>
        public int gameResult = -1;

        public void die(int result)
        {
            gameIsDead = true;
            gameResult = result;
            Debug.Log("die(" + result + "): " + (result == 1 ? "won" : "lost"));
        }
    }

    public class LifeHUD : MonoBehaviour
    {
        public SpriteRenderer[] hearts;
        public int _currentLifes;

        void Awake()
        {
            _currentLifes = hearts.Length;
        }

        /// <summary>One life less, that heart switched off; returns the lives left.</summary>
        public int decreaseLifes()
        {
            _currentLifes--;
            if (_currentLifes >= 0 && _currentLifes < hearts.Length)
                hearts[_currentLifes].enabled = false;
            return _currentLifes;
        }
    }
}
