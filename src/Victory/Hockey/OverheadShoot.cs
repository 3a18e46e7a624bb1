/*
 * When a Puck enters, launches it from this object toward the parent's Target with the parent
 * Player's getForce and marks it AirPuck.
 */
namespace Victory.Hockey
{
    using UnityEngine;

    public class OverheadShoot : MonoBehaviour {

        void Start () {}

        void OnTriggerEnter2D (Collider2D other) {
            if (other.collider2D.gameObject.tag == "Puck") {

                Transform targetDirection = transform.parent.FindChild ("Shoot Direction").transform.FindChild ("Target").transform;
                Vector3 shootDirection = targetDirection.position - transform.position;
                // Normalized so the force magnitude equals getForce whatever the target distance.
                shootDirection = shootDirection.normalized;

                other.transform.FindChild ("Power Puck").gameObject.SetActive (false);
                other.rigidbody2D.velocity = Vector2.zero;
                other.transform.position = new Vector3 (transform.position.x, transform.position.y, -9.9f);
                other.rigidbody2D.AddForce (shootDirection * transform.parent.gameObject.GetComponent<Player>().getForce);
                other.tag = "AirPuck";
                // The puck passes through colliders as a trigger until Puck meets a Target and
                // restores the "Puck" tag and a solid collider.
                other.collider2D.isTrigger = true;
            }
        }
    }
}
