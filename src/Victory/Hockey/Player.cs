/*
 * Base skater behaviour for placing and aiming, active only while GameManager.placing is true. A
 * press starts a hold timer in Update. Releasing within tapThreshold counts as a tap, and a longer
 * hold turns on drag so OnMouseDrag moves the skater inside the field bounds read in Awake.
 * PlayerShoot clears canPlace while the skater overlaps blocking objects, and OnMouseUp then
 * returns it to where the drag started. Subclasses change force in Start, and the shooting scripts
 * read getForce.
 */
namespace Victory.Hockey
{
    using UnityEngine;

    public class Player : MonoBehaviour {

        #region Fields
        private Vector3 mouseDownPos;
        protected Vector3 mousePos;
        /// <summary>
        /// Screen camera of the tk2dCamera on the MainCamera-tagged object; PlayerController copies
        /// it in its Start.
        /// </summary>
        public Camera cam;
        protected Animator animator;

        private GameObject matchStick;

        public bool mouseDown;
        protected float mouseDownTime;
        protected bool drag;

        protected bool tap;
        private PlayerController playerController;

        private Vector3 startDragPos;
        /// <summary>
        /// Press length in seconds that separates a tap from a drag.
        /// </summary>
        public float tapThreshold;
        /// <summary>
        /// Default shot strength; Overhead and Shooter replace it.
        /// </summary>
        protected float force = 2000.0f;
        /// <summary>
        /// Copy of force read by PlayerShoot and OverheadShoot.
        /// </summary>
        public float getForce;
        protected Vector2 gamefieldLeft;
        protected Vector2 gamefieldRight;
        protected Vector2 gamefieldUp;
        protected Vector2 gamefieldDown;

        private Transform shootDirectionTransform;

        /// <summary>
        /// True only while the skater was last dragged below the field top; lets the next click
        /// cancel a tap.
        /// </summary>
        private bool canTap;

        /// <summary>
        /// Cleared by PlayerShoot while the skater overlaps a blocking object.
        /// </summary>
        public bool canPlace = true;

        private bool grabSound = false;

        private Transform shootDirection;
        private Transform shootRadius;
        #endregion

        /// <summary>
        /// Awake is called when the script instance is being loaded
        /// </summary>
        void Awake () {
            // Runs in Awake so cam is set before any Start, including PlayerController's.
            cam = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<tk2dCamera> ().ScreenCamera;
            playerController = transform.FindChild ("Shoot Direction").gameObject.GetComponent<PlayerController> ();

            getForce = force;

            // Field bounds come from scene objects named Left, Right, Top and Bottom; only x of
            // the side markers and y of the top and bottom markers are used.
            Vector3 temp = GameObject.Find ("Left").transform.position;
            gamefieldLeft = new Vector2 (temp.x, temp.y);
            temp = GameObject.Find ("Right").transform.position;
            gamefieldRight = new Vector2 (temp.x, temp.y);
            temp = GameObject.Find ("Top").transform.position;
            gamefieldUp = new Vector2 (temp.x, temp.y);
            temp = GameObject.Find ("Bottom").transform.position;
            gamefieldDown = new Vector2 (temp.x, temp.y);

            shootDirection = transform.FindChild("Shoot Direction");
            shootRadius = transform.FindChild("Shoot Radius");

            // Arrow and radius start invisible; OnMouseDrag shows them once the skater is inside
            // the field.
            shootDirection.FindChild("Arrow").gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);
            shootRadius.gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);

            animator = transform.FindChild("Sprite").gameObject.GetComponent<Animator>();
        }

        void Start() {
        }

        void OnMouseDown () {

            if (GameManager.placing) {
                mouseDown = true;
                mouseDownPos = cam.ScreenToWorldPoint (Input.mousePosition);

                tap = false;

                // Saved so an invalid drop can be undone in OnMouseUp.
                startDragPos = transform.position;

                //Play Boximal sound variation when grabbing player
                AudioController.Play("Boximal_Grab");
            }

        }

        void OnMouseUp () {

            if (GameManager.placing) {

                // Snaps back when dropped on a spot PlayerShoot marked as blocked.
                if (!canPlace) {
                    transform.position = startDragPos;
                }

                mouseDown = false;

                // Example: with tapThreshold 0.2, a release after 0.15 s is a tap.
                if (mouseDownTime <= tapThreshold) {
                    tap = true;
                }

                     //Play Boximal sound variation for setting a shoot direction and placing player
                    animator.SetBool("Picked", false);
                    AudioController.Play("Boximal_Place");
                        grabSound = false;

                drag = false;
                // Resets the hold so the next press times from zero.
                mouseDownTime = 0;
            }
        }

        void OnMouseDrag () {
            // drag only becomes true after the hold passes tapThreshold in Update, so short
            // presses never move the skater.
            if (GameManager.placing && drag) {

                mousePos = cam.ScreenToWorldPoint (Input.mousePosition);
                transform.position = new Vector3 (mousePos.x, mousePos.y, -3f);
                animator.SetBool("Picked", true);

                // x is kept 1.5 units inside the side markers.
                if (transform.position.x <= gamefieldLeft.x + 1.5f) {

                    transform.position = new Vector3 (gamefieldLeft.x + 1.5f, mousePos.y, -3f);

                }

                if (transform.position.x >= gamefieldRight.x - 1.5f) {

                    transform.position = new Vector3 (gamefieldRight.x - 1.5f, mousePos.y, -3f);

                }

                // Above the top marker the skater is not clamped: it moves to z -4, hides its
                // aiming indicators, resets its aim to zero rotation and cannot tap.
                if (transform.position.y > gamefieldUp.y) {

                    transform.position = new Vector3 (mousePos.x, mousePos.y, -4f);
                    shootDirection.FindChild ("Arrow").gameObject.GetComponent<SpriteRenderer> ().color = new Color (shootDirection.FindChild ("Arrow").gameObject.GetComponent<SpriteRenderer> ().color.r, shootDirection.FindChild ("Arrow").gameObject.GetComponent<SpriteRenderer> ().color.g, shootDirection.FindChild ("Arrow").gameObject.GetComponent<SpriteRenderer> ().color.b, 0f);
                    shootRadius.gameObject.GetComponent<SpriteRenderer> ().color = new Color (shootRadius.gameObject.GetComponent<SpriteRenderer> ().color.r, shootRadius.gameObject.GetComponent<SpriteRenderer> ().color.g, shootRadius.gameObject.GetComponent<SpriteRenderer> ().color.b, 0f);

                    shootDirectionTransform = transform.FindChild ("Shoot Direction").gameObject.transform;
                    shootDirectionTransform.rotation = Quaternion.Euler (Vector3.zero);

                    tap = false;
                    canTap = false;
                } else {
                    // Inside the field the indicators are shown fully opaque and tapping is
                    // allowed.
                    shootDirection.FindChild ("Arrow").gameObject.GetComponent<SpriteRenderer> ().color = new Color (shootDirection.FindChild ("Arrow").gameObject.GetComponent<SpriteRenderer> ().color.r, shootDirection.FindChild ("Arrow").gameObject.GetComponent<SpriteRenderer> ().color.g, shootDirection.FindChild ("Arrow").gameObject.GetComponent<SpriteRenderer> ().color.b, 1f);
                    shootRadius.gameObject.GetComponent<SpriteRenderer> ().color = new Color (shootRadius.gameObject.GetComponent<SpriteRenderer> ().color.r, shootRadius.gameObject.GetComponent<SpriteRenderer> ().color.g, shootRadius.gameObject.GetComponent<SpriteRenderer> ().color.b, 1f);
                    canTap = true;
                }

                // The bottom clamp applies in both branches.
                if (transform.position.y <= gamefieldDown.y) {

                    transform.position = new Vector3 (transform.position.x, gamefieldDown.y, -3f);

                }

            }

        }

        void Update () {
            if (GameManager.placing) {

                // A click after a tap cancels it, but only when canTap was set by the last drag.
                if (Input.GetMouseButtonDown (0) && tap && canTap) {
                    tap = false;
                }

                // The hold timer runs here because OnMouseDown and OnMouseUp only mark the press
                // and release.
                if (mouseDown) {
                    mouseDownTime += Time.deltaTime;

                    if (mouseDownTime > tapThreshold) {
                        drag = true;

                    }
                }
            }

        }

    }

}
