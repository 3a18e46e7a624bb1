/*
 * A Player variant that aims with a target instead of a rotating arrow. After a short tap, the
 * "Target" child follows the mouse, clamped to the field bounds inherited from Player, until the
 * next click, and the sprite flips to face it. Its force of 1000 reaches OverheadShoot through
 * getForce.
 */
namespace Victory.Hockey
{
    using UnityEngine;

    public class Overhead : Player {

        private GameObject target;

        void Start () {
            force = 1000;
            // Player.Awake already copied the default force into getForce, so the override must be
            // copied again here.
            getForce = force;
            target = transform.FindChild ("Shoot Direction").transform.FindChild ("Target").gameObject;
        }

        void Update () {
            if (GameManager.placing) {
                if (Input.GetMouseButtonDown(0)) {
                    // Any new click ends the aiming started by a tap.
                    tap = false;
                }

                if (mouseDown) {
                    mouseDownTime += Time.deltaTime;

                    // A hold longer than tapThreshold becomes a drag, which Player.OnMouseDrag
                    // uses to move the skater.
                    if (mouseDownTime > tapThreshold) {
                        drag = true;
                    }
                }

                if (tap) {
                    mousePos = cam.ScreenToWorldPoint (Input.mousePosition);
                    target.transform.position = new Vector3 (mousePos.x, mousePos.y, target.transform.position.z);

                    // Each clamp also pins the target's z to -3.
                    if (target.transform.position.x <= gamefieldLeft.x) {

                        target.transform.position = new Vector3 (gamefieldLeft.x, mousePos.y, -3f);

                    }

                    if (target.transform.position.x >= gamefieldRight.x) {

                        target.transform.position = new Vector3 (gamefieldRight.x, mousePos.y, -3f);

                    }

                    if (target.transform.position.y >= gamefieldUp.y) {

                        target.transform.position = new Vector3 (target.transform.position.x, gamefieldUp.y, -3f);

                    }

                    if (target.transform.position.y <= gamefieldDown.y) {

                        target.transform.position = new Vector3 (target.transform.position.x, gamefieldDown.y, -3f);

                    }

                    // Target on the right (world x at or past the skater's) mirrors the sprite so
                    // the skater faces it.
                    if (target.transform.position.x >= transform.position.x) {

                        transform.FindChild ("Sprite").localScale = new Vector3 (-1, 1, 0);

                    } else if (target.transform.position.x < transform.position.x) {

                        transform.FindChild ("Sprite").localScale = new Vector3 (1, 1, 0);

                    }

                }
            }

        }

    }
}
