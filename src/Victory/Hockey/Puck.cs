/*
 * Drives a puck's per-frame behaviour and its contacts. Update spins the sprite with horizontal
 * speed, ties z to y and asks the Level to reset when the puck has been slow too long. Triggers
 * collect stars, finish at the goal, or end the airborne state set by OverheadShoot, and any solid
 * collision ends the power-puck state.
 */
namespace Victory.Hockey
{
    using UnityEngine;

    [RequireComponent (typeof(Rigidbody2D))]
    public class Puck : MonoBehaviour {
        [SerializeField] private GameObject powerPuck;
        [SerializeField] private GameObject powerPuckSprite;
        [SerializeField] public Material trailMaterial;
        [SerializeField] public Material powerPuckTrailMaterial;


        private TrailRenderer trailRenderer;
        /// <summary>
        /// Seconds left before a slow puck resets the level.
        /// </summary>
        private float t;

        void Start () {
            trailRenderer = GetComponent<TrailRenderer> ();
            // 1 s of grace from spawn; after any fast movement it becomes 2 s.
            t = 1f;
        }

        void Update () {
            transform.FindChild ("Sprite").Rotate (0f, 0f, -rigidbody2D.velocity.x);

            // Example: a puck slowing below speed 5 resets the level 2 s later unless it speeds up
            // again.
            if (rigidbody2D.velocity.magnitude <= 5f) {
                t -= Time.deltaTime;
            } else {
                t = 2f;
            }

            if (t <= 0) {
                Level level = GameObject.FindGameObjectWithTag ("Level").GetComponent<Level>();
                level.ResetObjects ();
            }

            // Same y/2 depth rule as Rock, so depth follows height on screen.
            transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.y / 2);

        }

        void OnTriggerEnter2D (Collider2D other) {
            if (other.collider2D.gameObject.tag == "Star") { // star collect
                other.gameObject.GetComponent<Star>().StarCollected();
            }

            if (other.collider2D.gameObject.tag == "Goal") { // End of level collect

                other.gameObject.GetComponent<Goal> ().GoalReached ();
                // The puck is destroyed after the goal is told it was reached.
                Destroy (gameObject);
            }

            if (other.collider2D.gameObject.tag == "Target") {

                // Undoes OverheadShoot's AirPuck tag and trigger collider so the puck collides
                // again.
                tag = "Puck";
                collider2D.isTrigger = false;

            }

        }

        void OnCollisionEnter2D (Collision2D collision) {
            // Any contact drops the power-puck visuals and trail.
            powerPuck.SetActive (false);
            powerPuckSprite.SetActive (false);
            trailRenderer.material = trailMaterial;

            if (collision.gameObject.CompareTag ("Surface")) {
                AudioController.Play ("Puck_hit_boards");
            }

            if (collision.gameObject.CompareTag ("Iceblock")) {
                AudioController.Play ("Ice_block_hit");
            }

        }

    }
}
