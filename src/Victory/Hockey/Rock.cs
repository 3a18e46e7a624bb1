/*
 * Swaps its own sprite for the "rock1" child and sets z from y. It breaks when an object tagged
 * "Power Puck" enters: a short-lived break effect spawns, a sound plays and the rock deactivates.
 */
namespace Victory.Hockey
{
    using UnityEngine;

    public class Rock : MonoBehaviour {

        [SerializeField] private GameObject rockbreak;

        void Start () {

            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            transform.FindChild("rock1").gameObject.SetActive(true);
            transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.y / 2);

        }

        void OnTriggerEnter2D (Collider2D collider) { //break ice block

            if (collider.collider2D.gameObject.CompareTag ("Power Puck")) {

                GameObject rockBreakTemp = Instantiate(rockbreak, transform.position, Quaternion.identity) as GameObject;
                // The effect object is removed after 0.1 s.
                Destroy (rockBreakTemp, 0.1f);
                AudioController.Play ("Ice_block_break");
                gameObject.SetActive (false);

            }

        }

    }
}
