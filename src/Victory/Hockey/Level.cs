namespace Victory.Hockey
{
    using UnityEngine;

    /// <summary>
    /// On each level's root: counts the stars collected and puts an attempt back.
    /// </summary>
    public class Level : MonoBehaviour {

        public int starsCollected;
        public Vector2 startForce;

        private Star[] stars;
        private Rock[] rocks;

        void Awake () {
            stars = GetComponentsInChildren<Star> ();
            rocks = GetComponentsInChildren<Rock> ();
        }

        /// <summary>
        /// The puck rests on PuckStart, powered again, and the stars and rocks come back. Skaters stay
        /// where they were placed.
        /// </summary>
        public void ResetObjects () {
            Transform puck = transform.FindChild ("Puck");
            puck.position = transform.FindChild ("PuckStart").position;
            puck.rigidbody2D.velocity = Vector2.zero;
            puck.tag = "Puck";
            puck.collider2D.isTrigger = false;
            puck.FindChild ("Power Puck").gameObject.SetActive (true);
            puck.FindChild ("Power Puck Sprite").gameObject.SetActive (true);
            puck.GetComponent<TrailRenderer> ().material = puck.GetComponent<Puck> ().powerPuckTrailMaterial;

            foreach (Star star in stars) {
                star.gameObject.SetActive (true);
            }
            foreach (Rock rock in rocks) {
                rock.gameObject.SetActive (true);
            }
            starsCollected = 0;
            GameManager.placing = true;
        }
    }
}
