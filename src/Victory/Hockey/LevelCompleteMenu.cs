/*
 * Animates the level-complete screen. Start hides the background, records the stars' full size and
 * launches coroutines, while Update fades in the ready object and part of the background each
 * frame. StarSpawn reveals one star per collected star at staggered times. AnimateChildren pops in
 * each other child group after its own delay, skipping the "Stars" group that StarSpawn handles.
 * Star bounces come from GameManager and the other pops from InterfaceAnimator.
 */
namespace Victory.Hockey
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class LevelCompleteMenu : MonoBehaviour {
        private GameManager gameManager;
        private GameObject goal;

        #region Serialized fields
        [SerializeField] private GameObject star1;
        [SerializeField] private GameObject star2;
        [SerializeField] private GameObject star3;
        [SerializeField] private GameObject ready;
        [SerializeField] private Level level;
        [SerializeField] private GameObject background;
        #endregion

        #region Private fields
        /// <summary>
        /// Starts at 0 and rises by frame time in Update, so the ready fade lasts about one second.
        /// </summary>
        private float alpha;
        private float maxScale;
        private float currentScale;
        private float currentStarScale;
        private float maxStarScale;
        private bool isReady;
        private float time;
        #endregion

        void Awake () {
            // Update fades goal, so the ready object is the one that fades in; a null ready means
            // nothing fades.
            goal = ready;
        }

        void Start () {

            gameManager = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<GameManager> ();
            // Replaces any Level assigned in the Inspector with the one on the running level
            // clone, so starsCollected reflects the level just played.
            level = GameManager.Instance ().currentLevelClone.GetComponent<Level> ();

            // Sets the opacity of the background to 0
            background.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);

            // Stores the maximum scale of the stars
            maxStarScale = star1.transform.localScale.x;

            // Sets the boolean value if player is ready
            isReady = false;

            // Starts spawning the stars
            StartCoroutine (StarSpawn ());

            // For each child in the children do the animation
            foreach (Transform tempTransform in transform) {

                if (tempTransform.name == "Stars") {
                    // Stars are revealed by StarSpawn instead, so their children are not zeroed
                    // here.
                    continue;

                } else if (tempTransform.name == "SCORE!") {
                    // The score group waits 1.8 s so it appears after the stars (0.5, 0.7 and 0.9
                    // s); the other groups wait 0.2 s.
                    StartCoroutine (AnimateChildren (tempTransform, 1.8f));

                } else {
                    StartCoroutine (AnimateChildren (tempTransform, 0.2f));
                }

            }
        }

        void Update () {
            // Keeps writing colors until alpha exceeds 1, then stops.
            if (alpha <= 1 && goal != null) {
                alpha += Time.deltaTime;
                goal.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, alpha);

                // The background follows the same alpha only up to 0.3, so it ends
                // semi-transparent while the goal reaches full opacity.
                if (alpha <= 0.3f) {
                    background.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, alpha);
                }

            }
        }

        /// <summary>
        /// Spawns the stars on the level complete menu one after another; each star
        /// that was collected bounces in.
        /// </summary>
        IEnumerator StarSpawn () {

            yield return new WaitForSeconds (0.5f);

            // Each star is zeroed before its bounce so it grows from nothing; with starsCollected
            // of 2, star1 appears at 0.5 s, star2 at 0.7 s, and star3 is left untouched.
            if (level.starsCollected >= 1) {
                star1.transform.localScale = Vector3.zero;
                StartCoroutine (GameManager.Instance ().BounceIn (star1, new Vector3 (1.6f, 1.6f, 1.6f)));
                star1.SetActive (true);
            }

            yield return new WaitForSeconds (0.2f);

            if (level.starsCollected >= 2) {
                star2.transform.localScale = Vector3.zero;
                StartCoroutine (GameManager.Instance ().BounceIn (star2, new Vector3 (1.6f, 1.6f, 1.6f)));
                star2.SetActive (true);
            }

            yield return new WaitForSeconds (0.2f);

            if (level.starsCollected >= 3) {
                star3.transform.localScale = Vector3.zero;
                StartCoroutine (GameManager.Instance ().BounceIn (star3, new Vector3 (1.6f, 1.6f, 1.6f)));
                star3.SetActive (true);
            }

        }

        /// <summary>
        /// Scales the children to zero, then bounces them in one by one.
        /// </summary>
        /// <returns>The children.</returns>
        /// <param name="waitTime">Wait time.</param>
        IEnumerator AnimateChildren (Transform tempTransform, float waitTime) {

            foreach (Transform child in tempTransform) {
                child.localScale = Vector3.zero;
            }

            yield return new WaitForSeconds (waitTime);

            // Children were zeroed at once so none show during the wait; here they pop in 0.01 s
            // apart, in hierarchy order.
            foreach (Transform child in tempTransform) {
                StartCoroutine (InterfaceAnimator.Instance ().BounceIn (child.gameObject));
                yield return new WaitForSeconds (0.01f);
            }

        }
    }
}
