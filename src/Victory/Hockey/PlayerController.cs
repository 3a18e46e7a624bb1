/*
 * Aims the parent skater's shot. While this object is held, Update rotates it so its negative up
 * axis points at the mouse, and PlayerShoot uses that axis as the shot direction. It also flips
 * the parent's sprite and sets the Animator's "Up" flag from the rotation.
 */
using UnityEngine;

namespace Victory.Hockey
{
    public class PlayerController : MonoBehaviour
    {

        #region Fields
        public bool mouseDown;
        private Vector3 mouseDownPos;
        protected Vector3 mousePos;
        private Camera cam;
        #endregion

        void Start()
        {
            // Takes the camera from the Player component of the parent gameobject
            cam = transform.parent.gameObject.GetComponent<Player>().cam;

            // At 90 degrees, -up points along +x, the same as aiming straight right.
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
        }

        void OnMouseDown()
        {
            mouseDown = true;

            Debug.Log("Mouse Down");
        }

        void OnMouseUp()
        {
            mouseDown = false;

            Debug.Log("Mouse Up");
        }

        void Update()
        {

            if (mouseDown)
            {

                mousePos = cam.ScreenToWorldPoint(Input.mousePosition);
                mousePos.x = mousePos.x - transform.position.x;
                mousePos.y = mousePos.y - transform.position.y;

                float angle = Mathf.Atan2(mousePos.y, mousePos.x) * Mathf.Rad2Deg;
                // Adding 90 turns -up toward the mouse: a mouse directly above gives angle 90 and
                // z 180.
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle  + 90 ));

                if(transform.localEulerAngles.z >= 0 && transform.localEulerAngles.z < 180){
                    transform.parent.FindChild("Sprite").localScale = new Vector3(1, 1, 0);
                }

                else if (transform.localEulerAngles.z <= 360 && transform.localEulerAngles.z >= 180){
                  transform.parent.FindChild("Sprite").localScale = new Vector3(-1, 1, 0);
                }

                // z from 120 up to 240 means the mouse lies between 30 and 150 degrees, that is,
                // above the skater.
                if (transform.localEulerAngles.z >= 120 && transform.localEulerAngles.z < 240) {
                    transform.parent.FindChild ("Sprite").GetComponent<Animator> ().SetBool ("Up", true);

                } else if (transform.localEulerAngles.z >= 240 || transform.localEulerAngles.z < 120) {
                    transform.parent.FindChild ("Sprite").GetComponent<Animator> ().SetBool ("Up", false);
                }

            }

        }
    }
}
