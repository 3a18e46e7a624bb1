namespace Victory.Hockey
{
    using UnityEngine;

    public class Goal : MonoBehaviour {

        [SerializeField] private GameObject levelCompleteMenu;

        /// <summary>
        /// Saves the stars and the progress of the current level, then shows the level complete menu.
        /// </summary>
        public void GoalReached () {
            GameManager gameManager = GameManager.Instance ();
            ScoreModel.Instance ().SaveStarCount (gameManager.currentLevel, gameManager.currentLevelClone.GetComponent<Level> ().starsCollected);
            ScoreModel.Instance ().SaveLevelProgress (gameManager.currentLevel + 1);
            PlayerPrefs.Save ();
            Instantiate (levelCompleteMenu, levelCompleteMenu.transform.position, Quaternion.identity);
        }
    }
}
