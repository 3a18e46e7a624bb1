/*
 * Lives on a child collider of a skater and does two jobs. A Puck entering it is stopped, moved
 * here and shot along the aim of the sibling "Shoot Direction" with the parent Player's getForce,
 * with its power-puck visuals cleared. While it overlaps a Selector, Rock, PuckStart or Goal, it
 * tints the skater and itself and clears the Player's canPlace; leaving restores both.
 */
namespace Victory.Hockey
{
    using UnityEngine;

    public class PlayerShoot : MonoBehaviour {
        private Animator animator;

        void Start () {
            animator = transform.parent.FindChild("Sprite").gameObject.GetComponent<Animator>();
        }

        void OnTriggerEnter2D (Collider2D other) {
            if (other.collider2D.gameObject.tag == "Puck") {

                // Restores the normal trail in case the puck was carrying the power-puck material.
                other.gameObject.GetComponent<TrailRenderer>().material = other.gameObject.GetComponent<Puck>().trailMaterial;

                // PlayerController rotates Shoot Direction so its negative up axis points at the
                // mouse; transform.up has unit length, so the force equals getForce, 2000 by
                // default and 3200 for Shooter.
                Vector3 shootDirection = -transform.parent.FindChild ("Shoot Direction").transform.up;

                // Velocity is zeroed first so the shot replaces, rather than adds to, the puck's
                // motion.
                other.rigidbody2D.velocity = Vector2.zero;
                other.transform.position = new Vector3 (transform.position.x, transform.position.y, -1.5f);
                other.rigidbody2D.AddForce(new Vector2 (shootDirection.x, shootDirection.y) * transform.parent.gameObject.GetComponent<Player>().getForce);
                other.transform.FindChild ("Power Puck").gameObject.SetActive (false);
                other.transform.FindChild ("Power Puck Sprite").gameObject.SetActive (false);
                        AudioController.Play ("Stick_swing");
                        AudioController.Play ("Puck_pass");
                        animator.SetTrigger("Hit");
            }

        }

        void OnTriggerStay2D (Collider2D other) {

            if (other.collider2D.gameObject.tag == "Selector" || other.collider2D.gameObject.tag == "Rock" || other.collider2D.gameObject.tag == "PuckStart" || other.collider2D.gameObject.tag == "Goal") {

                // Alpha is kept so any fade on the sprites is preserved.
                transform.parent.gameObject.transform.FindChild("Sprite").gameObject.GetComponent<SpriteRenderer> ().color = new Color (0.5f, 0.7f, 0.9f, transform.parent.gameObject.transform.FindChild("Sprite").gameObject.GetComponent<SpriteRenderer> ().color.a);

                gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 0f, 0f, gameObject.GetComponent<SpriteRenderer> ().color.a);

                // Set on every frame of overlap, so canPlace stays false until exit and
                // Player.OnMouseUp snaps the skater back.
                transform.parent.gameObject.GetComponent<Player> ().canPlace = false;

            }

        }

        void OnTriggerExit2D (Collider2D other) {

            if (other.collider2D.gameObject.tag == "Selector" || other.collider2D.gameObject.tag == "Rock" || other.collider2D.gameObject.tag == "PuckStart" || other.collider2D.gameObject.tag == "Goal") {

                transform.parent.gameObject.transform.FindChild("Sprite").gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, transform.parent.gameObject.transform.FindChild("Sprite").gameObject.GetComponent<SpriteRenderer> ().color.a);

                gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, gameObject.GetComponent<SpriteRenderer> ().color.a);

                // With two overlapping blockers, leaving one sets canPlace true until the other's
                // next stay callback clears it again.
                transform.parent.gameObject.GetComponent<Player> ().canPlace = true;

            }

        }

    }

}
