namespace Victory.Hockey
{
    using System.Collections;
    using UnityEngine;

    /// <summary>
    /// Sits on the camera: holds the level prefabs, the level being played and whether skaters may be
    /// placed.
    /// </summary>
    public class GameManager : MonoBehaviour {

        public static bool placing;
        public static GameObject[] levels;

        [SerializeField] private GameObject[] levelPrefabs;

        public GameObject currentLevelClone;
        public int currentLevel;

        private static GameManager _instance = null;
        public static GameManager Instance () {
            if (_instance != null) return _instance;
            var go = new GameObject ("GameManager");
            return go.AddComponent<GameManager> ();
        }

        void Awake () {
            _instance = this;
            levels = levelPrefabs;
        }

        /// <summary>
        /// Ends placing and pushes the current level's puck with the level's start force.
        /// </summary>
        public void ReleasePuck () {
            placing = false;
            Level level = currentLevelClone.GetComponent<Level> ();
            level.transform.FindChild ("Puck").rigidbody2D.AddForce (level.startForce);
        }

        public IEnumerator BounceIn (GameObject go, Vector3 scale) {
            return InterfaceAnimator.Instance ().BounceIn (go, scale);
        }
    }
}
