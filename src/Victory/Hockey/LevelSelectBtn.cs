/*
 * Sets up one level button from its levelNumber: a one-based label and up to three stars from the
 * saved star count. On click it swaps the running level clone for this level, removes the
 * level-select menu and starts play.
 */
namespace Victory.Hockey
{
    using UnityEngine;

    public class LevelSelectBtn : MonoBehaviour {

        #region Public fields
        public int levelNumber;
        #endregion

        #region Private fields

        private GameManager gameManager;
        #endregion
        #region Fields
        private int starCount;
        #endregion

        void Start () {

            tk2dTextMesh text = transform.FindChild ("Number").GetComponent<tk2dTextMesh> ();
            // levelNumber is zero-based, so level 0 shows "1".
            text.text = "" + (levelNumber + 1);
            text.Commit ();

            gameManager = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<GameManager> ();

            starCount = ScoreModel.Instance ().GetStarCount (levelNumber);

            // Nested checks light stars cumulatively: a count of 2 shows Star 1 and Star 2.
            if (starCount >= 1) {
                transform.FindChild ("Star 1").gameObject.SetActive (true);

                if (starCount >= 2) {
                    transform.FindChild ("Star 2").gameObject.SetActive (true);
                    if (starCount >= 3) {
                        transform.FindChild ("Star 3").gameObject.SetActive (true);
                    }
                }

            }
        }

        void OnMouseDown () {
            // The old clone is destroyed first so only one level instance exists once the new one
            // is spawned at its prefab's position.
            if (gameManager.currentLevelClone != null) {
                Destroy (gameManager.currentLevelClone);
            }
            gameManager.currentLevel = levelNumber;
            gameManager.currentLevelClone = Instantiate (GameManager.levels[levelNumber], GameManager.levels[levelNumber].transform.position, Quaternion.identity) as GameObject;
            // Placing mode is switched on before the menu is removed and play begins.
            GameManager.placing = true;
            Destroy (GameObject.Find ("Level Select Menu(Clone)"));
            MenuManager.Instance ().Play ();
        }

    }

}
